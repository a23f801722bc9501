/*
 * Abstract root for control commands, holding an activity Type serialized by name and an Entity
 * string; each subclass sets Type in its constructor.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.Entity
{
    public abstract class IRApiControlBase
    {
        protected IRApiControlBase() { }

        [JsonConverter(typeof(StringEnumConverter))]
        public IRApiActivityType Type { get; set; }

        public string Entity { get; set; }
    }
}
