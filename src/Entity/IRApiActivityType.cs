namespace DorsaRio.Entity
{
    /// <summary>
    /// Represents http api activity types.
    /// </summary>
    public enum IRApiActivityType
    {
        /// <summary>
        /// Numbering starts at 1, so a default of 0 matches no member.
        /// </summary>
        ControlArea = 1,
        ControlDoor = 2,
        ControlInput = 3,
        ControlOutput = 4,
        SendUserDuress = 5
    }
}
