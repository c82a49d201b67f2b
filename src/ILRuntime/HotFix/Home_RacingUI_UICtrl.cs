/*
 * Resource bar of the racing home screen. Awake binds seven texts from the view by path,
 * subscribes to UPDATE_CAR_PARTS and fills the texts. Honor, trophy and the three part counts are
 * written here, while the money and diamond texts are only bound in this class.
 */
using UnityEngine.UI;

namespace HotFix_Project
{
    public class Home_RacingUI_UICtrl : HomeUIBase
    {
        public override void Awake()
        {
            base.Awake();
            // Each path must exist in the view, and the texts are bound before Init writes to
            // them.
            moneyText = view["Content/Money/Text"].GetComponent<Text>();
            diamondText = view["Content/Diamond/Text"].GetComponent<Text>();
            honorText = view["Content/Honor/Text"].GetComponent<Text>();
            trophyText = view["Content/Trophy/Text"].GetComponent<Text>();
            part1Text = view["Content/Part1/Text"].GetComponent<Text>();
            part2Text = view["Content/Part2/Text"].GetComponent<Text>();
            part3Text = view["Content/Part3/Text"].GetComponent<Text>();
            // The listener added here is removed in OnDestroy.
            AddEvent();
            Init();
        }

        protected override void Init()
        {
            base.Init();
            honorText.text = GameUtils.NumToStr(GameDataMgr.Instance.honor);
            trophyText.text = GameUtils.NumToStr(GameDataMgr.Instance.trophy);
            part1Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart1);
            part2Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart2);
            part3Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart3);
        }

        protected override void AddEvent()
        {
            base.AddEvent();
            EventMgr.Instance.AddListener("UPDATE_CAR_PARTS", OnUpdateCarParts);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            EventMgr.Instance.RemoveListener("UPDATE_CAR_PARTS", OnUpdateCarParts);
        }

        private void OnUpdateCarParts(string evt, object obj)
        {
            // Only the part counts refresh on this event; honor and trophy refresh on ShowUI.
            part1Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart1);
            part2Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart2);
            part3Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart3);
        }

        public override void ShowUI()
        {
            base.ShowUI();
            gameObject.SetActive(true);
            // Re-reads every count each time the screen shows, picking up changes made while it
            // was hidden.
            Init();
        }

        public override void HideUI()
        {
            base.HideUI();
            // Hiding keeps the listener, so the part texts go on updating while inactive.
            gameObject.SetActive(false);
        }
    }
}
