using DorsaRio.Entity;

namespace DorsaRio.DTO
{
    /// <summary>
    /// One area's arming timings.
    /// </summary>
    public class AreasArmResponseDTO : ArmInfo { }
}
