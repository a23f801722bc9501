using System.Threading;

namespace DorsaRio.Tests
{
    /// <summary>
    /// The context of a thread that is busy: work posted to it is never run.
    /// </summary>
    public sealed class BusyThreadContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
        }
    }
}
