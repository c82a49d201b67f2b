/*
 * Runs the worker tutorial as a chain of callbacks: a dialogue, a camera move to the first repair
 * workspace, a highlighted tap that opens the workshop UI, and then highlighted presses on the
 * worker level-up and skill level-up buttons. Each stage starts the next from its completion
 * callback, often through Hide or after a GameUtils.DelayCall of ieWaitTime. Awake registers Step1
 * and Step2 in StepActions in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace HotFix_Project
{
    public class WorkerGuide : GuideCtrl
    {
        WorkShop_UICtrl workShopUI;

        #region 注册事件
        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.WORKER;
            StepActions = new List<Action>() { Step1, Step2 };
        }

        #endregion


        #region 剧情
        protected override void Step1()
        {
            string str = LanMgr.Instance.GetStr("1010101010");
            ShowNPC(str, null, isDialogBtn: true);
        }

        private void Step2()
        {
            HideNPC(() =>
            {
                // The camera moves first, the mask fades in after it arrives, and only then is the
                // guide button placed at the workspace's screen position, so the button lands
                // where the workspace ends up on screen.
                Transform target = WorkSpaceMgr.Instance.GetWorkSpace("Repair/repair_1").transform;
                GameMgr.Instance.cameraCtrl.MoveTo(target.position, 0.5f, () =>
                {
                    SetImgFade(maskImg, 0.5f, fadeTime, () =>
                    {

                        GameUtils.SetUIItemPosition(target, guideBtn.transform);
                        ShowPointer(guideBtn.transform.position);

                        GuideButton(new Vector2(250, 250), () =>
                        {
                            // Hide receives IE_WorkerLevel as the next stage, and the workshop UI
                            // is set up in guide mode so the later stages can reach its buttons.
                            Hide(IE_WorkerLevel);
                            workShopUI = UIMgr.Instance.ShowUIViewNew("WorkshopUI").AddComponent<WorkShop_UICtrl>();
                            workShopUI.InitGuide();

                        }, null);

                        Guide(canvas, guideBtn.GetComponent<RectTransform>(), GuideType.CUSTOM_ELLIPSE_IRREGULAR, scale: 2f, time: 0.5f, translateType: TranslateType.TRANS_TO_ZERO);
                    });
                });
            });
        }

        private void IE_WorkerLevel()
        {

            GameUtils.DelayCall(() =>
            {
                SetImgFade(maskImg, 0.5f, fadeTime);
                string str = LanMgr.Instance.GetStr("1010101011");
                ShowNPC(str, () =>
                {
                    RectTransform rect_target = workShopUI.workerLevelUpBtn.GetComponent<RectTransform>();
                    Show(rect_target, () =>
                    {
                        workShopUI.OnWorkerLevelUp();
                        Hide(IE_WorkerSkill);
                        // The guide is marked done and removed from GuideMgr at this step, before
                        // the skill stage runs.
                        GameDataMgr.Instance.playerData.guideData.isWorker = true;
                        GuideMgr.Instance.RemoveGuide(_TYPE);
                    }, GuideType.CUSTOM_ELLIPSE);
                }, isDialogBtn: true);

            }, ieWaitTime);
        }

        private void IE_WorkerSkill()
        {
            GameUtils.DelayCall(() =>
            {
                string str = LanMgr.Instance.GetStr("1010101012");
                ShowNPC(str, () =>
                {
                    RectTransform rect_target = workShopUI.skillLevelUpBtn.GetComponent<RectTransform>();
                    Show(rect_target, () =>
                    {
                        workShopUI.OnSkillLevelUp();
                        Close();
                    }, GuideType.CUSTOM_ELLIPSE);
                }, isDialogBtn: true);
                SetImgFade(maskImg, 0.5f, fadeTime);
            }, ieWaitTime);
        }

        private void IE_Close()
        {

            GameUtils.DelayCall(() =>
            {
                // Highlights the workshop close button; pressing it closes both the UI and the
                // guide.
                RectTransform rect_target = workShopUI.closeBtn.GetComponent<RectTransform>();
                SetImgFade(maskImg, 0.5f, fadeTime, () =>
                {
                    Show(rect_target, () =>
                    {
                        workShopUI.Close();
                        Close();
                    }, GuideType.CUSTOM_ELLIPSE);
                });
            }, ieWaitTime);
        }
        #endregion

    }

}
