/*
 * Holds an activity id and a received-messages marker, serialized under the camelCase keys
 * activityId and receivedMsgs.
 */
using Newtonsoft.Json;

namespace DorsaRio.Entity
{
    public class ActivityData
    {
        [JsonProperty("activityId")]
        public string ActivityId { get; set; }

        [JsonProperty("receivedMsgs")]
        public string ReceivedMsgs { get; set; }
    }
}
