/*
 * Fills and shows the detail popup for one handbook entry, either a car or an achievement, chosen
 * by type and an index into the matching config list. Awake binds the texts and makes both the
 * background and the OK button close it; Close plays the click sound and shows the home screen's
 * normal UI again. Init must run after Awake because it writes into the bound fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class HandbookInfo_UICtrl : UICtrl
    {
        Text nameText;
        Image icon;
        Text descText;
        GameObject iconGo;
        Text needText;
        GameObject unlockGo;
        Text restProfitText;
        Text usedcarProfitText;

        public override void Awake()
        {
            base.Awake();
            // The background gets a Button added at runtime so that tapping outside the content
            // closes the popup.
            view["BG"].AddComponent<Button>();
            AddButtonListener("BG", Close);
            nameText = view["Content/NameText"].GetComponent<Text>();
            icon = view["Content/Icon/Image"].GetComponent<Image>();
            descText = view["Content/DescText"].GetComponent<Text>();
            needText = view["Content/Need/NeedText"].GetComponent<Text>();
            iconGo = view["Content/Need/Icon"];
            unlockGo = view["Content/UnlockImage"];
            restProfitText = view["Content/RestProfitText"].GetComponent<Text>();
            usedcarProfitText = view["Content/UsedcarProfitText"].GetComponent<Text>();
            AddButtonListener("Content/OkButton", Close);
        }

        public override void Close()
        {
            base.Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        public void Init(Handbook_UICtrl.HANDBOOK_TYPE type, int index)
        {
            if (type == Handbook_UICtrl.HANDBOOK_TYPE.CAR)
            {
                nameText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.autoGuideConfigs[index].Name);
                icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/CarIcon/{0}.png", GameDataMgr.Instance.autoGuideConfigs[index].PicName));
                descText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.autoGuideConfigs[index].Des);
                // For cars the need line shows the required popularity with its icon beside it.
                needText.text = GameUtils.NumToStr(GameDataMgr.Instance.autoGuideConfigs[index].NeedPopularity);
                iconGo.SetActive(true);
                int addProfit = GameDataMgr.Instance.autoGuideConfigs[index].AddProfit;
                // AddProfit is a whole percent: 5 gives the translated label followed by +5%. The
                // used-car bonus is the fixed +2%.
                restProfitText.text = string.Format(LanMgr.Instance.GetStr("展厅收益")+"+{0}%", addProfit);
                usedcarProfitText.text = LanMgr.Instance.GetStr("二手车收益") +"+2%";
            }
            else
            {
                nameText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.achievementConfigs[index].Name);
                descText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.achievementConfigs[index].Des);
                string id = GameDataMgr.Instance.achievementConfigs[index].id;
                // A locked achievement is drawn with a black icon and without the unlocked badge.
                if (!GameDataMgr.Instance.playerData.achievementDatas[id].isUnlock)
                {
                    icon.color = Color.black;
                    unlockGo.SetActive(false);
                }
                else
                {
                    // Fireworks and their sound play only the first time an unlocked achievement
                    // is opened; isShow is then set so later openings skip them.
                    if (!GameDataMgr.Instance.playerData.achievementDatas[id].isShow)
                    {
                        Instantiate(ResMgr.Instance.GetAssetCache<GameObject>("GUINew/UIItem/Fierworks.prefab"), transform);
                        SoundMgr.Instance.PlaySound("Sounds/Fireworks02.wav");
                        GameDataMgr.Instance.playerData.achievementDatas[id].isShow = true;
                    }
                }

                iconGo.SetActive(false);
                needText.text = LanMgr.Instance.GetStr(GameDataMgr.Instance.achievementConfigs[index].Condition);
                usedcarProfitText.gameObject.SetActive(false);
                restProfitText.gameObject.SetActive(false);
            }
            // The Need row's size depends on the new text and on whether its icon is shown, so its
            // layout is rebuilt now instead of on the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(view["Content/Need"].GetComponent<RectTransform>());
        }
    }
}
