/*
 * Pairs a string item with a boolean allow flag, which start as null and false.
 */
namespace DorsaRio.Entity
{
    public class Permission
    {
        private string item;
        private bool allow;
        public Permission()
        {
        }
        public string Item { get => item; set => item = value; }
        public bool Allow { get => allow; set => allow = value; }
    }
}
