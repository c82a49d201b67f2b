using System.Globalization;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The workshop job: from the home screen cars come on their own, park, are test-driven, serviced, and each service pays its money and popularity.
    [Collection("Game")]
    public class WorkshopTests : GameTest
    {
        private static string TopText(GameHost host, string frame)
        {
            return host.FindUI("TopContent/UITop(Clone)/Content/" + frame + "/Text").GetComponent<Text>().text;
        }

        // also on a phone whose language writes decimals with a comma, while the tables write them with a dot
        [Theory]
        [InlineData("")]
        [InlineData("de-DE")]
        public void CarsAreServedAndEachServicePaysItsMoneyAndPopularity(string culture)
        {
            // "" is the invariant culture. de-DE writes decimals with a comma.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            host.Start(folder, true);
            Assert.True(host.RunUntilHome());
            host.Wait(1);

            //past the start guide: its exit button (shown under the debug setting) ends it as a finished guide does, the repair station and its first two items unlocked
            Assert.True(host.Click("UIGuildContent/GuideCtrl(Clone)/ExitGuide_Button"));
            GameDataMgr mgr = GameDataMgr.Instance;
            Assert.Equal(GameLaunch.Instance.money, GameUtils.ListToNum(mgr.myMoney));
            Assert.Equal(GameLaunch.Instance.popularity, mgr.popularity);
            string startMoneyText = TopText(host, "TopFrame01");

            host.Wait(20);

            long moneyRise = GameUtils.ListToNum(mgr.myMoney) - GameLaunch.Instance.money;
            long popularityRise = mgr.popularity - GameLaunch.Instance.popularity;
            Assert.True(popularityRise > 0);

            //the rise is what the repair table gives for some of the unlocked items, each served once: the item's money with the worker's skill bonus, and its popularity
            float skillRatio = float.Parse(mgr.workersSkillLevelConfigs[0].MoneyPromotionRatio, CultureInfo.InvariantCulture);
            bool matched = false;
            // `served` is a bit mask over the two items: 1 is the first, 2 the second, 3 both.
            for (int served = 1; served < 4; served++)
            {
                long money = 0;
                long popularity = 0;
                for (int item = 0; item < 2; item++)
                {
                    if ((served & (1 << item)) != 0)
                    {
                        money += Mathf.CeilToInt(mgr.repairConfigs[item].GetMoeny * (1 + skillRatio));
                        popularity += mgr.repairConfigs[item].GetPopularity;
                    }
                }
                matched |= money == moneyRise && popularity == popularityRise;
            }
            Assert.True(matched, "money +" + moneyRise + ", popularity +" + popularityRise);

            //the top bar shows it
            Assert.NotEqual(startMoneyText, TopText(host, "TopFrame01"));
            Assert.Equal(GameUtils.ListToStr(mgr.myMoney), TopText(host, "TopFrame01"));
            Assert.Equal(GameUtils.NumToStr(mgr.popularity), TopText(host, "TopFrame02"));

            //what the services paid counts for the "earn N gold" missions, and what is spent (the next repair station) leaves them
            Assert.Equal(moneyRise, mgr.playerData.missionData.missionCurrent["4"].currentNum);
            host.Tap("repair_2");
            Assert.True(host.Click("UIContent/UnlockSpaceUI/Content/UnlockButton"));
            Assert.Equal(2, mgr.workshopData.unlockCarRepairIndex);
            // Money now plus what the unlock cost, minus the start money. Example: start 1000, now
            // 700, unlock 500 gives 200 earned.
            long earned = GameUtils.ListToNum(mgr.myMoney) + GameLaunch.Instance.unlockRepairNeedMoney[1] - GameLaunch.Instance.money;
            Assert.Equal(earned, mgr.playerData.missionData.missionCurrent["4"].currentNum);
            Assert.Equal(earned, mgr.playerData.missionData.missionCurrent["15"].currentNum);
        }
    }
}
