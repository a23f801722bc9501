namespace DorsaRio.Entity
{
    /// <summary>
    /// The input control types.
    /// </summary>
    public enum InputControlTypes
    {
        /// <summary>
        /// Set normal operation of the input.
        /// </summary>
        DeIsolate = 0,

        /// <summary>
        /// Set isolated operation of the input.
        /// </summary>
        Isolate = 1,

        /// <summary>
        /// Start a prove test for the input.
        /// Use GetActivityProgress to monitor the progress.
        /// </summary>
        StartSoakTest = 2
    }
}
