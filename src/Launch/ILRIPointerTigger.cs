/*
 * Relays Unity UI pointer down and up events on this object to the callbacks passed to Init, and
 * keeps pointerDown true while the pointer is held.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ILRIPointerTigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool pointerDown;

    private Action<PointerEventData> onDown;
    private Action<PointerEventData> onUp;

    public void Init(Action<PointerEventData> onDown, Action<PointerEventData> onUp)
    {
        this.onDown = onDown;
        this.onUp = onUp;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;
        if (onDown != null)
        {
            onDown(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointerDown = false;
        if (onUp != null)
        {
            onUp(eventData);
        }
    }

    /// <summary>
    /// Clears the flag on disable, because the pointer-up event may never arrive once the object is
    /// disabled.
    /// </summary>
    private void OnDisable()
    {
        pointerDown = false;
    }
}
