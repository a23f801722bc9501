using System;

namespace DorsaRio.Entity
{
    /// <summary>
    /// The monitor required.
    /// </summary>
    [Flags]
    public enum MonitorRequired
    {
        /// <summary>
        /// Used to cancel a monitoring session.
        /// </summary>
        None = 0,

        /// <summary>
        /// Areas.
        /// </summary>
        AreaState = 1,

        /// <summary>
        /// Doors.
        /// </summary>
        DoorState = 2,

        /// <summary>
        /// Inputs.
        /// </summary>
        InputState = 4,

        /// <summary>
        /// Outputs.
        /// </summary>
        OutputState = 8,

        /// <summary>
        /// Users.
        /// </summary>
        UserState = 16
    }
}
