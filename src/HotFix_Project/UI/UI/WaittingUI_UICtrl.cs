/*
 * A waiting overlay that closes itself after 2 seconds using a one-shot timer registered under the
 * name "wait". Close removes that timer and destroys the object, so closing early stops it from
 * firing later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class WaittingUI_UICtrl : UICtrl
    {
        public override void Awake()
        {
            base.Awake();

            Timer chageTimer = new Timer( 2f, () =>
            {
                // Unity's overloaded null check stops Close from running on an object that is
                // already destroyed.
                if( this != null )
                {
                    Close();
                }
                TimerManager.Instance.RemoveTimer( "wait" );
            }, 1 );
            TimerManager.Instance.AddTimer( "wait", chageTimer, 1 );
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void Close()
        {
            if( gameObject != null )
            {
                // The timer is removed before destroying, so its callback cannot run after this
                // close.
                TimerManager.Instance.RemoveTimer( "wait" );
                UnityEngine.Object.Destroy( gameObject );
            }
        }
    }
}
