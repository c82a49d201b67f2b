/*
 * Teaches the race controls over the live race. The guide button is stretched to fill the canvas
 * and its Button component is disabled. An ILRIPointerTigger on it sends presses and releases to
 * the race action UI once Step1's dialogue has ended. OnReadyPerfect and OnRacingPerfect are
 * public and are left for the caller to invoke. Each shows a dialogue and waits for a press before
 * it calls GoGoGo or ChangeGear. OnRacingPerfect sets the guide cars' isGuide flags while it waits
 * and clears them on the press.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HotFix_Project
{
    public class PlayRacingGuide : GuideCtrl
    {
        #region 变量
        private ILRIPointerTigger ipointer;
        private RacingActionUI_UICtrl racingActionUI;
        private AICarCtrl aiCar;
        private PlayerCarCtrl playerCar;
        /// <summary>
        /// Stays false until Step1's dialogue ends, so any touch made while the text is up does not
        /// reach the race UI.
        /// </summary>
        private bool isStartAction = false;
        /// <summary>
        /// Public. It is true only from the call to OnRacingPerfect until the player's confirming
        /// press.
        /// </summary>
        public bool isRacingPrefect = false;
        #endregion
        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.PLAY_RACING;
            // The Button component is disabled, but the object is kept as the full-screen hit area
            // for the pointer trigger.
            guideBtn.enabled = false;
            ipointer = guideBtn.gameObject.AddComponent<ILRIPointerTigger>();
            ipointer.Init(OnPointerDown, OnPointerUp);
            StepActions = new List<System.Action>()
            {
                Step1
            };
        }
        /// <summary>
        /// Must be called before the first forwarded press and before either "perfect" callback,
        /// because all three use these references.
        /// </summary>
        public void Init(RacingActionUI_UICtrl racingActionUI_UICtrl)
        {
            this.racingActionUI = racingActionUI_UICtrl;
            aiCar =RacingMgr.Instance.racingCtrl.AICar;
            playerCar = RacingMgr.Instance.racingCtrl.playerCar;
        }
        private void OnPointerDown( PointerEventData eventData)
        {
            if(isStartAction)
            {
                racingActionUI.OnPointerDown(eventData);
            }
        }
        private void OnPointerUp( PointerEventData eventData)
        {
            if (isStartAction)
            {
                racingActionUI.OnPointerUp(eventData);
            }
        }
        protected override void Step1()
        {
            string str = LanMgr.Instance.GetStr("1010101032");
            ShowNPC(str, () =>
            {
                isStartAction = true;
                var rect = guideBtn.GetComponent<RectTransform>();
                // Copies the canvas size onto the button, so a press anywhere on screen is caught
                // and forwarded.
                rect.sizeDelta = UIMgr.Instance.canvas.GetComponent<RectTransform>().sizeDelta;
                guideBtn.gameObject.SetActive(true);
            }, true, false, 0f);
        }
        public void OnReadyPerfect()
        {
            // Stops forwarding presses and hides the button, so the race input freezes while the
            // dialogue plays.
            ipointer.enabled = false;
            guideBtn.gameObject.SetActive(false);
            SetImgFade(maskImg, 0.5f, fadeTime, () =>
             {
                 string str = LanMgr.Instance.GetStr("1010101033");
                 ShowNPC(str, () =>
                 {
                     guideBtn.gameObject.SetActive(true);
                     GuideBtnListener(() =>
                     {
                         racingActionUI.GoGoGo();
                        
                         HideNPC();
                         HidePointer();
                         SetImgFade(maskImg, 0, 0f);
                         // The listener is removed after the first use, so a later OnRacingPerfect
                         // can add its own handler without GoGoGo firing again.
                         guideBtn.onClick.RemoveAllListeners();
                         guideBtn.gameObject.SetActive(false);
                     });
                 }, true, false, 0f);

                 RectTransform rect = racingActionUI.guidePerfect.GetComponent<RectTransform>();
                 Guide(UIMgr.Instance.canvas.GetComponent<Canvas>(), rect, GuideType.IN_OUT, 2f, 0.5f, TranslateType.MOVE_UP, 1f);
                 ShowPointer(rect.position, false);
             });
        }
        public void OnRacingPerfect()
        {
            isRacingPrefect = true;
            // Both cars are marked isGuide until the player presses the button.
            playerCar.isGuide = true;
            aiCar.isGuide = true;
            SetImgFade(maskImg, 0.5f, fadeTime, ()=>
             {
                 RectTransform rect = racingActionUI.guidePerfect.GetComponent<RectTransform>();
                 Guide(UIMgr.Instance.canvas.GetComponent<Canvas>(), rect, GuideType.IN_OUT, 2f, 0.5f, TranslateType.MOVE_UP, 1f);
                 ShowPointer(rect.position, false);
                 string str = LanMgr.Instance.GetStr("1010101034");
                 ShowNPC(str, () =>
                 {
                     guideBtn.gameObject.SetActive(true);
                     GuideBtnListener(() =>
                     {
                         isRacingPrefect = false;
                         playerCar.isGuide = false;
                         aiCar.isGuide = false;
                         racingActionUI.ChangeGear();
                         // The play-racing guide is saved as done only after the gear-change
                         // prompt has been answered.
                         GameDataMgr.Instance.playerData.guideData.isPlayRacing = true;
                         Close();
                     });
                 }, true, false, 0f);
             });
        }
    }

}
