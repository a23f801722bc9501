/*
 * Empty request body for the visible area call, with no fields.
 */
namespace DorsaRio.DTO
{
    public class VisibleAreaRequestDTO
    {
    }
}
