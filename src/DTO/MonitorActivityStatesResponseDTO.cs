/*
 * Activity progress reply holding a request id and its ActivityMonitorRequestResult.
 */
using DorsaRio.Entity;

namespace DorsaRio.DTO
{
    public class MonitorActivityStatesResponseDTO
    {
        public string Id { get; set; }

        public ActivityMonitorRequestResult Result { get; set; }
    }
}
