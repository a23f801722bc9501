/*
 * Doors summary reply holding a dictionary of Door entries keyed by string.
 */
using DorsaRio.Entity;
using System.Collections.Generic;

namespace DorsaRio.DTO
{
    public class DoorsSummaryResponseDTO
    {
        public Dictionary<string, Door> Doors { get; set; }
    }
}
