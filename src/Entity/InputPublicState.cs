using System;

namespace DorsaRio.Entity
{
    /// <summary>
    /// Represents http input public state.
    /// </summary>
    [Flags]
    public enum InputPublicState
    {
        /// <summary>
        /// Flags: e.g. Active | Isolated is 5; Sealed is a separate bit, not the absence of Active.
        /// </summary>
        Active = 1,
        Tamper = 2,
        Isolated = 4,
        Mask = 8,
        LowBattery = 16,
        PollFailed = 32,
        Sealed = 64
    }
}
