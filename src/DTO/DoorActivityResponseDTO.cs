/*
 * Door activity reply that adds no members to ActivityResponseDTO.
 */
using DorsaRio.DTO.Base;

namespace DorsaRio.DTO
{
    public class DoorActivityResponseDTO : ActivityResponseDTO { }
}
