/*
 * Points the player at the gas station's add-build spot and sends them to unlock it. Step1 shows
 * the add-build object with a line of NPC text. Step2 moves the camera there and puts the pointer
 * and a 300 by 300 guide button over it. Pressing that button saves the guide as done and opens
 * the unlock screen for the gas station.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class GasStationGuide : GuideCtrl
    {
        #region 变量
        private GasStationCtrl gasCtrl;
        #endregion

        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.GASSTATION;
            // Cached in Awake, so WorkSpaceMgr must already have its gas station controller when
            // this guide is created.
            gasCtrl = WorkSpaceMgr.Instance.gasStationCtrl;
            StepActions = new List<System.Action>()
            {
                Step1,Step2
            };
        }
        protected override void Step1()
        {
            gasCtrl.ShowAddBuild();
            string str = LanMgr.Instance.GetStr("1010101035");
            ShowNPC(str, null);
        }
        private void Step2()
        {
            // The NPC is hidden first. The camera move starts only after that, and the next text
            // appears only when the camera has arrived.
            HideNPC(() =>
            {
                GameMgr.Instance.cameraCtrl.MoveTo(gasCtrl.addBuildGo.transform.position, 1, () =>
                {
                    string str = LanMgr.Instance.GetStr("1010101020");
                    ShowNPC(str, () =>
                   {
                       ShowPointer(true);
                       // Moves the pointer and the guide button to the add-build object's
                       // position, so the click area sits over it.
                       GameUtils.SetUIItemPosition(gasCtrl.addBuildGo.transform, pointerTs);
                       GameUtils.SetUIItemPosition(gasCtrl.addBuildGo.transform, guideBtn.transform);
                       GuideButton(new Vector2(300, 300), () =>
                      {
                          GameDataMgr.Instance.playerData.guideData.isGasStation = true;
                          UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI").AddComponent<UnlockSpace_UICtrl>().Init(WORK_SPACE.GASSTATION);
                          Close();

                      }, null);
                   });
                }, 0);
            });
        }
    }

}
