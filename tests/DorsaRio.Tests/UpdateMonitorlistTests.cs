/*
 * Checks that UpdateMonitorlist builds the monitor list from the flags given and replaces the
 * earlier list on each call. Each entry's id is the lowercase state name, an underscore, then the
 * suffix passed in.
 */
using System.Linq;
using DorsaRio.Entity;
using Xunit;

namespace DorsaRio.Tests
{
    /// <summary>
    /// The rule by which UpdateMonitorlist chooses the states to watch.
    /// </summary>
    public class UpdateMonitorlistTests
    {
        [Fact]
        public void EachFlagAddsItsEntryAndNoneLeavesTheListEmpty()
        {
            // No StandIn is started, since the test reads only the list.
            var hardware = new Hardware("127.0.0.1", "user", "password", new TestLog());

            hardware.UpdateMonitorlist(MonitorRequired.AreaState | MonitorRequired.DoorState | MonitorRequired.InputState | MonitorRequired.OutputState, "x");

            // Entries follow a fixed order: area, door, input, then output. The suffix "x" gives
            // ids such as "doorstate_x".
            Assert.Equal(new[] { "areastate_x", "doorstate_x", "inputstate_x", "outputstate_x" }, hardware.MonitorList.Select(m => m.Id));
            Assert.Equal(new[] { StateType.AreaState, StateType.DoorState, StateType.InputState, StateType.OutputState }, hardware.MonitorList.Select(m => m.InputData.StateType));
            Assert.All(hardware.MonitorList, m => Assert.Equal("0", m.InputData.TimeSinceUpdate));
            Assert.All(hardware.MonitorList, m => Assert.Equal(RequestType.MonitorEntityStates, m.RequestType));

            // The previous four entries are dropped, and one door entry with the new suffix "y"
            // takes their place.
            hardware.UpdateMonitorlist(MonitorRequired.DoorState, "y");
            Assert.Equal("doorstate_y", Assert.Single(hardware.MonitorList).Id);

            // With no flags set, the list ends up empty.
            hardware.UpdateMonitorlist(MonitorRequired.None, "z");
            Assert.Empty(hardware.MonitorList);
        }
    }
}
