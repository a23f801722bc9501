namespace DorsaRio
{
    /// <summary>
    /// The dortevio endpoints.
    /// </summary>
    public static class Endpoints
    {
        /// <summary>
        /// The authentication endpoint.
        /// </summary>
        public const string Authentication = "/authentication/login";

        /// <summary>
        /// The get visible areas endpoint.
        /// </summary>
        public const string GetVisibleAreas = "/control/area";

        /// <summary>
        /// The set door activity endpoint.
        /// </summary>
        public const string SetDoorActivity = "/control/door/{{door_id}}/activity";

        /// <summary>
        /// The set activity endpoint.
        /// </summary>
        public const string SetActivity = "/activity";

        /// <summary>
        /// The get areas arm info endpoint.
        /// </summary>
        public const string GetAreasArmInfo = "/control/area/{{area_id}}/arm-info";

        /// <summary>
        /// The get areas state endpoint.
        /// </summary>
        public const string GetAreasState = "/control/area/{{area_id}}/state";

        /// <summary>
        /// The monitor updates endpoint.
        /// </summary>
        public const string MonitorUpdates = "/monitor-updates";

        /// <summary>
        /// The set area activity endpoint.
        /// </summary>
        public const string SetAreaActivity = "/control/area/{{area_id}}/activity";
        /// <summary>
        /// The get areas summary endpoint.
        /// </summary>
        public const string GetAreasSummary = "/control/area/summary";

        /// <summary>
        /// The get door summary endpoint.
        /// </summary>
        public const string GetDoorsSummary = "/control/door/summary";
        /// <summary>
        /// The get input summary endpoint.
        /// </summary>
        public const string GetInputsSummary = "/control/input/summary";

        /// <summary>
        /// The get output summary endpoint.
        /// </summary>
        public const string GetOutputsSummary = "/control/output/summary";

        /// <summary>
        /// The get user by pin endpoint.
        /// </summary>
        public const string GetUserByPin = "/config/user/by-pin/{{user_pin}}";

        /// <summary>
        /// The set input activity endpoint.
        /// </summary>
        public const string SetInputActivity = "/control/input/{{input_id}}/activity";

        /// <summary>
        /// The set output activity endpoint.
        /// </summary>
        public const string SetOutputActivity = "/control/output/{{output_id}}/activity";
    }
}
