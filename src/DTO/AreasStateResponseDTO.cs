using DorsaRio.Entity;

namespace DorsaRio.DTO
{
    /// <summary>
    /// One area's state with its two info fields.
    /// </summary>
    public class AreasStateResponseDTO : EntityStateResponse { }
}
