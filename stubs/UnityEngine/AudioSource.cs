// Stand-in for the Unity engine (UnityEngine.AudioSource: no sound device; what is set is kept), written from this project's callers.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;

        // No sound device: a clip has no length, so only a looping one is still playing.
        public bool isPlaying
        {
            get { return playing && loop; }
        }

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
