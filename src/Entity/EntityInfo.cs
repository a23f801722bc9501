/*
 * Adds an integer reporting id to the fields of ShortEntityBase.
 */
namespace DorsaRio.Entity
{
    public class EntityInfo : ShortEntityBase
    {
        public int ReportingID { get; set; }
    }
}
