namespace DorsaRio.Entity
{
    /// <summary>
    /// The type of the IR expect http request status to be resolved.
    /// </summary>
    public enum RequestType
    {
        /// <summary>
        /// Values start at zero, so an unset field reads as MonitorEntityStates.
        /// </summary>
        MonitorEntityStates = 0x0,
        LiveReviewEvents = 0x1,
        ActivityProgress = 0x2,
        RecentUserInfo = 0x3,
        DataChange = 0x4
    }
}
