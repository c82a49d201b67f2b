// Stand-in for the Unity engine (UnityEngine.Animator: a blank controller, no curves play; the state asked for is kept, and a state whose clip ships as Assets/Animations/STATE.anim shows or hides the children it lists), written from this project's callers.
using System.IO;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public float speed = 1f;
        string state = "";

        public void Play(string stateName)
        {
            state = stateName;
            ApplyClip();
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            state = stateName;
            ApplyClip();
        }

        // A clip's active-state keys: one child path (from this object) a line, "-PATH" for hidden; as the clip sets them on an active animator.
        void ApplyClip()
        {
            string file = Path.Combine(AssetBundle.AssetsFolder, "Animations", state + ".anim");
            if (!gameObject.activeInHierarchy || !File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string path = line.Trim();
                bool active = !path.StartsWith("-");
                Transform child = transform.Find(active ? path : path.Substring(1));
                if (path.Length > 0 && child != null)
                {
                    child.gameObject.SetActive(active);
                }
            }
        }
    }
}
