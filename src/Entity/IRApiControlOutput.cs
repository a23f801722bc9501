/*
 * Output control command. The constructor presets Type to ControlOutput, and OutputControlType
 * names the action, serialized as its enum name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.Entity
{
    public class IRApiControlOutput : IRApiControlBase
    {
        public IRApiControlOutput()
        {
            this.Type = IRApiActivityType.ControlOutput;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public OutputControlTypes OutputControlType { get; set; }
    }
}
