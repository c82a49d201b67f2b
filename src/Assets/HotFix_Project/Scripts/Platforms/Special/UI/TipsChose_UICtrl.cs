/*
 * A confirm dialog with OK and Cancel. Awake finds the button and text widgets under the view and
 * wires both buttons. Init then fills in the message, the optional title, the optional OK label
 * and the callback. OK closes the dialog and then runs the callback, while Cancel only closes, so
 * the callback is skipped. A click sound plays when the dialog opens and on each Close.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class TipsChose_UICtrl : UICtrl
    {
        private Button okBtn;
        private Button cancelButton;
        private Text descText;

        private System.Action call;

        private Text title;
        private Text okText;
        public override void Awake()
        {
            base.Awake();

            okBtn = view["Content/OkButton"].GetComponent<Button>();
            cancelButton = view["Content/CancelButton"].GetComponent<Button>();
            descText = view["Content/DescText"].GetComponent<Text>();
            title = view["Content/bg/Text"].GetComponent<Text>();
            okText = view["Content/OkButton/Text"].GetComponent<Text>();

            okBtn.onClick.AddListener(M_Close);
            cancelButton.onClick.AddListener(Close);

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        private void M_Close()
        {
            Close();
            call?.Invoke();
        }

        public override void Close()
        {
            base.Close();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            cancelButton.onClick.RemoveAllListeners();
            okBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Must run after Awake, because it writes to the Text fields that Awake looks up. A null
        /// or empty title or OK label keeps the text the prefab already shows.
        /// </summary>
        public void Init(string str, System.Action call = null, string titleStr = null, string okBtnStr = null)
        {
            descText.text = str;
            this.call = call;

            if (!string.IsNullOrEmpty(titleStr))
            {
                title.text = titleStr;
            }

            if (!string.IsNullOrEmpty(okBtnStr))
            {
                okText.text = okBtnStr;
            }
        }
    }
}
