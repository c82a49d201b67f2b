/*
 * Introduces racing from the home screen. Step1 shows one line of text. Step2 makes the home
 * racing button visible and highlights it. Pressing the button saves isRacing, switches scene,
 * closes the guide through GuideMgr and adds mission progress. Close is overridden to hide the
 * pointer, mask and NPC, then runs the base close and GuideMgr's close after the NPC is hidden.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class UnlockRacingGuide : GuideCtrl
    {

        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.RACING_UNLOCK;
            StepActions = new List<System.Action>()
            {
                Step1,Step2
            };
        }
        protected override void Step1()
        {
            string str = LanMgr.Instance.GetStr("1010101022");
            ShowNPC(str, null);
        }
        private void Step2()
        {
            string str = LanMgr.Instance.GetStr("1010101023");
            ShowNPC(str, () =>
            {
                // The racing button is activated here, before it is highlighted, so the player can
                // press it.
                UIMgr.Instance.homeUI.racingBtn.gameObject.SetActive(true);
                RectTransform rect = UIMgr.Instance.homeUI.racingBtn.GetComponent<RectTransform>();
                Show(rect, () =>
                {
                    GameDataMgr.Instance.playerData.guideData.isRacing = true;
                    GameApp.Instance.SwitchScene();
                    GuideMgr.Instance.CloseGuide(_TYPE, false);
                    GameDataMgr.Instance.AddMission("9", 1,true);
                });
                // The NPC image fades out fast, so it does not cover the highlighted button.
                SetImgFade(NPC, 0, 0.1f);
            }, true, false, float.MaxValue);
            // Runs as soon as ShowNPC is called, before its callback, so the mask fades in
            // together with the dialogue.
            SetImgFade(maskImg, 0.5f, fadeTime);
        }
        public override void Close()
        {
            HidePointer();
            SetImgFade(maskImg, 0, fadeTime);
            HideNPC(()=> 
            {
                base.Close();
                GuideMgr.Instance.CloseGuide(_TYPE, false);
            });
        }
    }

}
