using System;
using Lcd.Logging.Abstractions;

namespace Example
{
    /// <summary>
    /// The calling program's own log: writes each line to the console.
    /// </summary>
    public class ConsoleLog : ILog
    {
        public void Event(LogEventLevel level, string message)
        {
            Console.WriteLine($"  log {level}: {message}");
        }
    }
}
