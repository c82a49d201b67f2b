/*
 * Guides the player through unlocking the market in two ordered steps run by the GuideCtrl base
 * class. The first step shows the add-build marker and an NPC line; the second moves the camera
 * there and points at the marker. On click, the second step marks the market guide done, opens the
 * unlock UI and closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class MarketGuide : GuideCtrl
    {
        MarketCtrl marketCtrl;
        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.MARKET;
            // The order of this list is the order in which the steps run.
            StepActions = new List<Action> {
                Step1 ,
                Step2,
            };
        }


        protected override void Step1()
        {
            // Caches the market controller used by Step2, so Step2 depends on this step having run
            // first.
            this.marketCtrl = WorkSpaceMgr.Instance.marketCtrl;

            marketCtrl.ShowAddBuild();
            string content = LanMgr.Instance.GetStr("1010101019"); 
            ShowNPC(content);
        }

        private void Step2()
        {

            // Each action waits for the previous one's callback: hide NPC, move camera for 1f,
            // show text, then place the pointer and the 300×300 click area over the build marker.
            HideNPC(() => {
                GameMgr.Instance.cameraCtrl.MoveTo(marketCtrl.addBuildGo.transform.position, 1f, () =>
                {
                    string content = LanMgr.Instance.GetStr("1010101020");
                    ShowNPC(content, () => {
                        ShowPointer();
                        GameUtils.SetUIItemPosition(marketCtrl.addBuildGo.transform, pointerTs);
                        GameUtils.SetUIItemPosition(marketCtrl.addBuildGo.transform, this.guideBtn.transform);
                        GuideButton(new Vector2(300, 300), () => {
                            GameDataMgr.Instance.playerData.guideData.isMarket = true;
                            UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI").AddComponent<UnlockSpace_UICtrl>().Init(WORK_SPACE.MARKET);
                            Close();
                        });
                    });
                });
            });

        }
    }
}
