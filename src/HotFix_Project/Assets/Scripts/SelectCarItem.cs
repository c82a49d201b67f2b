/*
 * A single entry in a car-choosing list. Init fills it from the car handbook config row at
 * carIndex: the icon sprite, and a lock shown unless the player's unlocked list holds that index.
 * Init then sets the selection. Setting IsSelect to true shows the "Select" marker and sends
 * SELECT_CAR with this item through EventMgr. A click selects the item only when it is not yet
 * selected.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class SelectCarItem : UICtrl
    {
        public int carIndex;
        private bool isSelect;

        public bool IsSelect
        {
            get { return isSelect; }
            // Setting false only hides the marker and sends nothing. Setting true sends SELECT_CAR
            // every time, even if the item was already selected, so Init(…, true) also dispatches.
            set
            {
                isSelect = value;
                view["Select"].SetActive(value);
                if (value)
                {
                    EventMgr.Instance.DispatchEvent("SELECT_CAR", this);
                }
            }
        }

        public override void Awake()
        {
            base.Awake();
            AddButtonListener("Button", OnClick);
        }

        public void Init(int carIndex, bool isSelect)
        {
            this.carIndex = carIndex;
            CarHandbookConfig config = GameDataMgr.Instance.carHandbookConfigs[carIndex];
            view["Icon"].GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/CarIcon/" + config.PicName + ".png");
            view["Lock"].SetActive(!GameDataMgr.Instance.playerData.racingCarUnlockIndex.Contains(carIndex));
            // Assigned last so that SELECT_CAR listeners already see the new carIndex on this
            // item.
            IsSelect = isSelect;
        }

        private void OnClick()
        {
            // Clicking an item that is already selected does nothing: no sound and no repeated
            // event.
            if (!isSelect)
            {
                IsSelect = true;
                SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            }
        }
    }
}
