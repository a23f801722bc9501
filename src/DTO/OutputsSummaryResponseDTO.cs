/*
 * Outputs summary reply holding a dictionary of Output entries keyed by string.
 */
using DorsaRio.Entity;
using System.Collections.Generic;

namespace DorsaRio.DTO
{
    public class OutputsSummaryResponseDTO
    {
        public Dictionary<string, Output> Outputs { get; set; }
    }
}
