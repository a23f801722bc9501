/*
 * Arming timing settings given in whole seconds, plus a flag for whether multi-mode arming is
 * enabled.
 */
namespace DorsaRio.Entity
{
    public class ArmInfo
    {
        public int EntryDelaySecs { get; set; }

        public int ExitDelaySecs { get; set; }

        public int DeferArmDelaySecs { get; set; }

        public int AreaWarnTimeSecs { get; set; }

        public bool MultiModeArmEnabled { get; set; }
    }
}
