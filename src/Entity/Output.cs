/*
 * Output record with identity in EntityInfo, an integer current state, the last change time as
 * text, and permission strings.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class Output
    {
        public EntityInfo EntityInfo { get; set; }

        public int CurrentState { get; set; }

        public string LastStateChangeTime { get; set; }

        public List<string> Permissions { get; set; }
    }
}
