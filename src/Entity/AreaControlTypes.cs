namespace DorsaRio.Entity
{
    /// <summary>
    /// Area control types.
    /// </summary>
    public enum AreaControlTypes
    {
        /// <summary>
        /// Disarm the area.
        /// Don't use this to cancel an alarm
        /// </summary>
        Disarm = 0,

        /// <summary>
        /// Normal arm.
        /// </summary>
        Arm = 1,

        /// <summary>
        /// Stay arm.
        /// </summary>
        ArmStay = 2,

        /// <summary>
        /// Sleep arm.
        /// </summary>
        ArmSleep = 3
    }
}
