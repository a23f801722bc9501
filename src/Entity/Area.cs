/*
 * Area record with identity in EntityInfo, untyped associated inputs, arming timings in ArmInfo,
 * an integer current state, the last change time as text, and permission strings.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class Area
    {
        public EntityInfo EntityInfo { get; set; }

        public List<object> AssociatedInputs { get; set; }

        public ArmInfo ArmInfo { get; set; }

        public int CurrentState { get; set; }

        public string LastStateChangeTime { get; set; }

        public List<string> Permissions { get; set; }
    }
}
