/*
 * Monitoring input used by MonitorStatesRequestDTO: the StateType as its enum name and a
 * time-since-update string, both under camelCase keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.Entity
{
    public class MonitorEntityStates
    {
        public MonitorEntityStates() { }

        [JsonProperty("stateType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public StateType StateType { get; set; }

        [JsonProperty("timeSinceUpdate")]
        public string TimeSinceUpdate { get; set; }
    }
}
