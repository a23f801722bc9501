/*
 * Pairs a last update string with a UnityIdentifier string.
 */
namespace DorsaRio.Entity
{
    public class MonitoredActivity
    {
        public string LastUpdate { get; set; }

        public string UnityIdentifier { get; set; }
    }
}
