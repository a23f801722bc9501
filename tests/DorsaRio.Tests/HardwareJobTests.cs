using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DorsaRio.Entity;
using DorsaRio.EventArg;
using Xunit;
using static DorsaRio.Tests.StandIn;

namespace DorsaRio.Tests
{
    /// <summary>
    /// Each job that Hardware offers a calling program, run against the controller stand-in.
    /// </summary>
    public class HardwareJobTests
    {
        private const int Unlocked = (int)(DoorPublicState.Unlocked | DoorPublicState.Closed);
        private const int Locked = (int)(DoorPublicState.Locked | DoorPublicState.Closed);

        [Fact]
        public async Task ConnectLogsInAndAWrongPasswordDoesNot()
        {
            using var standIn = new StandIn();
            using (var hardware = await standIn.Connect())
            {
                Assert.True(hardware.SystemReady);
                // A session id that parses as a Guid shows that the login was accepted.
                Assert.True(Guid.TryParse(hardware.SessionId, out _));
            }
            using (var hardware = await standIn.Connect("wrong"))
            {
                Assert.False(hardware.SystemReady);
                // After a refused login, SessionId reads as an empty string.
                Assert.Equal(string.Empty, hardware.SessionId);
            }
            using (var hardware = standIn.Unconnected())
            {
                var ready = new List<bool>();
                // ReadyUpdated is subscribed before Login is called. The list equal to { true }
                // proves the login raised exactly one ready event.
                hardware.ReadyUpdated += (sender, e) => ready.Add(e.Ready);
                await hardware.Login();
                Assert.Equal(new[] { true }, ready);
            }
        }

        [Fact]
        public async Task LoadsTheSite()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();

            Assert.Equal(new[] { "Office", "Warehouse" }, hardware.HardwareAreas.Areas.Values.Select(a => a.EntityInfo.Name));
            Assert.Equal(AreaPublicState.Disarmed, (AreaPublicState)hardware.HardwareAreas.Areas["area-1"].CurrentState);
            Assert.Equal(Locked, hardware.HardwareDoors.Doors["door-2"].CurrentState);
            Assert.Equal(new[] { "input-1", "input-2", "input-3" }, hardware.HardwareInputs.Inputs.Keys);
            Assert.Equal("Yard lights", hardware.HardwareOutputs.Outputs["output-2"].EntityInfo.Name);
        }

        [Fact]
        public async Task ReadsTheVisibleAreas()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();

            var visible = await hardware.GetVisibleAreas();

