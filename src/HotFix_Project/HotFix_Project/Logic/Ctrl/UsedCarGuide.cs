/*
 * Teaches the used-car market in six steps. Steps 1, 3, 4 and 5 show dialog (3 and 4 also cut out
 * a market-screen button) and advance on a dialog click. Step 2 moves the camera to the market
 * building and waits for the player to tap it. That tap opens the market screen and, through
 * IEStep3, highlights its Buy entry. Step 6 marks the guide as done and closes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UsedCarGuide : GuideCtrl
    {
        AutomarketMain_UICtrl automarketMain_UI;
        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.USEDCARMARKET;
            // List position equals step number: entry 0 runs from the base Awake timer, and each
            // accepted dialog click runs the next one.
            StepActions = new List<System.Action>()
            {
                Step1,Step2, Step3,Step4 ,Step5, Step6
            };
        }
        protected override void Step1()
        {
            base.Step1();
            string str = LanMgr.Instance.GetStr("1010101041");
            ShowNPC(str, null, true, false, float.MaxValue);
        }
        /// <summary>
        /// Dialog clicks are disabled here (isDialogBtn false). Progress comes only from tapping
        /// the building, after the text finishes typing and the button is placed over its screen
        /// position.
        /// </summary>
        void Step2()
        {
            Hide(null);
            Transform target = WorkSpaceMgr.Instance.GetWorkSpace("UsedCarMarket/Pos").transform;
            GameMgr.Instance.cameraCtrl.MoveTo(target.position, 0.5f, () =>
            {
                SetImgFade(maskImg, 0.5f, fadeTime);
                string str = LanMgr.Instance.GetStr("1010101042");
                ShowNPC(str, () =>
                {
                    GameUtils.SetUIItemPosition(target, guideBtn.transform);
                    ShowPointer(guideBtn.transform.position, true);
                    GuideButton(new Vector2(300, 300), () =>
                    {
                        // The market screen is created here, and Steps 3 and 4 read its view; they
                        // assume this tap happened first.
                        automarketMain_UI = UIMgr.Instance.ShowUIViewNew("AutomarketMainUI", null).AddComponent<AutomarketMain_UICtrl>();
                        SoundMgr.Instance.PlaySound("Sounds/Button.wav");
                        Hide(() =>
                        {
                            ILRuntimeWrapper.Instance.DoCoroutine(IEStep3());
                        });
                    }); //设置按钮显示
                    Guide(canvas, guideBtn.GetComponent<RectTransform>(), GuideType.RIGHT, 2, 0.5f, TranslateType.NONE, 1);
                }, false, false, float.MaxValue);
            });
        }
        /// <summary>
        /// Tail of Step2 rather than a list entry: it highlights Buy with the dialog button
        /// enabled, so the next click runs Step3.
        /// </summary>
        IEnumerator IEStep3()
        {
            yield return new WaitForSeconds(ieWaitTime);
            yield return automarketMain_UI;
            //等待二手车界面出现后
            SetImgFade(maskImg, 0.5f, fadeTime, () =>
            {
                RectTransform r = automarketMain_UI.view["Content/Scroll View/Viewport/Content/Buy"].GetComponent<RectTransform>();
                string str = LanMgr.Instance.GetStr("1010101043");
                ShowNPC(str, null, true, false, float.MaxValue);
                Guide(canvas, r, GuideType.CIRCLE, 2, 0.5f, TranslateType.NONE, 1);
            });
        }
        void Step3()
        {
            string str = LanMgr.Instance.GetStr("1010101044");
            ShowNPC(str, null, true, false, float.MaxValue);
            RectTransform r = automarketMain_UI.view["Content/Scroll View/Viewport/Content/Sell"].GetComponent<RectTransform>();
            Guide(canvas, r, GuideType.CIRCLE, 2, 0.5f, TranslateType.NONE, 1);
        }
        void Step4()
        {
            string str = LanMgr.Instance.GetStr("1010101045");
            // y 0 moves the dialog box so it does not cover the Record cutout.
            ShowNPC(str, null, true, false, 0);
            RectTransform r = automarketMain_UI.view["Content/Scroll View/Viewport/Content/Record"].GetComponent<RectTransform>();
            Guide(canvas, r, GuideType.CIRCLE, 2, 0.5f, TranslateType.NONE, 1);
        }
        void Step5()
        {
            // Clears the cutout and keeps the dim mask for a plain closing message.
            ResetMask();
            SetImgFade(maskImg, 0.5f, fadeTime);
            string str = LanMgr.Instance.GetStr("1010101046");
            ShowNPC(str, null, true, false, 0);
        }
        void Step6()
        {
            // Set before Close, whose SaveGame then stores the completed flag.
            GameDataMgr.Instance.playerData.guideData.isUsedCarMarket = true;
            Close();
        }
    }
}
