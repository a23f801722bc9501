/*
 * Pairs a string Id with a string Name; neither is checked, and both start null.
 */
namespace DorsaRio.Entity
{
    public class ShortEntityBase
    {
        private string id;
        private string name;
        public ShortEntityBase()
        {
        }
        public string Id { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
    }
}
