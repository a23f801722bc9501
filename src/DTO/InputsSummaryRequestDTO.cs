/*
 * Empty request body for an inputs summary, with no fields.
 */
namespace DorsaRio.DTO
{
    public class InputsSummaryRequestDTO
    {
    }
}
