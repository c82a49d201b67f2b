// Stand-in for the Unity engine (UnityEngine.Animator: no clips play; what is set is kept), written from this project's callers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            state = stateName;
        }

    }
}
