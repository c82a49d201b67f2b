/*
 * Teaches the passenger-flow screen in four stages. Step1 and Step2 are registered steps; IEStep3
 * and IEStep4 are coroutines, each started only from the click handler of the stage before it.
 * Step2 moves the camera to the passenger workspace and puts a guide button over it. Clicking it
 * opens the profit screen in guide mode, then the coroutines walk through its level-up control and
 * its close button. Each stage waits ieWaitTime, shows text, and sizes the guide button to the
 * target control. The last click saves isPassengerFlow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace HotFix_Project
{
    public class PassengerGuide : GuideCtrl
    {
        #region 变量
        /// <summary>
        /// Created by the Step2 click. Both coroutines read its controls, so they must not run
        /// before that click.
        /// </summary>
        private PassengerFlow_UICtrl passengerFlowUI;
        #endregion
        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.PASSENGERFLOW;
            StepActions = new List<Action>()
            {
                Step1,Step2
            };
        }
        protected override void Step1()
        {
            SetImgFade(maskImg, 0.5f, fadeTime);
            string str = LanMgr.Instance.GetStr("1010101015");
            ShowNPC(str, null);
        }

        private void Step2()
        {
            // Clears the mask first, so the camera move is not hidden behind it.
            SetImgFade(maskImg, 0, fadeTime);
            HideNPC(() =>
            {
                {
                    // The camera goes to the "Passenger/PassengerGuide" object, but the button is
                    // later placed over the "Passenger" workspace itself.
                    GameMgr.Instance.cameraCtrl.MoveTo(WorkSpaceMgr.Instance.GetWorkSpace("Passenger/PassengerGuide").transform.position, 0.5f, () =>
                    {
                        Transform target = WorkSpaceMgr.Instance.GetWorkSpace("Passenger").transform;
                        string str = LanMgr.Instance.GetStr("1010101016");
                        ShowNPC(str, () =>
                        {
                            GameUtils.SetUIItemPosition(target, guideBtn.transform);
                            ShowPointer(guideBtn.transform.position, true);
                            GuideButton(new Vector2(250, 250), () =>
                            {
                                passengerFlowUI = UIMgr.Instance.ShowUIViewNew("ProfitUI") .AddComponent<PassengerFlow_UICtrl>();
                                passengerFlowUI.InitGuide();
                                HideNPC(() =>
                                {
                                    // The next stage is started as a coroutine through
                                    // ILRuntimeWrapper, and only after the NPC has finished
                                    // hiding.
                                    ILRuntimeWrapper.Instance.DoCoroutine(IEStep3());
                                });
                                HidePointer();
                                SetImgFade(maskImg, 0, 0.2f);
                            }, null);
                            Guide(canvas, guideBtn.GetComponent<RectTransform>(), GuideType.IN_OUT, 2f, 0.5f, TranslateType.MOVE_UP, 1f);
                        });
                        // Runs right after ShowNPC is called, without waiting for its callback, so
                        // the mask fades in together with the dialogue.
                        SetImgFade(maskImg, 0.5f, fadeTime);
                    }, 0);
                }
            });
        }
        IEnumerator IEStep3()
        {
            yield return new WaitForSeconds(ieWaitTime);
            string str = LanMgr.Instance.GetStr("1010101017");
            ShowNPC(str, () =>
            {
                RectTransform rect = passengerFlowUI.pointerTigger.GetComponent<RectTransform>();
                // The guide button is moved onto the target and given its sizeDelta as the click
                // size, so only that area is accepted.
                SetGuideBtnPos(GetRectPos(rect));
                ShowPointer(guideBtn.transform.position, false);
                Guide(canvas, rect, GuideType.OUT, 2f, 0.5f, TranslateType.MOVE_UP, 1f);
                GuideButton(rect.sizeDelta, () =>
                {
                    passengerFlowUI.GuideLevelUp();
                    HideNPC(() =>
                    {
                        ILRuntimeWrapper.Instance.DoCoroutine(IEStep4());
                    });
                    HidePointer();
                    SetImgFade(maskImg, 0, 0.2f);
                }, null);
            });
            SetImgFade(maskImg, 0.5f, fadeTime);
        }
        /// <summary>
        /// Same pattern as IEStep3, but aimed at the close button. Its click is the only one that
        /// saves the guide and closes it.
        /// </summary>
        IEnumerator IEStep4()
        {
            yield return new WaitForSeconds(ieWaitTime);
            string str = LanMgr.Instance.GetStr("1010101018");
            ShowNPC(str, () =>
            {
                RectTransform rect = passengerFlowUI.closeBtn.GetComponent<RectTransform>();
                SetGuideBtnPos(GetRectPos(rect));
                ShowPointer(guideBtn.transform.position, false);
                Guide(canvas, rect, GuideType.OUT, 2f, 0.5f, TranslateType.MOVE_UP, 1f);
                GuideButton(rect.sizeDelta, () =>
                {
                    passengerFlowUI.Close();
                    GameDataMgr.Instance.playerData.guideData.isPassengerFlow = true;
                    Close();
                }, null);
            });
            SetImgFade(maskImg, 0.5f, fadeTime);
        }
    }
}
