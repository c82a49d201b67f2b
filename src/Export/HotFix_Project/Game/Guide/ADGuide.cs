/*
 * Runs the two-step ad tutorial. Step1 dims the mask, shows an NPC line, forces the home ad button
 * visible and highlights it. Show's callback opens AD_PopupUI with Init(1), hides the forced
 * button again and, after Hide, starts IEStep2 as a coroutine. IEStep2 waits ieWaitTime, repeats
 * the dim and NPC line, and highlights the popup's yes button. Its callback grants the reward,
 * records isAD in the guide data, enables ad checking on the home UI and closes the guide.
 */
namespace HotFix_Project
{
    using System.Collections;
    using UnityEngine;
    using System.Collections.Generic;

    public class ADGuide : GuideCtrl
    {
        private AD_Popup_UICtrl adUI;

        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.AD;
        }

        protected override void Step1()
        {
            SetImgFade(maskImg, 0.5f, fadeTime, null);

            string str = LanMgr.Instance.GetStr("1010101013");
            ShowNPC(str, () =>
            {
                UIMgr.Instance.homeUI.homeADButton1.ShowADForGuide();
                RectTransform ts = UIMgr.Instance.homeUI.homeADButton1.GetComponent<RectTransform>();
                Show(ts, () => {
                    adUI = UIMgr.Instance.ShowUIViewNew("AD_PopupUI").AddComponent<AD_Popup_UICtrl>();
                    adUI.Init(1);
                    UIMgr.Instance.homeUI.homeADButton1.HideADForGuide();
                    SoundMgr.Instance.PlaySound("Sounds/Button.wav");
                    Hide(() =>
                    {
                        UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEStep2());
                    });
                });
            });
        }

        private IEnumerator IEStep2()
        {
            yield return new WaitForSeconds(ieWaitTime);
            SetImgFade(maskImg, 0.5f, fadeTime, null);
            string str = LanMgr.Instance.GetStr("1010101014");
            ShowNPC(str, () =>
            {
                // adUI is assigned in Step1, so this step depends on Step1 having opened the
                // popup.
                RectTransform ts = adUI.yesBtn.GetComponent<RectTransform>();
                Show(ts, () => {
                    adUI.GetReward();
                    GameDataMgr.Instance.playerData.guideData.isAD = true;
                    UIMgr.Instance.homeUI.SetIsCheckAD(true);
                    Close();
                });
            });
        }
    }
}
