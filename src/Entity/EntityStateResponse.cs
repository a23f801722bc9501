/*
 * State reply holding an AreaPublicState value and two free-text info strings.
 */
namespace DorsaRio.Entity
{
    public class EntityStateResponse
    {
        public EntityStateResponse() { }

        public AreaPublicState State { get; set; }

        public string Info1 { get; set; }

        public string Info2 { get; set; }
    }
}
