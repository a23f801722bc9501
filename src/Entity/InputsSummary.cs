/*
 * Maps string keys to Input records.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class InputsSummary
    {
        public Dictionary<string, Input> Inputs { get; set; }
    }
}