            Assert.Equal(new[] { "area-1", "area-2" }, visible.Select(a => a.ID));
            Assert.Equal("Warehouse", visible[1].Name);
            Assert.Equal("2", visible[1].ReportingID);
        }

        [Fact]
        public async Task ReadsAnAreasArmInfoAndStateAndNullForAnUnknownArea()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();

            Assert.Equal(45, (await hardware.GetAreasArmInfo("area-1")).ExitDelaySecs);
            Assert.Equal(AreaPublicState.Disarmed, (await hardware.GetAreasState("area-2")).State);
            Assert.Null(await hardware.GetAreasArmInfo("area-9"));
            Assert.Null(await hardware.GetAreasState("area-9"));
        }

        [Fact]
        public async Task ArmsAnAreaAndFollowsItsActivityAndState()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();
            // Concurrent queues are used because the handlers may run while the test thread reads
            // them.
            var activity = new ConcurrentQueue<DorteVioActivityEventArgs>();
            var updates = new ConcurrentQueue<UpdatedState>();
            hardware.ActivityUpdated += (sender, e) => activity.Enqueue(e);
            hardware.MonitorUpdated += (sender, e) => updates.Enqueue(e.data);

            var response = await hardware.SetAreaActivity("area-1", new IRApiControlArea { AreaControlType = AreaControlTypes.Arm });

            // The Success message is waited for first, so that every activity event up to the end
            // of the activity has arrived before all of them are checked for the area id and the
            // reply's activity id.
            WaitFor(() => activity.Any(a => a.Messages.Any(m => m.Type == ActivityProgressState.Success)));
            Assert.All(activity, a => Assert.Equal(("area-1", response.ActivityId), (a.UnityIdentifier, a.ID)));
            const int armed = (int)(AreaPublicState.Armed | AreaPublicState.AwayArm);
            WaitFor(() => updates.Any(u => u.Id == "area-1" && u.PublicState == armed));
            Assert.Equal(armed, hardware.HardwareAreas.Areas["area-1"].CurrentState);
        }

        [Fact]
        public async Task FollowsASecondAreaActivityWhileTheFirstIsFollowed()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();
            var followed = new ConcurrentQueue<string>();
            using var secondFollowed = new ManualResetEventSlim();
            // The area-1 handler blocks for up to 15 seconds until area-2's event has been seen.
            // The test passes only if area-2's activity is reported while area-1's handler is
            // still running.
            hardware.ActivityUpdated += (sender, e) =>
            {
                followed.Enqueue(e.UnityIdentifier);
                if (e.UnityIdentifier == "area-1")
                {
                    secondFollowed.Wait(TimeSpan.FromSeconds(15));
                }
                else
                {
                    secondFollowed.Set();
                }
            };

            await hardware.SetAreaActivity("area-1", new IRApiControlArea { AreaControlType = AreaControlTypes.Arm });
            WaitFor(() => followed.Contains("area-1"));
            await hardware.SetAreaActivity("area-2", new IRApiControlArea { AreaControlType = AreaControlTypes.Disarm });

            WaitFor(() => followed.Contains("area-2"));
        }

        [Fact]
        public async Task ArmingByAPinThatIsNoUsersFails()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();
            var messages = new ConcurrentQueue<ActivityProgressMessage>();
            hardware.ActivityUpdated += (sender, e) => e.Messages.ForEach(messages.Enqueue);

            await hardware.SetAreaActivityByPin("area-1", new IRApiControlArea { AreaControlType = AreaControlTypes.Arm }, "0000");

            WaitFor(() => messages.Any(m => m.Type == ActivityProgressState.Failure));
            Assert.DoesNotContain(messages, m => m.Type == ActivityProgressState.Success);
            Assert.Equal(AreaPublicState.Disarmed, (await hardware.GetAreasState("area-1")).State);
        }

        [Fact]
        public async Task UnlocksDoorsAndLocksThemAll()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();

            foreach (var door in new[] { "door-1", "door-2" })
            {
                Assert.NotNull(await hardware.SetDoorActivity(door, new IRApiControlDoor { DoorControlType = DoorControlTypes.Unlock }));
            }
            // Both doors must reach Unlocked with Closed before the lock-all job is tried.
            WaitFor(() => hardware.HardwareDoors.Doors.Values.All(d => d.CurrentState == Unlocked));

            Assert.NotNull(await hardware.SetLockAllDoors());
            WaitFor(() => hardware.HardwareDoors.Doors.Values.All(d => d.CurrentState == Locked));
        }

        [Fact]
        public async Task IsolatesAnInput()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();

            Assert.NotNull(await hardware.SetInputActivity("input-3", new IRApiControlInput { InputControlType = InputControlTypes.Isolate }));

            // Isolate only adds the Isolated bit. The expected Active | Isolated therefore needs
            // input-3 to be Active in the site already.
            WaitFor(() => hardware.HardwareInputs.Inputs["input-3"].CurrentState == (int)(InputPublicState.Active | InputPublicState.Isolated));
        }

        [Fact]
        public async Task TogglesAnOutput()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();

            Assert.NotNull(await hardware.SetOutputActivity("output-1", new IRApiControlOutput { OutputControlType = OutputControlTypes.Toggle }));

            // Toggle switches an output on only when its On bit is clear, so this expects output-1
            // to start off.
            WaitFor(() => hardware.HardwareOutputs.Outputs["output-1"].CurrentState == (int)OutputPublicState.On);
        }

        [Fact]
        public async Task SendsAUserDuress()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();

            var duress = await hardware.SetActivityUserDuress();

            Assert.True(Guid.TryParse(duress.ActivityId, out _));
        }

        [Fact]
        public async Task LooksAUserUpByPinAndChecksAPermission()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();

            Assert.Equal("Alice Manager", (await hardware.GetUserByPin("1234")).Name);
            // The user with PIN 5678 is allowed Arm but not Disarm. For a PIN that matches no
            // user, the permission check gives false.
            Assert.True(await hardware.VerifyUserPermissions("5678", "Arm"));
            Assert.False(await hardware.VerifyUserPermissions("5678", "Disarm"));
            Assert.Null(await hardware.GetUserByPin("0000"));
            Assert.False(await hardware.VerifyUserPermissions("0000", "Arm"));
        }

        [Fact]
        public async Task FollowsTheChosenStatesAndAsksOnce()
        {
            using var standIn = new StandIn();
            // Only output states are watched, so the door unlock below must produce no update.
            using var hardware = await standIn.Connect(watch: MonitorRequired.OutputState);
            var updates = new ConcurrentQueue<UpdatedState>();
            hardware.MonitorUpdated += (sender, e) => updates.Enqueue(e.data);

            await hardware.SetDoorActivity("door-1", new IRApiControlDoor { DoorControlType = DoorControlTypes.Unlock });
            await hardware.SetOutputActivity("output-2", new IRApiControlOutput { OutputControlType = OutputControlTypes.On });

            WaitFor(() => updates.Any(u => u.Id == "output-2" && u.PublicState == (int)OutputPublicState.On));
            Assert.All(updates, u => Assert.StartsWith("output-", u.Id));
            // Doors are not followed, so the Hardware's copy of door-1 keeps its loaded Locked
            // state even though the controller unlocked it.
            Assert.Equal(Locked, hardware.HardwareDoors.Doors["door-1"].CurrentState);

            var once = await hardware.MonitorEntityStatesRequest(new List<UpdateMonitorRequest>
            {
                new UpdateMonitorRequest { Id = "once", InputData = new MonitorEntityStates { StateType = StateType.DoorState, TimeSinceUpdate = "0" } }
            });
            Assert.Equal(new[] { Unlocked, Locked }, once.Result.StateData.Select(s => s.PublicState));
        }

        [Fact]
        public async Task StopMonitorEndsTheUpdatesAndRestartMonitorBringsThemBack()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();
            var updates = new ConcurrentQueue<UpdatedState>();
            hardware.MonitorUpdated += (sender, e) => updates.Enqueue(e.data);

            hardware.StopMonitor();
            // Waiting three poll times lets any poll that was already held end before the output
            // is changed.
            await Task.Delay(3 * PollMilliseconds);
            await hardware.SetOutputActivity("output-1", new IRApiControlOutput { OutputControlType = OutputControlTypes.On });
            await Task.Delay(3 * PollMilliseconds);
            Assert.DoesNotContain(updates, u => u.Id == "output-1" && u.PublicState == (int)OutputPublicState.On);

            // The change made while the monitor was stopped still arrives after the restart.
            await hardware.RestartMonitor();
            WaitFor(() => updates.Any(u => u.Id == "output-1" && u.PublicState == (int)OutputPublicState.On));
        }

        [Fact]
        public async Task AsksOnceForAnActivitysProgress()
        {
            using var standIn = new StandIn();
            using var hardware = await standIn.Connect();
            var output = await hardware.SetOutputActivity("output-1", new IRApiControlOutput { OutputControlType = OutputControlTypes.On });

            var progress = await hardware.MonitorActivityStatesRequest(null, output.ActivityId);
            var again = await hardware.MonitorActivityStatesRequest(progress.Result.AllSentMsgIds, output.ActivityId);

            Assert.Equal(new[] { ActivityProgressState.Running, ActivityProgressState.Success }, progress.Result.Messages.Select(m => m.Type));
            Assert.Empty(again.Result.Messages);
        }

        [Fact]
        public async Task ReConnectLogsInLoadsTheSiteAndRestartsTheMonitor()
        {
            using var standIn = new StandIn();
            using var hardware = standIn.Unconnected();
            var notAuthorised = 0;
            var updates = new ConcurrentQueue<UpdatedState>();
            var ready = new List<bool>();
            hardware.UserNotAuthorised += (sender, e) => notAuthorised++;
            hardware.MonitorUpdated += (sender, e) => updates.Enqueue(e.data);
            hardware.ReadyUpdated += (sender, e) => ready.Add(e.Ready);
            // Only area states are watched, which is what the area-2 update below relies on.
            hardware.UpdateMonitorlist(MonitorRequired.AreaState, "test");

            // A refused ReConnect returns null and raises UserNotAuthorised once.
            Assert.Null(await hardware.ReConnect(new ReConnectRequestDTO { IPAddress = standIn.Ip, UserName = standIn.Site.UserName, Password = "" }));
            Assert.Equal(1, notAuthorised);

            // A successful ReConnect returns the same Hardware, loads the two areas and restarts
            // the monitor, which is why an area-2 update then arrives.
            Assert.Same(hardware, await hardware.ReConnect(new ReConnectRequestDTO { IPAddress = standIn.Ip, UserName = standIn.Site.UserName, Password = standIn.Site.Password }));
            Assert.True(hardware.SystemReady);
            Assert.Equal(2, hardware.HardwareAreas.Areas.Count);
            WaitFor(() => updates.Any(u => u.Id == "area-2"));

            await hardware.ReConnect(new ReConnectRequestDTO { IPAddress = standIn.Ip, UserName = standIn.Site.UserName, Password = "wrong" });
            // The refused first ReConnect raised no ready event. The later success raised true,
            // and the wrong password raised false.
            Assert.Equal(new[] { true, false }, ready);
        }

        [Fact]
        public async Task AnExpiredSessionIsLoggedIntoAgainUntilLoggingInFails()
        {
            // Sessions last 0.2 seconds here, so they keep expiring while the test waits.
            using var standIn = new StandIn(sessionSeconds: 0.2);
            using var hardware = await standIn.Connect();
            var notAuthorised = 0;
            hardware.UserNotAuthorised += (sender, e) => notAuthorised++;

            // More expiries than the ten tries that logging in is given.
            for (var expiry = 0; expiry < 11; expiry++)
            {
                // A changed SessionId shows that the Hardware logged in again after an expiry.
                var session = hardware.SessionId;
                WaitFor(() => hardware.SessionId != session);
            }
            // Eleven expiries in a row raised no UserNotAuthorised, because each re-login
            // succeeded.
            Assert.Equal(0, notAuthorised);

            // Changing the site's password makes the next re-login fail. That raises
            // UserNotAuthorised once and leaves SystemReady false.
            standIn.Site.Password = "changed";
            WaitFor(() => notAuthorised == 1);
            Assert.False(hardware.SystemReady);
        }
    }
}
