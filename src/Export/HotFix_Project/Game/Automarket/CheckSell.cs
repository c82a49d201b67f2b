/*
 * Shows a two-button confirm prompt for a sale and lets the player choose once. Awake binds the
 * OkButton and StopButton clicks. Either handler first strips both listeners, ticks its own
 * button's Check child, disables both buttons' ILRIPointerTigger and greys the other button. It
 * then dispatches CHECK_OK_SELL or CHECK_NO_SELL with a null payload and plays a sound.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class CheckSell : UICtrl {
        private Button okBtn;
        private Button noBtn;

        public override void Awake()
        {
            base.Awake();
            okBtn = view["OkButton"].GetComponent<Button>();
            noBtn = view["StopButton"].GetComponent<Button>();

            okBtn.onClick.AddListener(OnOk);
            noBtn.onClick.AddListener(OnNo);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            okBtn.onClick.RemoveAllListeners();
            noBtn.onClick.RemoveAllListeners();
        }

        private void OnOk()
        {
            // Listeners are removed first so the choice is final, and a second tap on either
            // button does nothing.
            RemoveEvent();
            okBtn.transform.Find("Check").gameObject.SetActive(true);
            okBtn.GetComponent<ILRIPointerTigger>().enabled = false;
            noBtn.GetComponent<ILRIPointerTigger>().enabled = false;
            // Only the button that was not chosen is greyed, so the chosen one keeps its sprite
            // next to its tick.
            noBtn.GetComponent<Image>().overrideSprite
                = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
            EventMgr.Instance.DispatchEvent("CHECK_OK_SELL", null);
            SoundMgr.Instance.PlaySound("Sounds/SellingSuccess.wav");
        }
        private void OnNo()
        {
            RemoveEvent();
            noBtn.transform.Find("Check").gameObject.SetActive(true);
            okBtn.GetComponent<ILRIPointerTigger>().enabled = false;
            noBtn.GetComponent<ILRIPointerTigger>().enabled = false;
            okBtn.GetComponent<Image>().overrideSprite
                = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
            EventMgr.Instance.DispatchEvent("CHECK_NO_SELL", null);
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
    }

}
