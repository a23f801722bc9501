/*
 * State monitoring result holding an update time string and a list of UpdatedState entries.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class MonitorEntityStatesResult
    {
        public string UpdateTime { get; set; }

        public List<UpdatedState> StateData { get; set; }
    }
}
