// Stand-in for LogEventLevel of the outside logging package Lcd.Logging.Abstractions, which no registry serves.
namespace Lcd.Logging.Abstractions
{
    /// <summary>
    /// The level of a log line; Hardware casts its levels 0 to 3 into it and uses Detailed for the rest.
    /// </summary>
    public enum LogEventLevel
    {
        Debug = 0,
        Information = 1,
        Warning = 2,
        Error = 3,
        Detailed = 4
    }
}
