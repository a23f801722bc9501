/*
 * Door control command. The constructor presets Type to ControlDoor, and the properties hold the
 * door action, a seconds value and a control-all flag.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace DorsaRio.Entity
{
    public class IRApiControlDoor : IRApiControlBase
    {
        public IRApiControlDoor()
        {
            this.Type = IRApiActivityType.ControlDoor;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public DoorControlTypes DoorControlType { get; set; }

        public int TimeSecs { get; set;  }

        public bool ControlAll { get; set; }
    }
}
