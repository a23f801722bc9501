/*
 * Flags enum for area state: each member is a distinct power of two, so states combine, e.g. Armed
 * | StayArm gives 513.
 */
using System;

namespace DorsaRio.Entity
{
    /// <summary>
    /// Represents http api area public state.
    /// </summary>
    [Flags]
    public enum AreaPublicState
    {
        Armed = 1,
        Alarm = 2,
        EntryDelay = 4,
        ExitDelay = 8,
        ArmWarning = 16,
        DeferDisarmed = 32,
        DetectingActiveInputs = 64,
        WalkTestActive = 128,
        AwayArm = 256,
        StayArm = 512,
        SleepArm = 1024,
        Disarmed = 2048,
        ArmReady = 4096
    }
}
