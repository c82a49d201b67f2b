// Stand-in for the Unity engine (UnityEngine.Time; advanced by EngineLoop a fixed frame at a time), written from this project's callers.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue;
        internal static double unscaledTimeValue;
        static float deltaValue;
        static float unscaledDeltaValue;
        static int frames;

        public static float time
        {
            get { return (float)timeValue; }
        }

        public static float deltaTime
        {
            get { return deltaValue; }
        }

        public static float unscaledDeltaTime
        {
            get { return unscaledDeltaValue; }
        }

        internal static int frameCount
        {
            get { return frames; }
        }

        internal static void Advance(float frameTime)
        {
            frames++;
            unscaledDeltaValue = frameTime;
            // With no timeScale in this stub, deltaTime always equals unscaledDeltaTime, whereas
            // Unity scales deltaTime by Time.timeScale.
            deltaValue = frameTime;
            unscaledTimeValue += frameTime;
            timeValue += deltaValue;
        }

        internal static void Reset()
        {
            timeValue = 0;
            unscaledTimeValue = 0;
            deltaValue = 0f;
            unscaledDeltaValue = 0f;
            frames = 0;
        }
    }
}
