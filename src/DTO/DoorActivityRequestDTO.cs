/*
 * Carries a door control request: the IRApiControlDoor constructor hands that object to the
 * ActivityRequestDTO base, then copies its door control type, seconds value and control-all flag
 * here.
 */
using DorsaRio.DTO.Base;
using DorsaRio.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.DTO
{
    public class DoorActivityRequestDTO : ActivityRequestDTO
    {
        public DoorActivityRequestDTO() { }

        public DoorActivityRequestDTO(IRApiControlDoor controlDoorInfo)
            : base(controlDoorInfo)
        {
            this.DoorControlType = controlDoorInfo.DoorControlType;
            this.TimeSecs = controlDoorInfo.TimeSecs;
            this.ControlAll = controlDoorInfo.ControlAll;
        }

        /// <summary>
        /// Written to JSON as the enum member name, not its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DoorControlTypes DoorControlType { get; set; }

        public int TimeSecs { get; set; }

        public bool ControlAll { get; set; }
    }
}
