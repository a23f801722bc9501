namespace DorsaRio.Entity
{
    /// <summary>
    /// The door control types.
    /// </summary>
    public enum DoorControlTypes
    {
        /// <summary>
        /// Lock the door.
        /// </summary>
        Lock = 0,

        /// <summary>
        /// Unlock the door.
        /// </summary>
        Unlock = 1,

        /// <summary>
        /// Toggle the door open or closed state.
        /// </summary>
        Open = 2,

        /// <summary>
        /// Unlock the door for a fixed number of seconds.
        /// </summary>
        TimedUnlock = 3,

        /// <summary>
        /// Lock the door and ignore card products.
        /// </summary>
        Lockout = 4,

        /// <summary>
        /// Resume the normal operation of the door.
        /// </summary>
        Reinstate = 5,

        /// <summary>
        /// Toggle the lock state of the door.
        /// </summary>
        ToggleLock = 6,

        /// <summary>
        /// force re-lock of held open door.
        /// </summary>
        MuteHeldResponse = 7
    }
}
