/*
 * State monitoring reply holding a request id and a MonitorEntityStatesResult.
 */
using DorsaRio.Entity;

namespace DorsaRio.DTO
{
    public class MonitorStatesResponseDTO
    {
        public string Id { get; set; }

        public MonitorEntityStatesResult Result { get; set; }
    }
}
