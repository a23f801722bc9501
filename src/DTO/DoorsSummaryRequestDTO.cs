/*
 * Empty request body for a doors summary, with no fields.
 */
namespace DorsaRio.DTO
{
    public class DoorsSummaryRequestDTO
    {
    }
}
