using Lcd.Logging.Abstractions;

namespace DorsaRio.Tests
{
    /// <summary>
    /// The log handed to Hardware, as a calling program hands in its own; the tests read none of its lines.
    /// </summary>
    public class TestLog : ILog
    {
        public void Event(LogEventLevel level, string message)
        {
        }
    }
}
