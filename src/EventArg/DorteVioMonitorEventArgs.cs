/*
 * Passes an id and an UpdatedState to event handlers. The state is reached through the lowercase
 * data property, which reads and writes updatedState.
 */
using DorsaRio.Entity;
using System;

namespace DorsaRio.EventArg
{
    public class DorteVioMonitorEventArgs : EventArgs
    {
        private string id;
        private UpdatedState updatedState;
        public DorteVioMonitorEventArgs() { }
        public string ID { get => id; set => id = value; }
        public UpdatedState data { get => updatedState; set => updatedState = value; }
    }
}
