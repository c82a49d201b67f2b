/*
 * Shows the multiple-shop panel. Awake wires the close button and attaches the MultipleItem
 * behaviour to the first entry already in the scroll content. Closing plays the button sound and
 * restores the home screen's normal UI when homeUI is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class MultipleShop_UICtrl : UICtrl
    {
        public Button closeBtn;
        Transform scrollContent;
        public override void Awake()
        {
            base.Awake();
            closeBtn = view["Content/CloseButton"].GetComponent<Button>();
            closeBtn.onClick.AddListener(Close);
            scrollContent = view["Content/MultipleShopScroll/Viewport/Content"].transform;
            Init();
        }
        public override void Close()
        {
            base.Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();
        }
        private void Init()
        {
            // The content needs at least one child already in place; with none, GetChild throws.
            scrollContent.GetChild(0).gameObject.AddComponent<MultipleItem>();
        }
    }
}
