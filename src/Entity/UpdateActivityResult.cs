/*
 * Pairs a string id with an ActivityMonitorRequestResult. Both are plain settable properties that
 * start at their defaults.
 */
namespace DorsaRio.Entity
{
    public class UpdateActivityResult
    {
        private string id;
        private ActivityMonitorRequestResult result;
        public UpdateActivityResult()
        {
        }
        public string Id { get => id; set => id = value; }
        public ActivityMonitorRequestResult Result { get => result; set => result = value; }
    }
}
