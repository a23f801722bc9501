using DorsaRio.Entity;

namespace DorsaRio.DTO
{
    /// <summary>
    /// Areas summary reply: the areas keyed by id.
    /// </summary>
    public class AreasSummaryResponseDTO : AreasSummary { }
}
