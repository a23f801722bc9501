/*
 * Event argument carrying a single Ready flag, which is false unless set.
 */
using System;

namespace DorsaRio.EventArg
{
    public class DorteVioReadyEventArgs : EventArgs
    {
        private bool ready;
        public DorteVioReadyEventArgs() { }
        public bool Ready { get => ready; set => ready = value; }
    }
}
