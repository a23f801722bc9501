/*
 * Maps string keys to Door records.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class DoorsSummary
    {
        public Dictionary<string, Door> Doors { get; set; }
    }
}
