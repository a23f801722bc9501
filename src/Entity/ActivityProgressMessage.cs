/*
 * Describes one progress step: a state type written as its enum name, a text message, Current and
 * Total counters, and an untyped data payload.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.Entity
{
    public class ActivityProgressMessage
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivityProgressState Type { get; set; }

        public string Message { get; set; }

        public int Current { get; set; }

        public int Total { get; set; }

        public object Data { get; set; }
    }
}
