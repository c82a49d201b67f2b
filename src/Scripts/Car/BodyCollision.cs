/*
 * Forwards trigger enter and exit events on this object to the two callbacks from Init. Before
 * Init, or with null callbacks, the events are ignored.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class BodyCollision : MonoBehaviour
    {
        Action<Collider> enterCall;
        Action<Collider> exitCall;

        public void Init(Action<Collider> enter, Action<Collider> exit)
        {
            enterCall = enter;
            exitCall = exit;
        }

        private void OnTriggerEnter(Collider other)
        {
            enterCall?.Invoke(other);
        }

        private void OnTriggerExit(Collider other)
        {
            exitCall?.Invoke(other);
        }
    }
}
