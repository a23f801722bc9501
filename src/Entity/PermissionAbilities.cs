namespace DorsaRio.Entity
{
    /// <summary>
    /// Triggering user abilities to access iR CCURE CMS.
    /// </summary>
    public enum PermissionAbilities
    {
        /// <summary>
        /// Bit values combine; Unknown, 0x1003, overlaps Arm and Disarm bits, so test it by
        /// equality.
        /// </summary>
        Arm = 0x1,
        Disarm = 0x2,
        TempDisarm = 0x4,
        Access = 0x8,
        Control = 0x10,
        DoorStateOveride = 0x20,
        Lockout = 0x40,

        /// <summary>
        /// Unknown permission abilities.
        /// </summary>
        Unknown = 0x1003
    }
}
