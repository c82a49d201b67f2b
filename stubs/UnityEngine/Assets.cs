// Stand-in for the Unity engine (the plain assets: Sprite, Texture2D, Material, AudioClip, AnimationClip, RuntimeAnimatorController; no pixels, no sound), written from this project's callers.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    public class Texture2D : Texture
    {
        readonly int w;
        readonly int h;

        public Texture2D(int width, int height)
        {
            w = width;
            h = height;
        }

        internal Texture2D()
        {
        }

        public override int width { get { return w; } }
        public override int height { get { return h; } }
    }

    public class Sprite : Object
    {
        Texture2D textureValue;
        Rect rectValue;

        public Texture2D texture
        {
            get { return textureValue; }
        }

        public Rect rect
        {
            get { return rectValue; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.textureValue = texture;
            s.rectValue = rect;
            s.name = texture == null ? "" : texture.name;
            return s;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Material source)
        {
            color = source.color;
            name = source.name;
        }

        internal Material()
        {
        }
    }

    public class AudioClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }

    public class AnimationClip : Object
    {
        public float length
        {
            get { return 0f; }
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
