/*
 * Builds an activity progress request: the two-argument constructor uses the activity id as Id,
 * sets RequestType to ActivityProgress and packs both ids into an ActivityData.
 */
using DorsaRio.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.DTO
{
    public class MonitorActivityStatesRequestDTO
    {
        public MonitorActivityStatesRequestDTO()
        {
            
        }

        public MonitorActivityStatesRequestDTO(string lastUpdateId, string activityId)
        {
            this.Id = activityId;
            this.RequestType = RequestType.ActivityProgress;
            // Mind the argument order here: lastUpdateId goes into ReceivedMsgs, and activityId
            // goes into ActivityId.
            this.InputData = new ActivityData() {  ActivityId = activityId, ReceivedMsgs = lastUpdateId };
        }

        public string Id { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public RequestType RequestType { get; set; }

        public ActivityData InputData { get; set; }
    }
}
