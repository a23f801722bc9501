/*
 * Holds a string-keyed dictionary of Output values; the constructor leaves Outputs null until
 * assigned.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class OutputsSummary
    {
        private Dictionary<string, Output> outputs;
        public OutputsSummary()
        {
        }
        public Dictionary<string, Output> Outputs { get => outputs; set => outputs = value; }
    }
}
