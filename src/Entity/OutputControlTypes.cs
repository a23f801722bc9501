namespace DorsaRio.Entity
{
    /// <summary>
    /// The output control types.
    /// </summary>
    public enum OutputControlTypes
    {
        /// <summary>
        /// Set the output off.
        /// </summary>
        Off = 0,

        /// <summary>
        /// Set the output on.
        /// </summary>
        On = 1,

        /// <summary>
        /// Toggle the output state.
        /// If the output is off set the output on.
        /// If the output is on set the output off.
        /// </summary>
        Toggle = 2
    }
}
