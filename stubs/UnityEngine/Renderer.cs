// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer: nothing is drawn; materials are kept), written from this project's callers.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material materialValue;

        public Material material
        {
            get
            {
                if (materialValue == null)
                {
                    materialValue = new Material();
                }
                return materialValue;
            }
            set { materialValue = value; }
        }

    }

    public class MeshRenderer : Renderer
    {
    }
}
