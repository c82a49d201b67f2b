// Stand-in for the Unity engine (UnityEngine.MeshRenderer: nothing is drawn; the material set is kept), written from this project's callers.
namespace UnityEngine
{
    public class MeshRenderer : Component
    {
        public Material material;
    }
}
