using DorsaRio.Entity;

namespace DorsaRio.DTO.Base
{
    /// <summary>
    /// Base of the activity replies: a result message and the new activity id, as ActivityResponse.
    /// </summary>
    public class ActivityResponseDTO : ActivityResponse { }
}
