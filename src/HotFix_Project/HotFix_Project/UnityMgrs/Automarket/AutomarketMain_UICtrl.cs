/*
 * Hub screen of the used-car market: its buttons open the buy, sell and record screens as new
 * "AutomarketUI" views with the matching controller added, and it pans the camera to the market
 * workspace on open. While it is open it collects every car id announced through "ADD_SELLED_CAR".
 * When it is closed through its close button, it hands the whole list on in one "SELLED_CARS"
 * event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace HotFix_Project
{
	public class AutomarketMain_UICtrl : UICtrl
	{
        /// <summary>
        /// Stays null until the first sold car arrives, so null and empty both mean nothing to
        /// report on close.
        /// </summary>
        private List<int> selledCars;

        public override void Awake()
        {
            base.Awake();
            AddButtonListener("Content/CloseButton", M_Close);
            AddButtonListener("Content/Scroll View/Viewport/Content/Buy", OnBuy);
            AddButtonListener("Content/Scroll View/Viewport/Content/Sell", OnSell);
            AddButtonListener("Content/Scroll View/Viewport/Content/Record", OnRecord);
            EventMgr.Instance.AddListener("ADD_SELLED_CAR", OnAddSelledCar);

            var pos = WorkSpaceMgr.Instance.GetWorkSpace("UsedCarMarket/Pos").transform.position;
            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(pos);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            EventMgr.Instance.RemoveListener("ADD_SELLED_CAR", OnAddSelledCar);
        }

        private void OnBuy()
        {
            var go = UIMgr.Instance.ShowUIViewNew("AutomarketUI");
            var automarketBuy_UICtrl = go.AddComponent<AutomarketBuy_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        private void OnSell()
        {
            var go = UIMgr.Instance.ShowUIViewNew("AutomarketUI");
            var automarketSell_UICtrl = go.AddComponent<AutomarketSell_UICtrl>();
            // Set after AddComponent, so after the sell screen's Awake has run; the sell screen
            // reads it only when a sold-car event arrives and then leaves the collecting to this
            // screen, so the ids are sent once.
            automarketSell_UICtrl.hasMainUI = true;

            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        private void OnRecord()
        {
            var go = UIMgr.Instance.ShowUIViewNew("AutomarketUI");
            var automarketRecord_UICtrl = go.AddComponent<AutomarketRecord_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        private void M_Close()
        {
            Close(() =>
            {

                // Skips the event when no car was sold while this screen was open.
                if (selledCars != null && selledCars.Count > 0)
                {
                    EventMgr.Instance.DispatchEvent("SELLED_CARS", selledCars);
                }
            });
        }

        public override void Close()
        {
            base.Close();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        private void OnAddSelledCar(string evt, object obj)
        {
            if (selledCars == null)
            {
                selledCars = new List<int>();
            }
            // The event payload must be a boxed int; any other type makes this cast throw.
            selledCars.Add((int)obj);
        }
    }
}
