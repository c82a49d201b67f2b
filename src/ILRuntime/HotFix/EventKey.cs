/*
 * Adds alternate constant names for existing EventName keys, so either name dispatches to or
 * listens on the same event string.
 */
namespace HotFix_Project
{
    public class EventKey : EventName
    {
        public const string GET_MISSION_REWARD = UPDATE_MISSION;
        public const string AD_INVEST = AD_MONEY;
        public const string AD_CHECKOUTSPEED = AD_TESTWORK;
        public const string DOUBLECHECKOUT = AD_DOUBLECHECKOUT;
        public const string GET_DIAMONDFLIP_REWARDS = GET_HUNT_REWARDS;
    }
}
