// Stand-in for the Unity engine (the plain assets: Sprite, Texture2D, Material, AudioClip, AnimationClip, RuntimeAnimatorController; no pixels, no sound, no clips), written from this project's callers.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        internal Texture2D()
        {
        }

        public int width
        {
            get { return 0; }
        }

        public int height
        {
            get { return 0; }
        }
    }

    public class Sprite : Object
    {
        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.name = texture == null ? "" : texture.name;
            return s;
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class AnimationClip : Object
    {
        internal AnimationClip()
        {
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips
        {
            get { return new AnimationClip[0]; }
        }
    }
}
