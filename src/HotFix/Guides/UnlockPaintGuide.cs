/*
 * Guides the player through opening the operation-status panel from the home button and unlocking
 * entry 2 of its list, which is recorded as guideData.isUnlockPaint. Each stage shows a localized
 * line first and then highlights one control. The mask is darkened to 0.5 while a target is
 * highlighted and cleared to 0 between panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class UnlockPaintGuide : GuideCtrl
    {
        private OperationStatus_UICtrl status_UICtrl;

        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.UNLOCK_PAINT;
        }

        protected override void Step1()
        {
            string str = LanMgr.Instance.GetStr("1010101047");
            // The highlight is set up in the line's completion callback. The mask fade below is
            // called straight after ShowNPC, not inside the callback.
            ShowNPC(str, () => {
                RectTransform rect = UIMgr.Instance.homeUI.operationStatusBtn.GetComponent<RectTransform>();
                SetGuideBtnPos(GetRectPos(rect));
                ShowPointer(guideBtn.transform.position, false);
                Guide(canvas, rect);
                GuideButton(rect.sizeDelta, () => {
                    // The panel controller is kept in a field so IEStep2 can reach its item list
                    // after the delay.
                    status_UICtrl = UIMgr.Instance.ShowUIViewNew("OperationStatusUI").AddComponent<OperationStatus_UICtrl>();
                    SetImgFade(maskImg, 0, fadeTime, null);
                    HideNPC(() => {
                        UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEStep2());
                    });
                    HidePointer();
                }, null);
            }, true, false, 0);
            SetImgFade(maskImg, 0.5f, fadeTime, null);
        }

        private IEnumerator IEStep2()
        {
            yield return new WaitForSeconds(ieWaitTime);
            string str = LanMgr.Instance.GetStr("1010101048");
            ShowNPC(str, () =>{
                // Entry 2 of the status list is the workspace unlocked by this guide.
                RectTransform rect = status_UICtrl.itemList[2].unlock_goto_Btn.GetComponent<RectTransform>();
                SetGuideBtnPos(GetRectPos(rect));
                ShowPointer(guideBtn.transform.position, false);
                Guide(canvas, rect);
                GuideButton(rect.sizeDelta, () => {
                    status_UICtrl.itemList[2].OnUnlockWorkSpace();
                    // The flag is set right after the unlock call and before the guide closes.
                    GameDataMgr.Instance.playerData.guideData.isUnlockPaint = true;
                    Close();
                }, null);
            });
            SetImgFade(maskImg, 0.5f, fadeTime, null);
        }
    }
}
