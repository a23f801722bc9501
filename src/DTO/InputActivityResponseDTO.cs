/*
 * Input activity reply that pairs a ResultMessage with the activity's id string.
 */
using DorsaRio.Entity;

namespace DorsaRio.DTO
{
    public class InputActivityResponseDTO
    {
        public InputActivityResponseDTO() { }

        public ResultMessage Response { get; set; }

        public string ActivityId { get; set; }
    }
}
