/*
 * Renders a chat bubble that either types out a line of text or shows a car sprite, and resizes
 * itself to fit. Init(string) starts the IEShowText coroutine through the ILRuntimeWrapper
 * singleton. Each step of that coroutine appends text and calls UpdateDialogSize, which feeds
 * UpdateRect. UpdateRect sets the background height exactly but only ever grows the root
 * RectTransform, and it dispatches UPDATE_DIALOG_SCROLL each time the root grows so a scroll view
 * can follow.
 */
namespace HotFix_Project
{
	using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class Dialog : UICtrl {
        
        private RectTransform rectTs;
        private Text dialogText;
        private RectTransform dialogBG;
        private Image carIcon;

        private string contentStr;
        private float waitTime;

        public override void Awake()
        {
            base.Awake();
            rectTs = gameObject.GetComponent<RectTransform>();
            dialogText = view["Dialog_BG/Text"].GetComponent<Text>();
            dialogBG = view["Dialog_BG"].GetComponent<RectTransform>();
            Transform carIconTs = view["Dialog_BG"].transform.Find("CarIcon");
            if(carIconTs != null)
            { carIcon = carIconTs.GetComponent<Image>(); }
            // This is the delay per typed character, in seconds. Awake must run before either Init
            // so that this value and the looked-up components are set.
            waitTime = 0.01f;
        }

        public void Init(string str, Action call = null) {
            // Returns without starting the coroutine or invoking the callback when the text
            // component was not found.
            if(dialogText == null)
            { return; }
            dialogText.text = "";
            contentStr = str;
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEShowText(call));
        }

        public void Init(Sprite carSprite, Action call = null)
        {
            dialogText.gameObject.SetActive(false);
            carIcon.gameObject.SetActive(true);
            carIcon.overrideSprite = carSprite;

            if (call != null) { call(); }
            // Here the callback runs before the resize, whereas the text path runs it only after
            // the last character. 90 is padding added to the content height.
            float h = carIcon.rectTransform.rect.height + 90;
            UpdateRect(h);
        }

        IEnumerator IEShowText(Action call) {
            EventMgr.Instance.DispatchEvent("UPDATE_DIALOG_SCROLL", null);
            bool isColor = false;
            string colorStr = "";
            for(int i = 0 ; i < contentStr.Length; i ++) {

                // A color rich-text span is buffered whole. From a "<color" start up to a
                // character that ends "color>", as in "</color>", characters go into colorStr with
                // no delay and are appended in one step, so partial markup never shows. The
                // opening tag's own '>' follows the color value rather than "color", so it does
                // not end the span.
                if(i < contentStr.Length-5 && contentStr[i] == '<' && contentStr[i+1] == 'c' 
                    && contentStr[i+2] == 'o' && contentStr[i+3] == 'l' && contentStr[i+4] == 'o'
                    && contentStr[i+5] == 'r') {
                    isColor = true;
                }

                if(isColor) {
                    colorStr += contentStr[i].ToString();
                }

                if(!isColor) {
                    if(dialogText != null) {
                        dialogText.text += contentStr[i].ToString();
                    }
                    yield return new WaitForSeconds(waitTime);
                }

                if(i-5>=0 && contentStr[i-5] == 'c' && contentStr[i-4] == 'o' && contentStr[i-3] == 'l' 
                    && contentStr[i-2] == 'o' && contentStr[i-1] == 'r' && contentStr[i] == '>') {
                    isColor = false;
                    if (dialogText != null)
                    { dialogText.text += colorStr; }
                    colorStr = "";
                }

                UpdateDialogSize();
            }
            if (call != null) { call(); }
        }

        private void UpdateDialogSize()
        {
            if (dialogText == null) { return; }
            float h = dialogText.preferredHeight + 90;
            UpdateRect(h);
        }

        private void UpdateRect(float h) {
            Vector2 size = dialogBG.sizeDelta;
            if (size.y != h)
            {
                size.y = h;
                dialogBG.sizeDelta = size;
            }

            size = rectTs.sizeDelta;
            // For example, a preferred text height of 40 gives h = 130, so the background becomes
            // 130 tall and the root grows to at least 192. A later, smaller h never shrinks the
            // root.
            if (size.y < h + 62)
            {
                size.y = h + 62;
                rectTs.sizeDelta = size;
                EventMgr.Instance.DispatchEvent("UPDATE_DIALOG_SCROLL", null);
            }
        }

    }

}
