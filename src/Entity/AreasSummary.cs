/*
 * Maps string keys to Area records.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class AreasSummary
    {
        public Dictionary<string, Area> Areas { get; set; }
    }
}
