/*
 * Door record with identity in EntityInfo, untyped attached readers, an integer current state, the
 * last state change time as text, and permission strings.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class Door
    {
        public EntityInfo EntityInfo { get; set; }

        public List<object> AttachedReaders { get; set; }

        public int CurrentState { get; set; }

        public string LastStateChangeTime { get; set; }

        public List<string> Permissions { get; set; }
    }
}
