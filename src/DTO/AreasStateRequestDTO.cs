namespace DorsaRio.DTO
{
    /// <summary>
    /// Empty body: the request sends no parameters.
    /// </summary>
    public class AreasStateRequestDTO
    {
    }
}
