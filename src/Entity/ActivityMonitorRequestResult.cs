/*
 * Activity progress result: the activity id, all sent message ids as one string, and the list of
 * progress messages.
 */
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class ActivityMonitorRequestResult
    {
        public string ActivityId { get; set; }

        public string AllSentMsgIds { get; set; }

        public List<ActivityProgressMessage> Messages { get; set; }
    }
}
