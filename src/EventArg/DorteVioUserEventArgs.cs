/*
 * Event argument carrying one username string, which stays null until a publisher sets it.
 */
using System;

namespace DorsaRio.EventArg
{
    public class DorteVioUserEventArgs : EventArgs
    {
        private string username;
        public DorteVioUserEventArgs() { }
        public string Username { get => username; set => username = value; }
    }
}
