using DorsaRio.DTO.Base;

namespace DorsaRio.DTO
{
    /// <summary>
    /// Area control reply; all fields come from ActivityResponseDTO.
    /// </summary>
    public class AreasActivityResponseDTO : ActivityResponseDTO { }
}
