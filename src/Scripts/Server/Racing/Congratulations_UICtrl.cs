/*
 * Shows the awards won in a race and grants them when the player presses OK. Init fills one icon
 * and amount per award into numbered slots, picks the heading text for knockout or super city
 * races, and fades the award group in after a delay. Pressing OK plays the award animations, waits
 * briefly, closes the panel and then runs the caller's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class Congratulations_UICtrl : UICtrl
    {
        CanvasGroup awardGroup;
        Button okBtn;
        List<RacingAwardData> racingAwardDatas;
        private Action call;

        public override void Awake()
        {
            base.Awake();
            awardGroup = view["Content/Award"].GetComponent<CanvasGroup>();
            okBtn = view["Content/Award/Button"].GetComponent<Button>();
            okBtn.onClick.AddListener(GetReward);
            // The unlock sound plays as soon as the panel wakes, before Init supplies the awards.
            SoundMgr.Instance.PlaySound("Sounds/Unlock01.wav");
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            okBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Must be called after Awake, because it uses view and the award group found there. Award
        /// i goes into slot Award{i+1}, so the list must not be longer than the slots in the
        /// prefab.
        /// </summary>
        public void Init(List<RacingAwardData> racingAwardDatas, RacingType racingType, Action call)
        {
            this.racingAwardDatas = racingAwardDatas;
            this.call = call;
            for (int i = 0; i < racingAwardDatas.Count; i++)
            {
                view[string.Format("Content/Award/Award/Award{0}", (i + 1))].GetComponent<Image>().overrideSprite = Getsprite(racingAwardDatas[i].TYPE);
                view[string.Format("Content/Award/Award/Award{0}/Text", (i + 1))].GetComponent<Text>().text = GameUtils.NumToStr(racingAwardDatas[i].num);
            }

            // Other race types toggle neither heading, leaving the prefab's defaults.
            if(racingType == RacingType.KNOCKOUT)
            {
                view["Content/Award/Text/CityRacingTextText"].SetActive(false);
                view["Content/Award/Text/KnockoutRacingText"].SetActive(true);
            }
            else if(racingType == RacingType.SUPER_CITY_RACING)
            {
                view["Content/Award/Text/CityRacingTextText"].SetActive(true);
                view["Content/Award/Text/KnockoutRacingText"].SetActive(false);
                view["Content/Award/Text/CityRacingTextText/Text"].GetComponent<Text>().text = CityName();
                // The city name changes the text's width, so the heading's layout is rebuilt right
                // away.
                LayoutRebuilder.ForceRebuildLayoutImmediate(view["Content/Award/Text/CityRacingTextText"].GetComponent<RectTransform>());
            }
            // After DelayCall's delay of 1, the award group is faded toward alpha 1 with 0.2f
            // passed as the duration.
            GameUtils.DelayCall(() => { DoTweenCtrl.Instance.DoGroupFade(awardGroup, 1, 0.2f); }, 1);
            

            // City indices 0–3 map to their own language keys, and any other index uses the last
            // key.
            string CityName()
            {
                switch (GameDataMgr.Instance.superCityRacingData.cityIndex)
                {
                    case 0:
                        return LanMgr.Instance.GetStr("2010301002");
                    case 1:
                        return LanMgr.Instance.GetStr("2010301003");
                    case 2:
                        return LanMgr.Instance.GetStr("2010301004");
                    case 3:
                        return LanMgr.Instance.GetStr("2010301005");
                    default:
                        return LanMgr.Instance.GetStr("2010301006");
                }
            }
        }

        Sprite Getsprite(AWARD_TYPE type)
        {
            string str = "";
            switch (type)
            {
                case AWARD_TYPE.HONOR:
                    str = "Sprite/New/Icon/Honor.png";
                    break;
                case AWARD_TYPE.MONEY:
                    str = "Sprite/New/Icon/GoldSmall.png";
                    break;
                case AWARD_TYPE.POPULARITY:
                    str = "Sprite/New/Icon/PopularityBig.png";
                    break;
                case AWARD_TYPE.PART_1:
                    str = "Sprite/New/Part_1.png";
                    break;
                case AWARD_TYPE.PART_2:
                    str = "Sprite/New/Part_2.png";
                    break;
                case AWARD_TYPE.PART_3:
                    str = "Sprite/New/Part_3.png";
                    break;
                case AWARD_TYPE.TROPHY:
                    str = "Sprite/New/Icon/Trophy.png";
                    break;
            }
            return RacingMgr.Instance.gamePool.GetSprite(str);
        }

        private void GetReward()
        {
            // Listeners are removed first, so a second tap cannot grant the awards again.
            okBtn.onClick.RemoveAllListeners();
            for (int i = 0; i < racingAwardDatas.Count; i++)
            {
                UIMgr.Instance.AwardAnim(racingAwardDatas[i].TYPE, racingAwardDatas[i].num, this.transform.position, 8);
            }

            // The 0.8-second delay gives the award animations time to start before the panel
            // closes; the callback runs only once closing has finished, and a null callback is
            // skipped.
            GameUtils.DelayCall(()=> 
            {
                Close(()=> 
                {
                    call?.Invoke();
                });
            }, 0.8f);
        }
    }

    /// <summary>
    /// Pairs an award type with its amount, as passed to Init and granted by GetReward.
    /// </summary>
    public class RacingAwardData
    {
        public AWARD_TYPE TYPE;
        public long num;
        public RacingAwardData(AWARD_TYPE type, long num)
        {
            this.TYPE = type;
            this.num = num;
        }

    }
}
