/*
 * Pairs a string id with a MonitorEntityStatesResult. Both are plain settable properties that
 * start at their defaults.
 */
namespace DorsaRio.Entity
{
    public class UpdateMonitorRequestResult
    {
        private string id;
        private MonitorEntityStatesResult result;
        public UpdateMonitorRequestResult()
        {
        }
        public string Id { get => id; set => id = value; }
        public MonitorEntityStatesResult Result { get => result; set => result = value; }
    }
}
