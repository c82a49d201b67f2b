// Stand-in for the Adjust analytics SDK (com.adjust.sdk.AdjustEvent), written from this project's caller AdjustTrackEvent.
namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public string eventToken;

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }
    }
}
