/*
 * Output control request built from an IRApiControlOutput. The ActivityRequestDTO base receives
 * the object first, and only its output control type is copied here.
 */
using DorsaRio.DTO.Base;
using DorsaRio.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.DTO
{
    public class OutputActivityRequestDTO : ActivityRequestDTO
    {
        public OutputActivityRequestDTO() { }

        public OutputActivityRequestDTO(IRApiControlOutput outputInfo)
         : base(outputInfo)
        {
            this.OutputControlType = outputInfo.OutputControlType;
        }

        /// <summary>
        /// Written to JSON as the enum member name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public OutputControlTypes OutputControlType { get; set; }
    }
}
