/*
 * Walks the player through a first challenge race. The flow goes from the racing main screen to
 * the race-select screen, then the challenge screen, then a car-choice screen, and finally the
 * race start. Only Step1 and Step2 are registered in StepActions; Step3, _Step4 and OnStartGame
 * are reached only through nested callbacks from Step2. Each stage fades in the mask, shows NPC
 * text, highlights one button with Show, and continues in that button's callback. The screens
 * opened along the way are kept in fields because later stages reach into them. Init must supply
 * racingMain before Step1 runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class FirstRacingGuide : GuideCtrl
    {
        /// <summary>
        /// Set only by Init. Step1 reads its gotoBtn, so Init has to be called before the guide
        /// starts.
        /// </summary>
        private RacingMain_UICtrl racingMain;
        /// <summary>
        /// A second RacingMain_UICtrl that Step3 opens in choose mode with Init(true). _Step4 reads
        /// its chooseBtn and calls its OnChoose.
        /// </summary>
        private RacingMain_UICtrl chooseUI;
        private SelectRacing_UICtrl selectRacingUI;
        private GroupMatch_UICtrl groupMatch;
        private ChallengeRacingUI_UICtrl challengeRacingUI;
        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.FIRST_RACING;
            StepActions = new List<Action>()
            {
                Step1,Step2
            };
        }

        /// <summary>
        /// Keeps the screen that is already open, so Step1 can highlight its goto button and close
        /// it.
        /// </summary>
        public void Init(RacingMain_UICtrl racingMain)
        {
            this.racingMain = racingMain;
        }
        //进入选择赛车界面
        protected override void Step1()
        {
            // Declared outside the lambdas so every nested callback reuses the same variable for
            // each localized line.
            string str = "";
            // The first line waits one second. The mask fade, NPC text and button highlight only
            // start once that delay ends.
            GameUtils.DelayCall(() =>
            {
                SetImgFade(maskImg, 0.5f, fadeTime);
                str = LanMgr.Instance.GetStr("1010101024");
                ShowNPC(str, () =>
                {
                    RectTransform rect = racingMain.gotoBtn.GetComponent<RectTransform>();

                    Show(rect, () =>
                    {
                        // Closes the main racing screen before opening SelectRacingUI. The new
                        // controller is stored because Step2 needs its challengeBtn.
                        racingMain.Close();
                        selectRacingUI = UIMgr.Instance.ShowUIViewNew("SelectRacingUI").AddComponent<SelectRacing_UICtrl>();
                        Hide(() =>
                        {
                            GameUtils.DelayCall(() =>
                            {
                                SetImgFade(maskImg, 0.5f, fadeTime);
                                str = LanMgr.Instance.GetStr("挑战赛引导1");
                                ShowNPC(str, null);
                            }, 1f);

                        });
                    });
                }, true, false, 0f);
            }, 1f);
        }
        //聊天 点击开始挑战赛
        private void Step2()
        {
            // Needs selectRacingUI, so it must run after Step1 has opened that screen.
            string str = LanMgr.Instance.GetStr("挑战赛引导2");
            ShowNPC(str, () =>
            {
                RectTransform rect = selectRacingUI.challengeBtn.gameObject.GetComponent<RectTransform>();
                Show(rect, () =>
                {
                    // The isEntry flag guards the setup, so CreatAI runs only the first time the
                    // challenge is entered. Later passes skip it and keep the existing AI data.
                    if (!GameDataMgr.Instance.challengeRacingData.isEntry)
                    {
                        GameDataMgr.Instance.challengeRacingData.isEntry = true;
                        GameDataMgr.Instance.challengeRacingData.CreatAI();
                    }
                    selectRacingUI.Close();
                    challengeRacingUI = UIMgr.Instance.ShowUIViewNew("ChallengeRacingUI").AddComponent<ChallengeRacingUI_UICtrl>();
                    Hide(() =>
                    {
                        GameUtils.DelayCall(() =>
                        {
                            SetImgFade(maskImg, 0.5f, fadeTime);
                            // Step3 is not in StepActions; it is reached only from here, one
                            // second after the highlight is hidden.
                            Step3();
                        }, 1f);
                    });
                });
            });
        }
        //意外车祸 剧情出现
        private void Step3()
        {
            Hide(() =>
            {
                SetImgFade(maskImg, 0.5f, fadeTime, () =>
                {
                    string str = LanMgr.Instance.GetStr("挑战赛引导3");           //意外车祸
                    ShowNPC(str, () =>
                    {
                        // Looks up the choose-car button by its hierarchy path inside the
                        // challenge screen's view, so renaming that path breaks this step.
                        RectTransform rect = challengeRacingUI.view["Content/CarInfo/Bottom/ChooseCar"].GetComponent<RectTransform>();
                        Show(rect, () =>
                        {
                            chooseUI = UIMgr.Instance.ShowUIViewNew("RacingMainUI").AddComponent<RacingMain_UICtrl>();
                            chooseUI.Init(true);
                            Hide(() =>
                            {
                                GameUtils.DelayCall(() =>
                                {
                                    SetImgFade(maskImg, 0.5f, fadeTime);
                                    str = LanMgr.Instance.GetStr("挑战赛引导4");          //车队赞助赛车，选择车队获得赛车
                                    ShowNPC(str, () =>
                                    {
                                        // Points at the first car item only, so chooseUI must have
                                        // at least one carItems entry.
                                        rect = chooseUI.carItems[0].gameObject.GetComponent<RectTransform>();
                                        Show(rect, () =>
                                        {
                                            str = LanMgr.Instance.GetStr("挑战赛引导5");      //选择赛车
                                            // The last dialogue hands control to _Step4. Right
                                            // after that call, the pointer, mask shape and fade
                                            // are reset, so nothing is highlighted while the text
                                            // is up.
                                            ShowNPC(str, _Step4, true, false, 0f);
                                            HidePointer();
                                            ResetMask();
                                            SetImgFade(maskImg, 0.5f, 0f);
                                        });
                                    }, true, false, 0f);
                                }, 1f);
                            });
                        });
                    }, true, false, 0f);
                });
            });
        }
        //点击赛车队
        private void _Step4()
        {
            RectTransform rect = chooseUI.chooseBtn.GetComponent<RectTransform>();
            Show(rect, () =>
            {
                chooseUI.OnChoose();
                // The first-racing guide is marked done as soon as a team is chosen, before the
                // race itself starts.
                GameDataMgr.Instance.playerData.guideData.isFirstRacing = true;
                Hide(() =>
                   {
                       GameUtils.DelayCall(() =>
                       {
                           SetImgFade(maskImg, 0.5f, fadeTime);
                           string str = LanMgr.Instance.GetStr("1010101031");        //快去开始比赛吧
                           ShowNPC(str, () =>
                           {
                               rect = challengeRacingUI.view["Content/Start/Button"].GetComponent<RectTransform>();
                               Show(rect, () =>
                               {
                                   // The guide is closed first. The challenge screen then closes,
                                   // and only its close callback starts the race.
                                   Close();
                                   challengeRacingUI.Close(() =>
                                   {
                                       OnStartGame();
                                   });
                               });
                           }, true, false, 0f);
                       }, 1f);
                   });
            });
        }
        //开始比赛
        private void OnStartGame()
        {
            // Takes the entry fee, flags the player as being in a challenge race, then asks the
            // racing controller to get ready.
            GameDataMgr.Instance.challengeRacingData.ChallengeEntryMoney();
            GameDataMgr.Instance.playerData.isChallengeRacing = true;
            RacingMgr.Instance.racingCtrl.ReadyRace();
        }
    }

}
