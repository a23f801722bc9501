/*
 * Flags enum for door state with distinct power-of-two members, so Unlocked | Open gives 3 and
 * each flag tests independently.
 */
using System;

namespace DorsaRio.Entity
{
    /// <summary>
    /// Represents http door public state.
    /// </summary>
    [Flags]
    public enum DoorPublicState
    {
        Unlocked = 1,
        Open = 2,
        LockedOut = 4,
        Forced = 8,
        HeldOpenWarning = 16,
        HeldOpenTooLong = 32,
        BreakGlass = 64,
        ReaderTamper = 128,
        Locked = 256,
        Closed = 512,
        HeldResponseMuted = 1024
    }
}
