/*
 * State monitoring request body. The UpdateMonitorRequest constructor copies that model's id,
 * MonitorEntityStates input and request type across unchanged.
 */
using DorsaRio.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.DTO
{
    public class MonitorStatesRequestDTO
    {
        public MonitorStatesRequestDTO() { }

        public MonitorStatesRequestDTO(UpdateMonitorRequest model)
        {
            this.Id = model.Id;
            this.InputData = model.InputData;
            this.RequestType = model.RequestType;
        }

        public string Id { get; set; }

        /// <summary>
        /// Sent as the enum member name, not its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public RequestType RequestType { get; set; }

        public MonitorEntityStates InputData { get; set; }
    }
}
