namespace DorsaRio.Entity
{
    /// <summary>
    /// The activity progress state.
    /// </summary>
    public enum ActivityProgressState
    {
        /// <summary>
        /// Activity is running
        /// The user can cancel this activity.
        /// </summary>
        Running = 0,

        /// <summary>
        /// Activity is running.
        /// The user cannot cancel this activity.
        /// </summary>
        RunningNoCancel = 1,

        /// <summary>
        /// Activity has completed successfully.
        /// </summary>
        Success = 2,
        
        /// <summary>
        /// Activity has completed with failure.
        /// </summary>
        Failure = 3
    }
}
