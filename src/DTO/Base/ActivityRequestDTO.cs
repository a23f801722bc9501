using DorsaRio.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.DTO.Base
{
    /// <summary>
    /// Base of the activity request bodies: the fields that every control shares.
    /// </summary>
    public class ActivityRequestDTO
    {
        public ActivityRequestDTO() { }

        public ActivityRequestDTO(IRApiControlBase model)
        {
            this.Type = model.Type;
            this.Entity = model.Entity;
        }

        /// <summary>
        /// Written as the enum name, not its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public IRApiActivityType Type { get; set; }

        public string Entity { get; set; }
    }
}
