// Stand-in for the Unity engine's UI (UnityEngine.UI.GraphicRaycaster), written from this project's callers.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour
    {
        // No screen is drawn here, so no graphic lies under a screen point: the host's taps reach the scene.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
        }
    }
}
