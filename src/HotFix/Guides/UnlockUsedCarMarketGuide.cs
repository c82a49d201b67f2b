/*
 * Guides the player to unlock the used-car market in two steps. It shows the market's add-build
 * marker with a line of text, then flies the camera there and puts a 300×300 circular hotspot over
 * it. Tapping the hotspot records isUnlockUsedCarMarket and opens the unlock-space panel for the
 * market.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace HotFix_Project
{
    public class UnlockUsedCarMarketGuide : GuideCtrl
    {
        private UsedCarMarketCtrl usedCarMarketCtrl;

        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.UNLOCK_USEDCARMARKET;
            // The market controller is cached in Awake, so both steps use the instance that
            // existed when the guide was created.
            usedCarMarketCtrl = WorkSpaceMgr.Instance.usedCarMarketCtrl;
            StepActions = new List<Action>()
            {
                () => { Step1(); },
                () => { Step2(); },
            };

        }

        protected override void Step1()
        {
            usedCarMarketCtrl.ShowAddBuild();
            string str = LanMgr.Instance.GetStr("1010101038");
            ShowNPC(str);
        }

        private void Step2()
        {
            HideNPC(() => {
                // The camera moves to the add-build marker (with 1 and 0 passed to MoveTo) before
                // the second line is shown.
                GameMgr.Instance.cameraCtrl.MoveTo(usedCarMarketCtrl.addBuildGo.transform.position, 1, () =>
                {
                    string str = LanMgr.Instance.GetStr("1010101039");
                    ShowNPC(str, () => {
                        ShowPointer(true);
                        // Both the pointer and the guide button are placed at the marker's screen
                        // position, so the hotspot and the pointer line up over the world object.
                        GameUtils.SetUIItemPosition(usedCarMarketCtrl.addBuildGo.transform, pointerTs);
                        GameUtils.SetUIItemPosition(usedCarMarketCtrl.addBuildGo.transform, guideBtn.transform);
                        GuideButton(new Vector2(300, 300), () => {
                            // The flag is saved before the unlock panel opens, so it is set when
                            // the hotspot is tapped, whatever the player then does in that panel.
                            GameDataMgr.Instance.playerData.guideData.isUnlockUsedCarMarket = true;
                            UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI").AddComponent<UnlockSpace_UICtrl>().Init(WORK_SPACE.USEDCARMARKET);
                            Close();
                        }, null);
                        Guide(canvas, guideBtn.GetComponent<RectTransform>(), GuideType.CIRCLE);
                    });
                }, 0);
            });
        }
    }
}
