// Stand-in for the Unity engine (UnityEngine.ParticleSystem: no particles; its play state and emission switch are kept), written from this project's callers.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing = true;
        bool emitting = true;

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }

        public EmissionModule emission
        {
            get
            {
                EmissionModule m = new EmissionModule();
                m.system = this;
                return m;
            }
        }

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
