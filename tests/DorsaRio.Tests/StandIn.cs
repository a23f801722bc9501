using System;
using System.Threading;
using System.Threading.Tasks;
using Controller;
using DorsaRio.Entity;
using Xunit;

namespace DorsaRio.Tests
{
    /// <summary>
    /// The controller stand-in started in the test process on a loopback address of its own, from the
    /// shipped site with a short poll time.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public const int PollMilliseconds = 300;

        private static int _lastHost = 1;

        private readonly ControllerServer _server;

        public StandIn(double sessionSeconds = 3600)
        {
            Ip = "127.0.0." + Interlocked.Increment(ref _lastHost);
            Site = Site.Load("site.json");
            Site.PollMilliseconds = PollMilliseconds;
            Site.SessionSeconds = sessionSeconds;
            _server = new ControllerServer(Ip, Site);
            _server.Start();
        }

        public string Ip { get; }

        public Site Site { get; }

        public TestLog Log { get; } = new TestLog();

        /// <summary>
        /// Creates Hardware with the six-argument constructor on a thread of its own whose synchronization
        /// context runs nothing while the thread waits, as a UI thread does.
        /// </summary>
        public Task<Hardware> Connect(string password = null, MonitorRequired watch = MonitorRequired.AreaState | MonitorRequired.DoorState | MonitorRequired.InputState | MonitorRequired.OutputState)
        {
            return Task.Factory.StartNew(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new BusyThreadContext());
                return new Hardware(Ip, Site.UserName, password ?? Site.Password, Log, watch, "test");
            }, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default).WaitAsync(TimeSpan.FromSeconds(15));
        }

        public Hardware Unconnected()
        {
            return new Hardware(Ip, Site.UserName, Site.Password, Log);
        }

        /// <summary>
        /// Waits, up to a bound, for something that another thread brings about.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(15)));
        }

        public void Dispose()
        {
            _server.Dispose();
        }
    }
}
