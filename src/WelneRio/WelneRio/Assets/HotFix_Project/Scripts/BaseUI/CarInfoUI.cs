/*
 * Shows a detail panel for one racing car. Awake caches the name, icon, description, acceleration
 * and top-speed widgets under the view, and wires both the background and the OK button to Close.
 * Init then fills those widgets from a RacingCarData built for the given index, the handbook
 * config at that index, and localized strings, so it must run after Awake. A button sound plays
 * when the panel opens and again on Close.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace HotFix_Project
{
    public class CarInfo_UICtrl : UICtrl
    {
        Text infoNameText;
        Image infoIcon;
        Text infoDescText;
        Text infoAcceText;
        Text infoTopspeedText;
        Button infoOkBtn;
        public override void Awake()
        {
            base.Awake();

            // The background gets a Button at runtime so that a tap outside the content also
            // closes the panel.
            view["BG"].AddComponent<Button>();
            AddButtonListener("BG", Close);

            infoNameText = view["Content/NameText"].GetComponent<Text>();
            infoIcon = view["Content/Icon/Image"].GetComponent<Image>();
            infoDescText = view["Content/DescText"].GetComponent<Text>();
            infoAcceText = view["Content/AcceText"].GetComponent<Text>();
            infoTopspeedText = view["Content/TopspeedText"].GetComponent<Text>();
            infoOkBtn = view["Content/OkButton"].GetComponent<Button>();
            infoOkBtn.onClick.AddListener(Close);

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        public override void Close()
        {
            base.Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            infoOkBtn.onClick.RemoveAllListeners();
        }
        public void Init(int carIndex)
        {
            RacingCarData data = new RacingCarData(carIndex);
            infoNameText.text = data.carName;
            infoIcon.overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/CarIcon/{0}.png", data.carIconName));
            infoDescText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.carHandbookConfigs[carIndex].Dec);
            infoAcceText.text = string.Format(LanMgr.Instance.GetStr("百米") + "：{0}s", data.acceTime);
            // Placeholder {1} takes the localized label and {0} the top speed rounded up, so 187.2
            // is shown as 188km/h.
            infoTopspeedText.text = string.Format("{1}：{0}km/h", Mathf.CeilToInt(data.topSpeed), LanMgr.Instance.GetStr("2010101003"));
        }
    }
}
