// Stand-in for ILog of the outside logging package Lcd.Logging.Abstractions, which no registry serves.
namespace Lcd.Logging.Abstractions
{
    /// <summary>
    /// A log that the calling program hands in; it receives each line with its level.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Writes one log line at the given level.
        /// </summary>
        void Event(LogEventLevel level, string message);
    }
}
