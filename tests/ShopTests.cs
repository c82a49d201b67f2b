/*
 * Drives the game through the host to open four home-screen features, then checks both the live
 * GameDataMgr values and the texts the UI shows. Each test first calls StartGame, which writes a
 * player save into PlayerPrefs before the game starts, waits for the home screen, and then
 * overwrites diamonds and popularity on the running manager. Resources takes a snapshot of five
 * values in a fixed order. AssertPaidOnly compares two snapshots. The hunt and wheel tests keep
 * their title and icon lists in that same order, so an index found in a list is also a snapshot
 * position.
 */
using System;
using System.Collections.Generic;
using HotFix_Project;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The car handbook, the diamond shop, the treasure hunt and the lucky wheel, opened from their home buttons.
    [Collection("Game")]
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Path prefixes for host.FindUI and host.Click; each ends in a slash so a child name can
        /// be appended directly.
        /// </summary>
        private const string Home = "HomeUIContent/HomeUI(Clone)/";
        private const string Hunt = "UIContent/TreasureHuntUI/Content/";
        private const string Wheel = "UIContent/LuckyTurntableUI/Content/";

        // A player past the start guide (where the first three cars of the handbook were seen) and the other guides,
        // with the diamonds and popularity a tester sets in the debug panel.
        private GameDataMgr StartGame(long diamond, long popularity)
        {
            // The save is written before host.Start so the game loads it. PastGuides is spliced in
            // as raw JSON members, and the three autoguideDatas entries mark cars 0 to 2 as seen.
            // This is why the handbook mission counts 4 once the fourth car is seen.
            PlayerPrefs.SetString("PLAYER_DATA", "{" + PastGuides + ",\"autoguideDatas\":[{\"index\":0,\"isShow\":true},{\"index\":1,\"isShow\":true},{\"index\":2,\"isShow\":true}]}");
            host.Start(folder);
            Assert.True(host.RunUntilHome());
            host.Wait(1f);
            GameDataMgr mgr = GameDataMgr.Instance;
            // Set on the live manager after loading, so whatever the save holds for these values
            // does not apply.
            mgr.diamond = diamond;
            mgr.popularity = popularity;
            return mgr;
        }

        /// <summary>
        /// Asserting non-null first makes a wrong path fail as an assertion rather than as a
        /// NullReferenceException from GetComponent.
        /// </summary>
        private string TextOf(string path)
        {
            GameObject go = host.FindUI(path);
            Assert.NotNull(go);
            return go.GetComponent<Text>().text;
        }

        // A click on one of several UI objects of the same name, delivered as the host delivers it.
        private static void ClickObject(GameObject go)
        {
            // Calls OnPointerClick on every IPointerClickHandler component of the object. The
            // handbook test takes items by content.GetChild, because a path string cannot tell
            // same-named siblings apart there.
            foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
            {
                h.OnPointerClick(new PointerEventData(EventSystem.current));
            }
        }

        // Diamonds, money and the three car parts, as the top bar and the garage hold them.
        private static long[] Resources(GameDataMgr mgr)
        {
            // Index 0 is diamonds, 1 is money (converted from its list form by ListToNum), and 2
            // to 4 are the three parts.
            return new long[] { mgr.diamond, GameUtils.ListToNum(mgr.myMoney), mgr.carPart1, mgr.carPart2, mgr.carPart3 };
        }

        /// <summary>
        /// Every entry must be unchanged except the one at resource, which must have grown by
        /// exactly paid. For example, before {5,100,0,0,0}, resource 1 and paid 20 require after
        /// {5,120,0,0,0}.
        /// </summary>
        private static void AssertPaidOnly(long[] before, long[] after, int resource, long paid)
        {
            for (int i = 0; i < before.Length; i++)
            {
                Assert.Equal(before[i] + (i == resource ? paid : 0), after[i]);
            }
        }

        [Fact]
        public void DiamondShopLevelUpTakesItsPriceAppliesTheBonusAndIsRefusedWithoutDiamonds()
        {
            GameDataMgr mgr = StartGame(40, 30);
            // The current level's config sits at diamondLevelIndex[0] in diamondConfigs, and the
            // next level's config sits one index further on.
            int levelIndex = mgr.playerData.diamondLevelIndex[0];
            DiamondConfig level0 = mgr.diamondConfigs[levelIndex];
            DiamondConfig level1 = mgr.diamondConfigs[levelIndex + 1];

            host.Click(Home + "Right/Store");
            host.Wait(1f);
            string item = "UIContent/DiamondShopUI/Content/Scroll View/Viewport/Content/DiamondShopItem(Clone)/";
            // The button shows the price of leaving the current level, which is level0's
            // NeedDiamond, not level1's.
            Assert.Equal(GameUtils.NumToStr(level0.NeedDiamond), TextOf(item + "LvUpButton/NeedText"));

            host.Click(item + "LvUpButton");
            Assert.Equal(40 - level0.NeedDiamond, mgr.diamond);
            Assert.Equal(levelIndex + 1, mgr.playerData.diamondLevelIndex[0]);
            // UpValue is a string divided by 100; an UpValue of "20" would be expected as 0.2.
            Assert.Equal(float.Parse(level1.UpValue) / 100f, mgr.diamondMoveSpeed);
            Assert.Equal(level1.Level.ToString(), TextOf(item + "IconBG/Lv/LvText"));
            Assert.Equal(GameUtils.NumToStr(level1.NeedDiamond), TextOf(item + "LvUpButton/NeedText"));

            //the next level costs more than what is left: refused
            Assert.True(mgr.diamond < level1.NeedDiamond);
            // The refused click must leave the diamonds, the level index and the speed exactly as
            // they were after the first purchase.
            host.Click(item + "LvUpButton");
            host.Wait(1f);
            Assert.Equal(40 - level0.NeedDiamond, mgr.diamond);
            Assert.Equal(levelIndex + 1, mgr.playerData.diamondLevelIndex[0]);
            Assert.Equal(float.Parse(level1.UpValue) / 100f, mgr.diamondMoveSpeed);
        }

        [Fact]
        public void TreasureHuntPaysTheCardTurnedAndStartsItsCooldown()
        {
            GameDataMgr mgr = StartGame(0, 30);
            //what each card's title names: diamonds, money, engine parts, body parts, control parts
            List<string> titles = new List<string>() { "1060101005", "1060101010", "1060101006", "2010101006", "操控系统" };

            host.Click(Home + "Left/Store_Flop");
            Assert.NotNull(host.FindUI("UIContent/TreasureHuntUI"));
            // Turns the second card by clicking its back, then waits 6 seconds of game time before
            // reading the front.
            host.Click(Hunt + "Cards/Card02/Card/Card_Back");
            host.Wait(6f);

            string card = Hunt + "Cards/Card02/Card/Card_Front/";
            // The title text is looked up in titles, so its position picks the resource that the
            // card pays.
            int resource = titles.IndexOf(TextOf(card + "TitleText"));
            Assert.True(resource >= 0, "the first card turned is never the trap");
            long landed = long.Parse(TextOf(card + "Text"));
            // Reward slots are numbered from 01, so resource 2 reads Reward03.
            Assert.Equal(landed.ToString(), TextOf(Hunt + "Bottom/Rewards/Reward0" + (resource + 1) + "/Text"));

            host.Click(Hunt + "Bottom/GetRewardButton");
            Assert.Equal(landed.ToString(), TextOf(Hunt + "Tips_Success/Content/Rewards/Reward0" + (resource + 1) + "/Text"));
            // The snapshot is taken after GetRewardButton and before GetButton, so only the
            // GetButton click may pay.
            long[] before = Resources(mgr);
            host.Click(Hunt + "Tips_Success/Content/GetButton");
            AssertPaidOnly(before, Resources(mgr), resource, landed);
            host.Wait(2f);
            Assert.Null(host.FindUI("UIContent/TreasureHuntUI"));

            //the next hunt waits for its cooldown
            Assert.True((mgr.playerData.huntTime - DateTime.Now).TotalMinutes > 4);
            // The home button's countdown text must start with "04:", in line with more than four
            // minutes left on huntTime.
            Assert.StartsWith("04:", TextOf(Home + "Left/Store_Flop/Text"));
            // During the cooldown the button opens TipsUI instead of the hunt screen.
            host.Click(Home + "Left/Store_Flop");
            host.Wait(1f);
            Assert.Null(host.FindUI("UIContent/TreasureHuntUI"));
            Assert.NotNull(host.FindUI("UIContent/TipsUI"));
        }

        [Fact]
        public void LuckyWheelSpinPaysTheSlotItStopsOnAndUsesAChance()
        {
            GameDataMgr mgr = StartGame(0, 30);
            //what each slot's icon names
            List<string> icons = new List<string>() { "Sprite/New/Icon/Diamond.png", "Sprite/New/Icon/GoldSmall.png", "Sprite/Part1.png", "Sprite/Part2.png", "Sprite/Part3.png" };

            host.Click(Home + "Left/RainbowVeiw");
            // The chance count is read after the wheel screen opens and must match its Times text.
            int chances = mgr.playerData.luckyData.chanceNum;
            Assert.Equal(chances.ToString(), TextOf(Wheel + "Times/Text"));

            host.Click(Wheel + "AD_Button");
            // After the ad button, ADManager.ReportWatchedForTest must return true before the
            // wheel is followed.
            Assert.True(ADManager.ReportWatchedForTest());

            //frame by frame until the wheel stops on a slot (the workshop earns on meanwhile)
            Transform turntable = host.FindUI(Wheel + "Turntable").transform;
            long[] before = null;
            int slot = -1;
            // Stops once a slot is lit or after 20 seconds of Time.time. The snapshot is retaken
            // just before each EngineLoop.Step, so earlier workshop earnings stay out of the
            // comparison.
            for (float time = Time.time; slot < 0 && Time.time - time < 20f; )
            {
                before = Resources(mgr);
                EngineLoop.Step();
                for (int i = 0; i < turntable.childCount; i++)
                {
                    if (turntable.GetChild(i).Find("Select").gameObject.activeSelf)
                    {
                        // Asserting that slot is still -1 makes two lit Select markers in one pass
                        // fail.
                        Assert.Equal(-1, slot);
                        slot = i;
                    }
                }
            }
            Assert.True(slot >= 0, "the wheel stopped on a slot");
            //the wheel stands within that slot's sixth of the turn
            float angle = turntable.localEulerAngles.z;
            // Slot i spans i*60 to i*60+60 degrees with 2.5 degrees of margin on each side; slot 2
            // allows 117.5 to 182.5.
            Assert.InRange(angle, slot * 60f - 2.5f, slot * 60f + 62.5f);

            Transform reward = turntable.GetChild(slot).Find("Reward");
            // The reward icon's sprite name is mapped through icons to a snapshot position.
            int resource = icons.IndexOf(reward.GetComponent<Image>().overrideSprite.name);
            Assert.True(resource >= 0);
            long[] after = Resources(mgr);
            // The amount paid is the growth at that position, and it must match the slot's text as
            // formatted by NumToStr.
            long paid = after[resource] - before[resource];
            Assert.Equal(reward.Find("Text").GetComponent<Text>().text, GameUtils.NumToStr(paid));
            AssertPaidOnly(before, after, resource, paid);

            // One spin costs exactly one chance, both in the data and in the Times text.
            Assert.Equal(chances - 1, mgr.playerData.luckyData.chanceNum);
            Assert.Equal((chances - 1).ToString(), TextOf(Wheel + "Times/Text"));
        }

        [Fact]
        public void HandbookCarUnlocksAtItsPopularity()
        {
            GameDataMgr mgr = StartGame(0, 100);
            AutoGuideConfig car = mgr.autoGuideConfigs[3];
            // With popularity 100, the fourth car must still be locked for the unlock step to mean
            // anything.
            Assert.True(car.NeedPopularity > 100);
            Assert.Null(host.FindUI(Home + "Right/BooksList/TipsImage"));

            //switched to the achievements and back before the cars are made, they are made once
            host.Click(Home + "Right/BooksList");
            host.Click("UIContent/HandbookUI/Content/AchieveBtn/Button");
            host.Click("UIContent/HandbookUI/Content/CarBtn/Button");
            host.Wait(2f);
            Transform content = host.FindUI("UIContent/HandbookUI/Content/CarScroll/Viewport/Content").transform;
            // One item per car config after the back-and-forth switch, so the cars were not built
            // twice.
            Assert.Equal(mgr.autoGuideConfigs.Count, content.childCount);
            host.Click("UIContent/HandbookUI/Content/AchieveBtn/Button");
            host.Wait(2f);
            Assert.Equal(mgr.achievementConfigs.Count, host.FindUI("UIContent/HandbookUI/Content/AchieveScroll/Viewport/Content").transform.childCount);
            host.Click("UIContent/HandbookUI/Content/CarBtn/Button");
            // Child 3 is the fourth car, matching autoGuideConfigs[3].
            Transform item = content.GetChild(3);
            Assert.True(item.Find("Locked").gameObject.activeSelf);
            Assert.Equal(GameUtils.NumToStr(car.NeedPopularity), item.Find("Locked/NeedText").GetComponent<Text>().text);
            Assert.Equal("???", item.Find("NameText").GetComponent<Text>().text);

            //popularity reaches the car's: it unlocks, waiting to be seen
            mgr.popularity = car.NeedPopularity;
            Assert.False(item.Find("Locked").gameObject.activeSelf);
            Assert.True(item.Find("Tips").gameObject.activeSelf);
            Assert.Equal(car.Name, item.Find("NameText").GetComponent<Text>().text);
            Assert.True(content.GetChild(4).Find("Locked").gameObject.activeSelf);
            Assert.NotNull(host.FindUI(Home + "Right/BooksList/TipsImage"));
            Assert.False(mgr.playerData.autoguideDatas[3].isShow);

            // Seeing the car sets isShow and clears both the item's Tips and the home button's
            // TipsImage.
            ClickObject(item.gameObject);
            Assert.Equal(car.Name, TextOf("UIContent/AutoGuideUnlockUI/Content/Title/Name"));
            Assert.True(mgr.playerData.autoguideDatas[3].isShow);
            Assert.False(item.Find("Tips").gameObject.activeSelf);
            Assert.Null(host.FindUI(Home + "Right/BooksList/TipsImage"));
            host.Click("UIContent/AutoGuideUnlockUI/Content/Info/Button");
            host.Wait(1f);

            //the handbook missions stand at the number of cars shown, one more with the next car seen
            Assert.Equal(4, mgr.playerData.missionData.missionCurrent["67"].currentNum);
            // Raising popularity to the fifth car's need and then seeing it moves missions "67"
            // and "68" to 5.
            mgr.popularity = mgr.autoGuideConfigs[4].NeedPopularity;
            ClickObject(content.GetChild(4).gameObject);
            Assert.Equal(5, mgr.playerData.missionData.missionCurrent["67"].currentNum);
            Assert.Equal(5, mgr.playerData.missionData.missionCurrent["68"].currentNum);

            //closed, the handbook puts the new car on show in the rest area's showroom
            host.Click("UIContent/AutoGuideUnlockUI/Content/Info/Button");
            host.Wait(1f);
            host.Click("UIContent/HandbookUI/Content/CloseButton");
            host.Wait(3f);
            // The showroom slot is found by the car's id under the rest area's bookParent and must
            // hold a single clone of its model.
            Transform place = WorkSpaceMgr.Instance.restCtrl.transform.Find("bookParent/bookCar_" + car.id);
            Assert.Equal(1, place.childCount);
            Assert.Equal(car.ModelName + "(Clone)", place.GetChild(0).name);
        }
    }
}
