/*
 * Inputs summary reply holding a dictionary of Input entries keyed by string.
 */
using DorsaRio.Entity;
using System.Collections.Generic;

namespace DorsaRio.DTO
{
    public class InputsSummaryResponseDTO
    {
        public Dictionary<string, Input> Inputs { get; set; }
    }
}
