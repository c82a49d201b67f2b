// Stand-in for the Adjust analytics SDK (com.adjust.sdk.Adjust), written from this project's caller AdjustTrackEvent: tracked events are kept in memory.
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class Adjust
    {
        public static readonly List<string> trackedEventTokens = new List<string>();

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            // This only records the token, while the real Adjust SDK sends the event to Adjust's
            // servers.
            trackedEventTokens.Add(adjustEvent.eventToken);
        }
    }
}
