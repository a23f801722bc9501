/*
 * Activity reply that pairs a ResultMessage with the activity's id string.
 */
namespace DorsaRio.Entity
{
    public class ActivityResponse
    {
        public ActivityResponse() { }

        public ResultMessage Response { get; set; }

        public string ActivityId { get; set; }
    }
}
