/*
 * Empty request body for an outputs summary, with no fields.
 */
namespace DorsaRio.DTO
{
    public class OutputsSummaryRequestDTO
    {
    }
}
