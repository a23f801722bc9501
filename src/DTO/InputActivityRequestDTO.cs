/*
 * Input control request built from an IRApiControlInput. The ActivityRequestDTO base receives the
 * object first, and only its input control type is copied here.
 */
using DorsaRio.DTO.Base;
using DorsaRio.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.DTO
{
    public class InputActivityRequestDTO : ActivityRequestDTO
    {
        public InputActivityRequestDTO() { }

        public InputActivityRequestDTO(IRApiControlInput inputInfo)
         : base(inputInfo)
        {
            this.InputControlType = inputInfo.InputControlType;
        }

        /// <summary>
        /// Written to JSON as the enum member name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public InputControlTypes InputControlType { get; set; }
    }
}
