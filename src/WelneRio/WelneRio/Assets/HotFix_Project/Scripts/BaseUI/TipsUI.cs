/*
 * Shows a short text toast. ShowTips sets the text and starts a coroutine on the ILRuntimeWrapper
 * singleton. The coroutine waits hideTime (0.95 seconds when the value given is zero or less),
 * plays TipsClose, waits half a second more and destroys the object, checking before each step
 * that the toast still exists.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Collections;

namespace HotFix_Project
{
    public class TipsUI_UICtrl : UICtrl
    {
        Text contentText;
        float hideTime;
        Animator anim;
        public override void Awake()
        {
            base.Awake();
            contentText = view["Content/content_Text"].GetComponent<Text>();
            anim = view["Content"].GetComponent<Animator>();
        }

        public void ShowTips(string value, float hideTime)
        {
            this.hideTime = hideTime > 0 ? hideTime : 0.95f ;
            contentText.text = value;
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine( IEClose());
        }

        IEnumerator IEClose()
        {
            yield return new WaitForSeconds(hideTime);
            if(this != null && gameObject != null)
            {
                anim.Play("TipsClose");
            }
            yield return new WaitForSeconds(.5f);
            if(this != null && gameObject != null)
            {
                GameObject.Destroy(gameObject);
            }


        }
    }
}
