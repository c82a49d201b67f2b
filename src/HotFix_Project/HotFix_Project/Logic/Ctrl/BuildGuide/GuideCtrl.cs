/*
 * Runs a step-by-step tutorial overlay: a dimming mask with a cutout, an NPC dialog box that types
 * its text out, a pointer and mouse sprite, and an invisible button placed over the target. Awake
 * looks up the view parts, hides them all, then calls Step1 half a second later. Subclasses fill
 * StepActions. Clicking the dialog first completes the typed text, and a second click calls
 * NextStep, which runs the next entry in StepActions. The cutout itself is delegated to the
 * attached GuideController, and Close fades everything out before handing back to GuideMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using System.Collections;
namespace HotFix_Project
{
    public class GuideCtrl : UICtrl
    {
        protected Image maskImg;
        protected Image NPC;
        protected Image pointer;
        protected GuideController guideController;
        protected Transform pointerTs;
        protected Transform mouseTs;
        protected Image dialogBg;
        Text dialogText;
        string dialogStr;
        float waitTime;
        protected Button guideBtn;
        protected Button dialogBtn;
        GameObject nextTipsGo;
        GameObject Npc_Dialoge;
        protected int step;
        Action callBack;
        /// <summary>
        /// Indexed by step; entry 0 is the one Awake already schedules, so the first NextStep runs
        /// entry 1.
        /// </summary>
        protected List<Action> StepActions;
        protected Canvas canvas;
        Vector2 dialogPos;
        /// <summary>
        /// Delay before a step's follow-up coroutine (0.5s).
        /// </summary>
        protected float ieWaitTime;
        protected GUIDE_TYPE _TYPE;
        /// <summary>
        /// Duration, in seconds, of the NPC, dialog and mask fades (0.2s).
        /// </summary>
        protected float fadeTime;
        protected Button exitGuideBtn;
        Image pointerImg;
        /// <summary>
        /// Typing coroutine, kept so a dialog click can stop it and finish the text at once.
        /// </summary>
        Coroutine dialogCoro;
        /// <summary>
        /// True while the 0.1s DoText completion tween runs; OnDialogClick ignores clicks during
        /// it.
        /// </summary>
        bool isDotext;
        /// <summary>
        /// Time of the last accepted NextStep, used to drop advances that come less than one second
        /// apart.
        /// </summary>
        DateTime nextStepTime;
        public override void Awake()
        {
            base.Awake();
            canvas = UIMgr.Instance.canvas.GetComponent<Canvas>();
            maskImg = GetComponent<Image>();
            NPC = view["Npc_Dialoge/NPC"].GetComponent<Image>();
            pointer = view["GuidePointer/Image"].GetComponent<Image>();
            pointerTs = view["GuidePointer"].transform;
            pointerImg = view["GuidePointer/Image"].GetComponent<Image>();
            dialogBg = view["Npc_Dialoge/Dialogue_BG"].GetComponent<Image>();
            guideController = gameObject.GetComponent<GuideController>();
            dialogText = view["Npc_Dialoge/Dialogue_BG/Text"].GetComponent<Text>();
            guideBtn = view["GuideButton"].GetComponent<Button>();
            dialogBtn = view["Dialoge_Button"].GetComponent<Button>();
            nextTipsGo = view["Npc_Dialoge/Dialogue_BG/NextTips"];
            Npc_Dialoge = view["Npc_Dialoge"];
            mouseTs = view["MousePointer"].transform;
            dialogText.text = "";
            exitGuideBtn = view["ExitGuide_Button"].GetComponent<Button>();
            dialogBtn.onClick.AddListener(OnDialogClick);
            guideBtn.gameObject.SetActive(false);
            dialogBtn.gameObject.SetActive(false);
            dialogBtn.enabled = false;
            nextTipsGo.SetActive(false);
            step = 0;
            // The dialog's starting position, restored by ShowNPC when no explicit y is given.
            dialogPos = Npc_Dialoge.transform.localPosition;
            ieWaitTime = 0.5f;
            fadeTime = 0.2f;
            // Everything starts fully transparent and is faded in by the steps. Making the mask
            // transparent also resets the cutout.
            SetImgFade(pointerImg, 0, 0);
            SetImgFade(maskImg, 0, 0);
            SetImgFade(NPC, 0, 0);
            SetImgFade(dialogBg, 0, 0);
            // Stamping now means a NextStep within the first second after Awake is refused.
            nextStepTime = DateTime.Now;
            GameUtils.DelayCall(Step1, 0.5f);
        }
        protected virtual void Step1()
        {
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            dialogBtn.onClick.RemoveAllListeners();
            exitGuideBtn.onClick.RemoveAllListeners();
        }
        /// <summary>
        /// 关闭引导
        /// </summary>
        public override void Close()
        {
            GameDataMgr.Instance.SaveGame();
            HidePointer();
            SetImgFade(maskImg, 0, fadeTime);
            HideNPC(() =>
            {
                base.Close();
                GuideMgr.Instance.CloseGuide(_TYPE, true);
            });
        }
        void ShowDialog(string str, Action call)
        {
            // Per-character typing delay, 0.03s.
            waitTime = 0.03f;
            dialogText.text = "";
            nextTipsGo.SetActive(false);
            dialogStr = str;
            callBack = call;
            // Runs through the wrapper's coroutine host; the handle lets OnDialogClick stop it
            // early.
            dialogCoro = ILRuntimeWrapper.Instance.DoCoroutine(IEShowDialog());
        }
        /// <summary>
        /// 设置对话框位置Y
        /// </summary>
        /// <param name="y"></param>
        public void SetDialogPosY(float y)
        {
            Vector2 pos = Npc_Dialoge.transform.localPosition;
            pos.y = y;
            Npc_Dialoge.transform.localPosition = pos;
        }
        /// <summary>
        /// Types dialogStr one character per waitTime, but a rich-text color span is copied whole.
        /// From a "&lt;color" opening, characters gather in colorStr with no delay until the text
        /// so far ends in "color&gt;", the closing tag. The span is then appended in one go, so the
        /// Text never shows a half-open tag. For example, "a&lt;color=#f00&gt;b&lt;/color&gt;"
        /// shows "a" and then the whole colored part at once. The bounds checks keep i+5 and i-5
        /// inside the string.
        /// </summary>
        IEnumerator IEShowDialog()
        {
            bool isColor = false;
            string colorStr = "";
            for (int i = 0; i < dialogStr.Length; ++i)
            {
                if (i < dialogStr.Length - 5)
                {
                    if (dialogStr[i] == '<' && dialogStr[i + 1] == 'c' && dialogStr[i + 2] == 'o' && dialogStr[i + 3] == 'l' && dialogStr[i + 4] == 'o' && dialogStr[i + 5] == 'r')
                    {
                        isColor = true;
                    }
                }
                if (isColor)
                {
                    colorStr += dialogStr[i].ToString();
                }
                if (!isColor)
                {
                    if (dialogText != null)
                    {
                        dialogText.text += dialogStr[i].ToString();
                    }
                    yield return new WaitForSeconds(waitTime);
                }
                if (i - 5 >= 0)
                {
                    if (dialogStr[i - 5] == 'c' && dialogStr[i - 4] == 'o' && dialogStr[i - 3] == 'l' && dialogStr[i - 2] == 'o' && dialogStr[i - 1] == 'r' && dialogStr[i] == '>')
                    {
                        isColor = false;
                        if (dialogText != null)
                        {
                            dialogText.text += colorStr;
                        }
                        colorStr = "";
                    }
                }
            }
            // The view may have been destroyed while typing; then the next-tip marker and callBack
            // are skipped.
            if (this != null && gameObject != null)
            {
                nextTipsGo.SetActive(true);
                yield return new WaitForSeconds(0.2f);
                callBack?.Invoke();
            }
        }
        /// <summary>
        /// First click while typing finishes the text; a click after the text is complete advances
        /// the step. The button sound plays in both cases but not on an ignored click.
        /// </summary>
        void OnDialogClick()
        {
            if (string.IsNullOrEmpty(dialogText.text) || isDotext)
            {
                return;
            }
            // The typed text still differs in length from dialogStr while typing is unfinished,
            // because color spans are withheld until complete.
            if (dialogText.text.Length < dialogStr.Length)
            {
                if (dialogCoro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(dialogCoro);
                }
                isDotext = true;
                // The stopped coroutine never reaches its own callBack, so the tween's completion
                // invokes it instead, then forces the exact final text.
                DoTweenCtrl.Instance.DoText(dialogText, dialogStr, 0.1f, () =>
                {
                    callBack?.Invoke();
                    nextTipsGo.SetActive(true);
                    dialogText.text = dialogStr;
                    isDotext = false;
                });
            }
            else
            {
                // Hidden before advancing; NextStep shows the button again if it refuses the
                // advance.
                dialogBtn.gameObject.SetActive(false);
                dialogBtn.enabled = false;
                NextStep();
            }
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        //下一步引导
        protected void NextStep()
        {
            // Throttles advancing to once per second. For example, a call 0.4s after the last
            // accepted one leaves step unchanged and puts the dialog button back so the player can
            // click again.
            if ((DateTime.Now - nextStepTime).TotalSeconds < 1)
            {
                dialogBtn.gameObject.SetActive(true);
                dialogBtn.enabled = true;
                return;
            }
            nextStepTime = DateTime.Now;
            step++;
            // Past the last entry, step still grows but nothing runs.
            if (StepActions != null && step < StepActions.Count)
            {
                StepActions[step]?.Invoke();
            }
        }

        /// <summary>
        /// Shows the NPC and types str, then calls call when the text completes. A y of
        /// float.MaxValue means "use the original dialog position". isDialogBtn decides whether
        /// clicking the dialog can advance; steps that wait for a guide-button click pass false.
        /// </summary>
        protected void ShowNPC(string str, Action call = null, bool isDialogBtn = true, bool isFlip = false, float y = float.MaxValue)
        {
            dialogText.text = "";
            if (y != float.MaxValue)
            {
                Vector2 pos = dialogPos;
                pos.y = y;
                Npc_Dialoge.transform.localPosition = pos;
            }
            else
            {
                Npc_Dialoge.transform.localPosition = dialogPos;
            }

            // Flipped mirrors the NPC and pins it to the right edge, otherwise to the left edge.
            // With a 1920-wide canvas and a 400-wide NPC, x is 760 or -760.
            if (isFlip)
            {
                NPC.rectTransform.localScale = new Vector3(-1, 1, 1);
                Vector3 pos = NPC.transform.localPosition;
                pos.x = UIMgr.Instance.canvas.GetComponent<RectTransform>().sizeDelta.x / 2 - NPC.rectTransform.sizeDelta.x / 2;
                NPC.transform.localPosition = pos;
            }
            else
            {
                NPC.rectTransform.localScale = Vector3.one;
                Vector3 pos = NPC.transform.localPosition;
                pos.x = -UIMgr.Instance.canvas.GetComponent<RectTransform>().sizeDelta.x / 2 + NPC.rectTransform.sizeDelta.x / 2;
                NPC.transform.localPosition = pos;
            }
            // Only parts that are fully hidden are faded in, so a dialog shown back-to-back keeps
            // its visible parts and does not flicker.
            if (NPC.color.a == 0)
            {
                DoTweenCtrl.Instance.TweenFade(NPC, 1, fadeTime);
            }
            if (dialogBg.color.a == 0)
            {
                DoTweenCtrl.Instance.TweenFade(dialogBg, 1, fadeTime);
            }
            // When the text must fade in first, typing starts after the fade; otherwise it starts
            // at once.
            if (dialogText.color.a == 0)
            {
                DoTweenCtrl.Instance.TweenFade(dialogText, 1, fadeTime, () =>
                {
                    ShowDialog(str, call);
                });
            }
            else
            {
                ShowDialog(str, call);
            }
            dialogBtn.gameObject.SetActive(isDialogBtn);
            dialogBtn.enabled = isDialogBtn;
        }
        /// <summary>
        /// call is tied to the dialog background's fade finishing, fadeTime after the call.
        /// </summary>
        protected void HideNPC(Action call = null)
        {
            DoTweenCtrl.Instance.TweenFade(NPC, 0, fadeTime);
            DoTweenCtrl.Instance.TweenFade(dialogBg, 0, fadeTime, call);
            DoTweenCtrl.Instance.TweenFade(dialogText, 0, fadeTime, () =>
            {
                dialogText.text = "";
            });
            nextTipsGo?.SetActive(false);
        }
        /// <summary>
        /// 设置图片透明度
        /// </summary>
        /// <param name="img">要设置的图片</param>
        /// <param name="a">透明度 0-1</param>
        /// <param name="time">渐变时间</param>
        /// <param name="call">结束回调</param>
        protected void SetImgFade(Image img, float a, float time = 0, Action call = null)
        {
            // Removing the mask also removes the cutout, so a later mask fade-in starts without a
            // stale hole.
            if (img == maskImg && a == 0)
            {
                ResetMask();
            }
            if (time > 0)
            {
                DoTweenCtrl.Instance.TweenFade(img, a, time, call);
            }
            else
            {
                // With no duration, alpha is set immediately and call runs synchronously, before
                // SetImgFade returns.
                Color color = img.color;
                color.a = a;
                img.color = color;
                call?.Invoke();
            }
        }
        /// <summary>
        /// 设置指示器显示
        /// </summary>
        /// <param name="pos">指向的位置</param>
        /// <param name="isFlip">是否垂直翻转</param>
        protected void ShowPointer(Vector3 pos, bool isFlip = false)
        {
            ILRuntimeWrapper.Instance.DoCoroutine(IEShowPointer(pos, isFlip));
        }
        /// <summary>
        /// Waits 0.5s, then fades the pointer in at pos. isFlip rotates 180 degrees around X,
        /// turning the pointer upside down.
        /// </summary>
        IEnumerator IEShowPointer(Vector3 pos, bool isFlip)
        {
            yield return new WaitForSeconds(0.5f);
            DoTweenCtrl.Instance.TweenFade(pointerImg, 1, 0.2f);
            pointerTs.position = pos;
            Vector3 euler = new Vector3(isFlip ? 180 : 0, 0, 0);
            pointerTs.rotation = Quaternion.Euler(euler);
        }
        /// <summary>
        /// 设置指示器显示
        /// </summary>
        /// <param name="isFlip">是否垂直翻转</param>
        protected void ShowPointer(bool isFlip = false)
        {
            ILRuntimeWrapper.Instance.DoCoroutine(IEShowPointer(isFlip));
        }
        /// <summary>
        /// Same as the positioned overload, but leaves the pointer wherever it already is.
        /// </summary>
        IEnumerator IEShowPointer(bool isFlip)
        {
            yield return new WaitForSeconds(0.5f);
            DoTweenCtrl.Instance.TweenFade(pointerImg, 1, 0.2f);
            Vector3 euler = new Vector3(isFlip ? 180 : 0, 0, 0);
            pointerTs.rotation = Quaternion.Euler(euler);
        }
        /// <summary>
        /// 隐藏指示器图片
        /// </summary>
        protected void HidePointer()
        {
            DoTweenCtrl.Instance.TweenFade(pointerImg, 0, 0.2f);
        }
        protected void ShowMouse(Vector2 pos)
        {
            if (!mouseTs.gameObject.activeSelf)
            {
                mouseTs.gameObject.SetActive(true);
            }
            mouseTs.position = pos;
        }
        protected void HideMouse()
        {
            if (mouseTs.gameObject.activeSelf)
            {
                mouseTs.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 设置引导按钮的大小
        /// </summary>
        /// <param name="size">按钮的大小</param>
        /// <param name="listener">按钮的回调</param>
        /// <param name="target">按钮的目标位置（可以为空）</param>
        protected void GuideButton(Vector2 size, Action listener, Transform target = null)
        {
            // Presumably lets the cutout area pass raycasts through to the guide button; the
            // flag's effect lives in GuideController.
            guideController.isRaycast = true;
            guideBtn.GetComponent<RectTransform>().sizeDelta = size;
            ILRuntimeWrapper.Instance.DoCoroutine(IEGuideBtnListener(listener));
            if (target != null)
            {
                guideBtn.transform.position = target.position;
            }
            dialogBtn.gameObject.SetActive(false);
            dialogBtn.enabled = false;
        }
        /// <summary>
        /// 设置引导按钮的回调
        /// </summary>
        /// <param name="listener"> </param>
        protected void GuideBtnListener(Action listener)
        {
            guideController.isRaycast = true;
            ILRuntimeWrapper.Instance.DoCoroutine(IEGuideBtnListener(listener));
        }
        /// <summary>
        /// Replaces any earlier listener, so only the latest step's action fires. The button hides
        /// itself on click, so each arming handles one click.
        /// </summary>
        IEnumerator IEGuideBtnListener(Action listener)
        {
            yield return new WaitForSeconds(0.5f);
            guideBtn.gameObject.SetActive(true);
            if (!guideBtn.enabled)
                guideBtn.enabled = true;
            guideBtn.onClick.RemoveAllListeners();
            guideBtn.onClick.AddListener(() =>
            {
                guideBtn.gameObject.SetActive(false);
                listener?.Invoke();
            });
        }
        /// <summary>
        /// 设置引导按钮的大小
        /// </summary>
        /// <param name="size"></param>
        protected void SetGuideBtnSize(Vector2 size)
        {
            guideBtn.GetComponent<RectTransform>().sizeDelta = size;
        }
        /// <summary>
        /// 设置引导按钮的位置
        /// </summary>
        /// <param name="pos"></param>
        protected void SetGuideBtnPos(Vector2 pos)
        {
            guideBtn.transform.localPosition = pos;
        }
        /// <summary>
        /// 隐藏当前引导
        /// </summary>
        /// <param name="call"> 下一个引导回调</param>
        protected void Hide(Action call = null)
        {
            HideNPC(() =>
            {
                call?.Invoke();
            });
            HidePointer();
            HideMouse();
            SetImgFade(maskImg, 0, fadeTime);
        }
        /// <summary>
        /// 遮罩镂空
        /// </summary>
        /// <param name="rect_target">镂空大小</param>
        /// <param name="call">当点击镂空部分调用回调</param>
        /// <param name="guideType">遮罩镂空方式和点击方式 默认圆形</param>
        protected void Show(RectTransform rect_target, Action call, GuideType guideType = GuideType.CIRCLE)
        {
            SetGuideBtnPos(GetRectPos(rect_target));
            ShowPointer(guideBtn.transform.position);
            GuideButton(rect_target.sizeDelta, () =>
            {
                call?.Invoke();
            });
            Guide(canvas, guideBtn.GetComponent<RectTransform>(), guideType, 2, 0.5f, TranslateType.NONE, 1);
        }
        /// <summary>
        /// 遮罩镂空
        /// </summary>
        /// <param name="canvas">UICanvas</param>
        /// <param name="target">镂空位置 z为0 缩放为1</param>
        /// <param name="guideType">遮罩镂空方式和点击方式</param>
        /// <param name="translateType">平移类型</param>
        /// <param name="time">形状大小动画时间</param>
        public void Guide(Canvas canvas, RectTransform target, GuideType guideType = GuideType.CIRCLE, TranslateType translateType = TranslateType.NONE, float time = 1.0f)
        {
            guideController.Guide(canvas, target, guideType, translateType, time);
        }
        /// <summary>
        /// 遮罩镂空
        /// </summary>
        /// <param name="canvas">UICanvas</param>
        /// <param name="target">镂空位置 z为0 缩放为1</param>
        /// <param name="guideType">遮罩镂空方式和点击方式</param>
        /// <param name="scale">目标缩放</param>
        /// <param name="time">形状大小动画时间</param>
        /// <param name="translateType">平移类型</param>
        /// <param name="moveTime">平移时间</param>
        public void Guide(Canvas canvas, RectTransform target, GuideType guideType, float scale, float time = 0.5f, TranslateType translateType = TranslateType.NONE, float moveTime = 1.0f)
        {
            // The second time argument is what GuideController receives as its move time, so
            // moveTime itself is not forwarded.
            guideController.Guide(canvas, target, guideType, scale, time, translateType, time);
        }
        /// <summary>
        /// 恢复
        /// </summary>
        public void ResetMask()
        {
            guideController.ResetMask();
        }
        /// <summary>
        /// 获取目标在画布中的位置
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        protected Vector2 GetRectPos(RectTransform target)
        {
            Vector3[] corners = new Vector3[4];
            target.GetWorldCorners(corners);//获取组件的四个角  
            Vector2 center = Vector2.zero;
            for (int i = 0; i < corners.Length; i++)
            {
                corners[i] = WorldToScreenPoint(canvas, corners[i]);
            }
            center.x = corners[0].x + (corners[3].x - corners[0].x) / 2;
            center.y = corners[0].y + (corners[1].y - corners[0].y) / 2;
            return center;
        }

        /// <summary>
        /// Despite the name, returns a point local to the canvas rectangle, reached by going from
        /// world to screen and back into the canvas with its camera.
        /// </summary>
        public Vector2 WorldToScreenPoint(Canvas canvas, Vector3 world)
        {
            Vector2 screen = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, world);
            Vector2 local;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), screen, canvas.worldCamera, out local);
            return local;
        }
    }
}
