/*
 * Plays the game through GameHost to check the passenger-flow level-up, the gas station's unlock,
 * level-up and earnings, a tap on a locked building, and the rest area's pay per parked car. Each
 * test starts with StartGame, which writes a save into PlayerPrefs before the host starts in the
 * test's folder, runs to the home screen and then sets money and popularity on
 * GameDataMgr.Instance. Expected prices and earnings are computed from the same config rows and
 * diamond fields the game reads, using GameUtils' arithmetic on three-digit parts. Each expected
 * value is checked against UI text found by path and against the player data.
 */
using System.Collections.Generic;
using HotFix_Project;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Passenger flow and the special buildings (rest area, gas station; the auto-parts market follows the gas station's rules).
    [Collection("Game")]
    public class BuildingTests : GameTest
    {
        /// <summary>
        /// Path prefix of the ProfitUI panel that both the passenger-flow and gas-station level-ups
        /// open; the tests append child paths to it.
        /// </summary>
        private const string Profit = "UIContent/ProfitUI/Content/";

        // A player past the start guide and the buildings' guides, with the money and popularity a tester sets in the debug panel.
        private GameDataMgr StartGame(long money, long popularity)
        {
            // The save holds only guideData and must be in PlayerPrefs before host.Start, or the
            // game would begin as a new player.
            PlayerPrefs.SetString("PLAYER_DATA", "{" + PastGuides + "}");
            host.Start(folder);
            Assert.True(host.RunUntilHome());
            host.Wait(1f);
            GameDataMgr mgr = GameDataMgr.Instance;
            // Money is kept as three-digit parts, lowest first, so 100000 becomes {0, 100}.
            mgr.myMoney = GameUtils.NumToList(money);
            mgr.popularity = popularity;
            return mgr;
        }

        /// <summary>
        /// Fails the test when the path finds no object; otherwise returns the text of its UI Text.
        /// </summary>
        private string TextOf(string path)
        {
            GameObject go = host.FindUI(path);
            Assert.NotNull(go);
            return go.GetComponent<UnityEngine.UI.Text>().text;
        }

        [Fact]
        public void PassengerFlowLevelUpTakesItsPriceAndCarsComeMoreOften()
        {
            GameDataMgr mgr = StartGame(100000, 30);
            List<PassengerFlowLevelUpConfig> configs = mgr.passengerLevelUpConfigs;

            host.Tap("Passenger");
            Assert.NotNull(host.FindUI("UIContent/ProfitUI"));
            Assert.Contains(configs[0].WaitTime, TextOf(Profit + "Icon/CurrentProfit/Text"));
            // The shown price is the NeedMoney digit string scaled by one minus the diamond
            // discount and rounded down by Mult; for example, "520" with a discount of 0.1 gives
            // {468}.
            List<int> price = GameUtils.Mult(GameUtils.StrToList(configs[0].NeedMoney), 1 - mgr.diamondPassengerLevelup);
            Assert.Equal(GameUtils.ListToStr(price), TextOf(Profit + "Lvup/Item/LvButton/NeedText"));

            List<int> before = mgr.myMoney;
            host.Click(Profit + "Lvup/Item/LvButton");

            Assert.Equal(GameUtils.Sub(before, price), mgr.myMoney);
            // One paid level-up moves the index from 0 to 1, so config row 1 becomes the current
            // level.
            Assert.Equal(1, mgr.playerData.passengerFlowIndex);
            //the next car waits the new level's time
            Assert.True(float.Parse(configs[1].WaitTime) < float.Parse(configs[0].WaitTime));
            // After the level-up the panel shows row 1's wait time and the price of the next
            // level, again after the discount.
            Assert.Contains(configs[1].WaitTime, TextOf(Profit + "Icon/CurrentProfit/Text"));
            Assert.Equal(GameUtils.ListToStr(GameUtils.Mult(GameUtils.StrToList(configs[1].NeedMoney), 1 - mgr.diamondPassengerLevelup)),
                TextOf(Profit + "Lvup/Item/LvButton/NeedText"));
        }

        [Fact]
        public void GasStationUnlocksAtItsPopularityLevelsUpAndPaysItsProfit()
        {
            GameDataMgr mgr = StartGame(1000000, 0);
            long needPopularity = GameLaunch.Instance.unlockGasStationNeedPopularty;
            long unlockPrice = GameLaunch.Instance.unlockGasStationNeedMoney;

            //too little popularity: the tip, no unlock screen
            mgr.popularity = needPopularity - 1;
            // At one popularity short of the mark, the tap opens only TipsUI and not the unlock
            // screen.
            host.Tap("Gas_Add_Build");
            Assert.Null(host.FindUI("UIContent/UnlockSpaceUI"));
            Assert.NotNull(host.FindUI("TipsUI"));

            mgr.popularity = needPopularity;
            host.Tap("Gas_Add_Build");
            Assert.Equal(GameUtils.NumToStr(unlockPrice), TextOf("UIContent/UnlockSpaceUI/Content/UnlockButton/NeedMoney/NeedText"));
            List<int> before = mgr.myMoney;
            host.Click("UIContent/UnlockSpaceUI/Content/UnlockButton");
            Assert.Equal(GameUtils.Sub(before, GameUtils.NumToList(unlockPrice)), mgr.myMoney);
            Assert.True(mgr.playerData.gasStationData.isUnlock);
            host.Wait(1f);

            //the level-up takes the price of the next level
            host.Tap("GasStation");
            Assert.NotNull(host.FindUI("UIContent/ProfitUI"));
            // While levelIndex is 0, row 0's NeedMoney is the price of reaching level 1.
            List<int> price = GameUtils.Mult(GameUtils.StrToList(mgr.gasStationConfigs[0].NeedMoney), 1 - mgr.diamondGasLevelup);
            before = mgr.myMoney;
            host.Click(Profit + "Lvup/Item/LvButton");
            Assert.Equal(GameUtils.Sub(before, price), mgr.myMoney);
            Assert.Equal(1, mgr.playerData.gasStationData.levelIndex);
            host.Click(Profit + "CloseButton");

            //every 10 seconds it earns the level's GetMoney; a tap on the coin collects it
            host.Wait(25f);
            // With one payout every 10 seconds, 25 seconds give payouts at 10 and 20. That is two
            // payouts of row 1's GetMoney, because the station is at level 1 by then.
            List<int> earned = GameUtils.Mult(GameUtils.StrToList(mgr.gasStationConfigs[1].GetMoney), 2);
            Assert.Equal(earned, mgr.playerData.gasStationData.money);
            before = mgr.myMoney;
            host.Tap("Gas_Gold_3D");
            // Collecting pays the stored amount times one plus diamondGasRevenue, and the stored
            // amount goes back to {0}.
            Assert.Equal(GameUtils.Add(before, GameUtils.Mult(earned, 1 + mgr.diamondGasRevenue)), mgr.myMoney);
            Assert.Equal(new List<int>() { 0 }, mgr.playerData.gasStationData.money);
        }

        // A locked building's collider is off: a finger on it opens nothing (the gas station's name also stands in the scene without a collider).
        [Fact]
        public void ALockedBuildingDoesNotOpenOnATap()
        {
            // Popularity 0 keeps the gas station locked, whatever the money.
            StartGame(1000000, 0);
            host.Tap("GasStation");
            Assert.Null(host.FindUI("UIContent/ProfitUI"));
        }

        [Fact]
        public void RestAreaEarnsFromParkedCarsAndPaysIt()
        {
            GameDataMgr mgr = StartGame(10000, 0);
            // Starts at -1, so it ends as the count of shown guide entries minus one and serves as
            // the rest config row; for example, two shown entries give row 1.
            int shown = -1;
            float bonus = 1f;
            for (int i = 0; i < mgr.playerData.autoguideDatas.Count; i++)
            {
                if (mgr.playerData.autoguideDatas[i].isShow)
                {
                    shown++;
                    // AddProfit is a percent added to a base of 1; entries of 10 and 20 give a
                    // bonus of 1.3.
                    bonus += mgr.autoGuideConfigs[i].AddProfit / 100f;
                }
            }
            List<int> perCar = GameUtils.Mult(GameUtils.StrToList(mgr.restConfigs[shown].GetMoney), bonus);

            //the first car that parks
            float start = Time.time;
            // Steps frame by frame until the first parked car pays, or until 120 game seconds
            // pass. The next assertion then requires exactly one car's pay.
            while (GameUtils.ListToNum(mgr.playerData.restData.money) == 0 && Time.time - start < 120f)
            {
                EngineLoop.Step();
            }
            Assert.Equal(perCar, mgr.playerData.restData.money);

            List<int> before = mgr.myMoney;
            host.Tap("Rest_Gold_3D");
            // As at the gas station, collecting multiplies by one plus the diamond revenue and
            // then empties the stored money.
            Assert.Equal(GameUtils.Add(before, GameUtils.Mult(perCar, 1 + mgr.diamondRestRevenue)), mgr.myMoney);
            Assert.Equal(new List<int>() { 0 }, mgr.playerData.restData.money);
        }
    }
}
