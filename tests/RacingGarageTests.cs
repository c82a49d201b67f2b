/*
 * Checks the racing garage against GameDataMgr. A save with the listed guide flags set lets the
 * game run to home. Each test then sets popularity to reach the garage, works one of its buttons,
 * and compares the data that changed with the text shown by the garage and its top bar.
 */
using HotFix_Project;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The racing job's way in: home's racing button, the garage (RacingMainUI) with a car's upgrades and repair, and the way back to the workshop.
    [Collection("Game")]
    public class RacingGarageTests : GameTest
    {
        private const string RacingButton = "HomeUIContent/HomeUI(Clone)/Left/RacingButton";
        private const string Garage = "UIContent/RacingMainUI";
        private const string CarInfo = "UIContent/RacingMainUI/Content/CarInfo/";

        public RacingGarageTests()
        {
            //a save past the start guide, as its exit button leaves it
            PlayerPrefs.SetString("PLAYER_DATA", "{\"guideData\":{\"isStart\":true,\"isUnlockPaint\":true,\"isWorker\":true,\"isAD\":true,\"isPassengerFlow\":true,"
                + "\"isRacing\":true,\"isGasStation\":true,\"isUnlockUsedCarMarket\":true,\"isFirstRacing\":true,\"isPlayRacing\":true,\"isUsedCarMarket\":true}}");
            host.Start(folder);
            Assert.True(host.RunUntilHome());
        }

        public override void Dispose()
        {
            host.Quit();
            base.Dispose();
        }

        /// <summary>
        /// The popularity the racing button needs, read from the unlock table so the tests follow
        /// the data.
        /// </summary>
        private long RacingPopularity
        {
            get { return GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.RACING]; }
        }

        private void EnterRacing()
        {
            GameDataMgr.Instance.popularity = RacingPopularity;
            Assert.True(host.Click(RacingButton));
            host.Wait(6f);
            Assert.NotNull(host.FindUI(Garage));
        }

        [Fact]
        public void RacingOpensFromItsPopularityAndClosesBackToTheWorkshop()
        {
            // One below the threshold: the button only shows a tip naming the threshold, no garage
            // opens and the game stays in its main state.
            GameDataMgr.Instance.popularity = RacingPopularity - 1;
            Assert.True(host.Click(RacingButton));
            host.Wait(2f);
            Assert.Contains("UIContent/TipsUI/Content/DescText: 赛车功能将在声望达到" + RacingPopularity + "之后开启！", host.ScreenLines());
            Assert.Null(host.FindUI(Garage));
            Assert.Equal(GameState.MAIN, GameDataMgr.Instance.gameState);

            EnterRacing();
            Assert.Equal(GameState.RACING, GameDataMgr.Instance.gameState);
            Assert.NotNull(host.FindUI("TopContent/Racing_UITop(Clone)"));
            Assert.Null(host.FindUI("HomeUIContent/HomeUI(Clone)"));
            // A new save's first car stands at power level 1 of 30.
            Assert.Equal("1/30", host.FindUI(CarInfo + "LvUp/PowerSys/Progress/Text").GetComponent<UnityEngine.UI.Text>().text);

            Assert.True(host.Click(Garage + "/Content/CloseButton"));
            host.Wait(6f);
            Assert.Equal(GameState.MAIN, GameDataMgr.Instance.gameState);
            Assert.NotNull(host.FindUI(RacingButton));
            Assert.Null(host.FindUI("TopContent/Racing_UITop(Clone)"));
            // Entering and leaving the garage leaves popularity where the test set it.
            Assert.Equal(RacingPopularity, GameDataMgr.Instance.popularity);
        }

        [Fact]
        public void UpgradeTakesItsPartsAndMoneyAndRaisesTheLevel()
        {
            GameDataMgr.Instance.myMoney = GameUtils.NumToList(10000);
            GameDataMgr.Instance.carPart1 = 10;
            EnterRacing();
            // itemLevelIndex[0] is the id of the power system's current level config; an upgrade
            // moves it to the next id, whose Level is one higher.
            int id = GameDataMgr.Instance.playerData.carLevelUpDatas[0].itemLevelIndex[0];
            CarLevelUpConfig config = GameDataMgr.Instance.carLevelUpConfigs[id];

            Assert.True(host.Click(CarInfo + "LvUp/PowerSys/LvupButton"));
            host.Wait(1f);

            Assert.Equal(id + 1, GameDataMgr.Instance.playerData.carLevelUpDatas[0].itemLevelIndex[0]);
            Assert.Equal(config.Level + 1, GameDataMgr.Instance.carLevelUpConfigs[id + 1].Level);
            // NeedParts and NeedMoney are held as strings and parsed; e.g. NeedParts 3 leaves 7 of
            // part 1, which the top bar shows too.
            Assert.Equal(10 - long.Parse(config.NeedParts), GameDataMgr.Instance.carPart1);
            Assert.Equal(10000 - long.Parse(config.NeedMoney), GameUtils.ListToNum(GameDataMgr.Instance.myMoney));
            Assert.Equal((config.Level + 1) + "/30", host.FindUI(CarInfo + "LvUp/PowerSys/Progress/Text").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Contains("TopContent/Racing_UITop(Clone)/Content/Part1/Text: " + (10 - long.Parse(config.NeedParts)), host.ScreenLines());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RepairChargesAsRacingMgrComputes(bool full)
        {
            GameDataMgr.Instance.playerData.carLevelUpDatas[0].stateValue = 40;
            EnterRacing();
            // With state at 40 the repair covers the missing 60 points at the car's handbook price
            // each.
            long need = RacingMgr.Instance.RepairMoney(0);
            long price = long.Parse(GameDataMgr.Instance.carHandbookConfigs[0].Price);
            Assert.Equal(price * 60, need);
            // Full: enough for the whole repair plus 500. Partial: a third of it, which repairs
            // floor(60 × money / need); e.g. price 100 gives need 6000 and money 2000, so 20
            // points are repaired, the state reaches 60 and no money is left.
            long money = full ? need + 500 : need / 3;
            GameDataMgr.Instance.myMoney = GameUtils.NumToList(money);

            Assert.True(host.Click(CarInfo + "Status/Button"));
            host.Wait(1f);

            int repaired = full ? 60 : Mathf.FloorToInt(60 * ((float)money / need));
            Assert.Equal(40 + repaired, GameDataMgr.Instance.playerData.carLevelUpDatas[0].stateValue);
            Assert.Equal(full ? 500 : money - price * repaired, GameUtils.ListToNum(GameDataMgr.Instance.myMoney));
            Assert.Contains(Garage + "/Content/CarInfo/Status/Progress/Text: " + (40 + repaired) + "/100", host.ScreenLines());
        }
    }
}
