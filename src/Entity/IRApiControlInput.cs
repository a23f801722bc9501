/*
 * Input control command. The constructor presets Type to ControlInput, and InputControlType names
 * the action, serialized as its enum name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.Entity
{
    public class IRApiControlInput : IRApiControlBase
    {
        public IRApiControlInput()
        {
            this.Type = IRApiActivityType.ControlInput;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public InputControlTypes InputControlType { get; set; }
    }
}
