/*
 * Area control command. The constructor presets Type to ControlArea, and the properties choose the
 * action, its scope, seal and exit-delay options, and an optional other user's PIN.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.Entity
{
    public class IRApiControlArea : IRApiControlBase
    {
        public IRApiControlArea()
        {
            this.Type = IRApiActivityType.ControlArea;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public AreaControlTypes AreaControlType { get; set; }

        public bool ControlAll { get; set; }

        public bool SealCheck { get; set; }

        public bool ExitDelay { get; set; }

        public string OtherUserPIN { get; set; }

        public bool ExecuteAsOtherUser { get; set; }
    }
}
