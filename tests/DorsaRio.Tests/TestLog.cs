using System.Collections.Concurrent;
using Lcd.Logging.Abstractions;

namespace DorsaRio.Tests
{
    /// <summary>
    /// A log that keeps its lines, handed to Hardware as a calling program hands in its own.
    /// </summary>
    public class TestLog : ILog
    {
        public ConcurrentQueue<string> Lines { get; } = new ConcurrentQueue<string>();

        public void Event(LogEventLevel level, string message)
        {
            Lines.Enqueue(level + ": " + message);
        }
    }
}
