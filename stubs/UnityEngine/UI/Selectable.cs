// Stand-in for the Unity engine's UI (UnityEngine.UI.Selectable, the base of the controls), written from this project's callers.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }
}
