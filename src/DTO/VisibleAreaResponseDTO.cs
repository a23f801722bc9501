/*
 * Visible area reply with a reporting id, an id and a name, all held as strings.
 */
namespace DorsaRio.DTO
{
    public class VisibleAreaResponseDTO
    {
        public string ReportingID { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
    }
}
