// Stand-in for the Unity engine (UnityEngine.Animator: a blank controller, no clips play; the state asked for is kept), written from this project's callers.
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
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            state = stateName;
        }
    }
}
