namespace DorsaRio.Entity
{
    /// <summary>
    /// Corresponding entity state type.
    /// </summary>
    public enum StateType
    {
        /// <summary>
        /// Values start at zero and differ from the MonitorRequired bit values.
        /// </summary>
        AreaState = 0x0,
        DoorState = 0x1,
        InputState = 0x2,
        OutputState = 0x3,
        UserState = 0x4
    }
}
