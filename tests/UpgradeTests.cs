/*
 * Each test starts from a new-player game. The constructor starts the host fresh and leaves the
 * start guide by its exit button, and only then does a test set money or popularity on
 * GameDataMgr. Screens open by tapping the scene objects repair_1 and repair_2 and clicking UI
 * paths. Results are checked in three places: the live data, the JSON saved under the
 * "WorkshopData" PlayerPrefs key (read back by SavedWorkshop), and the money text in the top bar.
 * Amounts are compared in GameUtils' list form, converted with NumToList, StrToList, Sub and
 * ListToNum.
 */
using System;
using System.Collections.Generic;
using HotFix_Project;
using LitJson;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Unlocking and levelling up the workshop: the scene's lock sign (UnlockSpace_UICtrl) and the station's workshop screen (WorkShop_UICtrl, SkillItemInfo_UICtrl).
    [Collection("Game")]
    public class UpgradeTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so this start and guide exit run before each
        /// test.
        /// </summary>
        public UpgradeTests()
        {
            //a new player, past the start guide by the guide's own exit button (debug build), as a tester would
            host.Start(folder, true);
            Assert.True(host.RunUntilHome());
            host.Wait(5f);
            Assert.True(host.Click("UIGuildContent/GuideCtrl(Clone)/ExitGuide_Button"));
            host.Wait(2f);
        }

        private static WorkshopData SavedWorkshop()
        {
            // Parses what the game saved, not the in-memory data, so the tests confirm that a
            // change was persisted.
            return JsonMapper.ToObject<WorkshopData>(PlayerPrefs.GetString("WorkshopData", ""));
        }

        private string MoneyOnScreen()
        {
            return host.FindUI("TopContent/UITop(Clone)/Content/TopFrame01/Text").GetComponent<UnityEngine.UI.Text>().text;
        }

        [Fact]
        public void LockSignUnlocksTheNextRepairStationForItsPrice()
        {
            GameDataMgr data = GameDataMgr.Instance;
            // The start guide leaves only the first repair station unlocked.
            Assert.Equal(1, data.workshopData.unlockCarRepairIndex);
            data.myMoney = GameUtils.NumToList(50000);

            host.Tap("repair_2");
            // Index 1 of unlockRepairNeedMoney is the price checked for repair_2, the second
            // station.
            long price = GameLaunch.Instance.unlockRepairNeedMoney[1];
            Assert.Contains("UIContent/UnlockSpaceUI/Content/UnlockButton/NeedMoney/NeedText: " + GameUtils.NumToStr(price), host.ScreenLines());

            List<int> before = data.myMoney;
            host.Click("UIContent/UnlockSpaceUI/Content/UnlockButton");
            // The expected money is the amount before the click minus the price, subtracted in
            // list form.
            Assert.Equal(GameUtils.Sub(before, GameUtils.NumToList(price)), data.myMoney);
            Assert.Equal(2, data.workshopData.unlockCarRepairIndex);
            Assert.Equal(2, SavedWorkshop().unlockCarRepairIndex);

            host.Wait(1f);
            Assert.Null(host.FindUI("UIContent/UnlockSpaceUI"));
            Assert.Equal(GameUtils.ListToStr(data.myMoney), MoneyOnScreen());
            Assert.True(WorkSpaceMgr.Instance.repairCtrl.spaceDatas[1].isUnlock);

            //the new station now opens its workshop screen, with its own worker
            host.Tap("repair_2");
            Assert.NotNull(host.FindUI("UIContent/WorkshopUI"));
            // The worker name shown comes from the config at WorkerIndex for repair station 1, run
            // through LanMgr.
            Assert.Contains("UIContent/WorkshopUI/Content/Shop/Worker/WorkerName/SetText: " + LanMgr.Instance.GetStr(data.workerConfigs[data.WorkerIndex(SERVICE_TYPE.REPAIR, 1)].Name), host.ScreenLines());
        }

        // The repair station's item N (the Nth card of its list): its info panel, its level-up button.
        private void LevelUpRepairItem(int n)
        {
            GameDataMgr data = GameDataMgr.Instance;
            RepairConfig config = data.repairConfigs[n];
            Assert.Equal(1, data.workshopData.repairItems[n].level);
            Assert.Equal(config.GetMoeny, data.ItemGetMoney(SERVICE_TYPE.REPAIR, n));

            // n=0 uses the bare SkillItemContent(Clone) name, and n=1 appends "#1" to reach the
            // second same-named card.
            host.Click("UIContent/WorkshopUI/Content/Skill/Scroll View/Viewport/Content/SkillItemContent(Clone)" + (n > 0 ? "#" + n : "") + "/SkillItem(Clone)");
            string info = "UIContent/WorkshopUI/Content/ItemInfo/Content/";
            // At level 1 the panel shows UpNeedMoneyTwo as the price; after the level-up it shows
            // UpNeedMoneyThree.
            Assert.Contains(info + "LvUp/Need/MoneyText: " + GameUtils.StrToStr(config.UpNeedMoneyTwo), host.ScreenLines());

            List<int> before = data.myMoney;
            host.Click(info + "LvUp/Need/Button");
            Assert.Equal(GameUtils.Sub(before, GameUtils.StrToList(config.UpNeedMoneyTwo)), data.myMoney);
            Assert.Equal(2, data.workshopData.repairItems[n].level);
            Assert.Equal(2, SavedWorkshop().repairItems[n].level);
            // Once the item reaches level 2, ItemGetMoney must switch from GetMoeny to
            // GetMoenyTwo.
            Assert.Equal(config.GetMoenyTwo, data.ItemGetMoney(SERVICE_TYPE.REPAIR, n));

            host.Wait(1f);
            List<string> screen = host.ScreenLines();
            Assert.Contains(info + "Base/IconBG/LvText/Text: 2", screen);
            Assert.Contains(info + "LvUp/Need/MoneyText: " + GameUtils.StrToStr(config.UpNeedMoneyThree), screen);
            Assert.Equal(GameUtils.ListToStr(data.myMoney), MoneyOnScreen());
            host.Click(info + "Base/CloseButton");
            host.Wait(1f);
        }

        [Fact]
        public void ItemLevelUpTakesItsPriceAndTheNextServicePaysByTheNewLevel()
        {
            GameDataMgr data = GameDataMgr.Instance;
            data.myMoney = GameUtils.NumToList(50000);
            // Popularity is raised to the larger of the two level-2 requirements so that both
            // items may level up.
            data.popularity = Math.Max(data.repairConfigs[0].UpNeedPopularityTwo, data.repairConfigs[1].UpNeedPopularityTwo);

            //the start guide unlocked the repair station's first two items: both to level 2
            host.Tap("repair_1");
            host.Wait(1f);
            LevelUpRepairItem(0);
            LevelUpRepairItem(1);

            //the next repair service pays by the new level: the item's level-2 money with the worker's skill bonus, and its level-2 popularity
            float skillRatio = float.Parse(data.workersSkillLevelConfigs[data.workshopData.workerDatas[data.WorkerIndex(SERVICE_TYPE.REPAIR, 0)].skillIndex].MoneyPromotionRatio);
            long money = GameUtils.ListToNum(data.myMoney);
            long popularity = data.popularity;
            float start = Time.time;
            // Steps frames until the money changes, for at most 120 seconds of Time.time.
            while (GameUtils.ListToNum(data.myMoney) == money && Time.time - start < 120f)
            {
                EngineLoop.Step();
            }
            long paid = GameUtils.ListToNum(data.myMoney) - money;
            long gained = data.popularity - popularity;
            bool matched = false;
            for (int item = 0; item < 2; item++)
            {
                RepairConfig config = data.repairConfigs[item];
                // Either item may have been the one served, so a match on either passes. For
                // example, GetMoenyTwo 200 with a ratio of 0.5 expects 300.
                matched |= paid == Mathf.CeilToInt(config.GetMoenyTwo * (1 + skillRatio)) && gained == config.GetPopularityTwo;
            }
            Assert.True(matched, "paid " + paid + ", popularity +" + gained);
        }

        [Fact]
        public void UnlockWithTooLittleMoneyShowsTheTipAndChangesNothing()
        {
            GameDataMgr data = GameDataMgr.Instance;
            // One below the unlock price, the smallest shortfall.
            data.myMoney = GameUtils.NumToList(GameLaunch.Instance.unlockRepairNeedMoney[1] - 1);

            host.Tap("repair_2");
            List<int> before = data.myMoney;
            // The saved JSON is captured so the test can show that the refused unlock does not
            // rewrite it.
            string saved = PlayerPrefs.GetString("WorkshopData", "");
            host.Click("UIContent/UnlockSpaceUI/Content/UnlockButton");

            Assert.Contains("TipsUI/Content/content_Text: " + LanMgr.Instance.GetStr("4000000002"), host.ScreenLines());
            Assert.Equal(before, data.myMoney);
            Assert.Equal(1, data.workshopData.unlockCarRepairIndex);
            Assert.Equal(saved, PlayerPrefs.GetString("WorkshopData", ""));
            Assert.NotNull(host.FindUI("UIContent/UnlockSpaceUI"));

            host.Wait(1f);
            // Still locked one second later, not just at the moment of the click.
            Assert.False(WorkSpaceMgr.Instance.repairCtrl.spaceDatas[1].isUnlock);
        }
    }
}
