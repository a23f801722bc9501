using DorsaRio.DTO.Base;
using DorsaRio.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorsaRio.DTO
{
    /// <summary>
    /// Request body for an area control activity, built from an IRApiControlArea.
    /// </summary>
    public class AreasActivityRequestDTO : ActivityRequestDTO
    {
        public AreasActivityRequestDTO() { }

        /// <summary>
        /// Copies the area control's fields; a non-empty pin runs the control as the user with that PIN.
        /// </summary>
        public AreasActivityRequestDTO(IRApiControlArea model, string pin)
            : base(model)
        {
            this.AreaControlType = model.AreaControlType;
            this.ControlAll = model.ControlAll;
            this.SealCheck = model.SealCheck;
            this.ExitDelay = model.ExitDelay;
            this.OtherUserPIN = model.OtherUserPIN;
            this.ExecuteAsOtherUser = model.ExecuteAsOtherUser;

            if (!string.IsNullOrEmpty(pin))
            {
                this.OtherUserPIN = pin;
                this.ExecuteAsOtherUser = true;
            }
        }

        /// <summary>
        /// Written as the enum name, not a number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public AreaControlTypes AreaControlType { get; set; }

        public bool ControlAll { get; set; }

        public bool SealCheck { get; set; }

        public bool ExitDelay { get; set; }

        public string OtherUserPIN { get; set; }

        public bool ExecuteAsOtherUser { get; set; }
    }
}
