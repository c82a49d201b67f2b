// Stand-in for the Unity engine (UnityEngine.ParticleSystem: no particles; a system plays and nothing stops it), written from this project's callers.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // nothing reads the emission switch back
        public struct EmissionModule
        {
            public bool enabled
            {
                set { }
            }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(); }
        }

        // nothing stops a system here, so it is always playing
        public bool isPlaying
        {
            get { return true; }
        }

        public void Play()
        {
        }
    }
}
