using System;

namespace DorsaRio.Entity
{
    /// <summary>
    /// Represents http output public state.
    /// </summary>
    [Flags]
    public enum OutputPublicState
    {
        /// <summary>
        /// Flags with no zero member; a value of 0 is neither On nor Off.
        /// </summary>
        On = 1,
        Off = 2
    }
}
