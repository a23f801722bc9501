/*
 * Holds a result string and a message string, both null until set and never checked here.
 */
namespace DorsaRio.Entity
{
    public class ResultMessage
    {
        private string result;
        private string message;
        public ResultMessage()
        {
        }
        public string Result { get => result; set => result = value; }
        public string Message { get => message; set => message = value; }
    }
}
