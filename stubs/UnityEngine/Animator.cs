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

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            state = stateName;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is bool b && b;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }
    }
}
