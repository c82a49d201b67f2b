using System;
using System.Collections.Generic;
using HotFix_Project;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Missions and dailies (home Left/Mission), the login reward and the offline earnings, played from saves past the start guide.
    [Collection("Game")]
    public class MissionTests : GameTest
    {
        private const string Offline = "OffLineContent/OfflineUI";
        private const string Login = "UIContent/LoginUI";
        private const string MissionUI = "UIContent/MissionUI";

        // The save of a player (PlayedSave) with 10000 money and one repair station with two services.
        private void WriteSave(PlayerData data)
        {
            PlayerPrefs.SetString("PLAYER_DATA", JsonMapper.ToJson(data));
            // Money goes in its own key, as a list of parts: 10000 is {0, 10}.
            PlayerRes res = new PlayerRes();
            res.money = GameUtils.NumToList(10000);
            PlayerPrefs.SetString("PlayerResData", JsonMapper.ToJson(res));
            WorkshopData workshop = new WorkshopData();
            workshop.unlockCarRepairIndex = 1;
            // The unlocked indexes match the two service items, 0 and 1, both at level 1.
            workshop.repairItemUnlockIndex = new List<int>() { 0, 1 };
            workshop.repairItems = new List<ServiceItemData>() { new ServiceItemData(0) { level = 1 }, new ServiceItemData(1) { level = 1 } };
            PlayerPrefs.SetString("WorkshopData", JsonMapper.ToJson(workshop));
        }

        // The app starts on the save in the folder and runs until the home screen and its start-up screens are up.
        private void StartGame()
        {
            host.Start(folder);
            Assert.True(host.RunUntilHome());
            // The two seconds let the start-up screens (offline earnings, login reward) come up
            // before a test looks for them.
            host.Wait(2f);
        }

        private static long Money()
        {
            return GameUtils.ListToNum(GameDataMgr.Instance.myMoney);
        }

        private static string Text(GameObject go, string path)
        {
            // Transform.Find gives null for a missing path, and the test then fails on the call
            // after it.
            return go.transform.Find(path).GetComponent<Text>().text;
        }

        // The list items of a scroll, in their order on the screen (the items share one name, so they are told apart by their NameText).
        private List<GameObject> Items(string content)
        {
            List<GameObject> items = new List<GameObject>();
            // Iterating a Transform gives its direct children in sibling order; inactive ones are
            // left out.
            foreach (Transform item in host.FindUI(content).transform)
            {
                if (item.gameObject.activeInHierarchy)
                {
                    items.Add(item.gameObject);
                }
            }
            return items;
        }

        private static GameObject Item(List<GameObject> items, string name)
        {
            // This returns the first item with that name, or null when no item shows it.
            return items.Find(item => Text(item, "NameText") == name);
        }

        // A tap on a list item's button, delivered as the host's click does; false when it is not on the screen.
        private static bool ClickInItem(GameObject item, string path)
        {
            // An inactive button counts as off the screen. Every IPointerClickHandler on the
            // button is given the click, each with a new event.
            GameObject go = item.transform.Find(path).gameObject;
            if (!go.activeInHierarchy)
            {
                return false;
            }
            foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
            {
                h.OnPointerClick(new PointerEventData(EventSystem.current));
            }
            return true;
        }

        [Fact]
        public void WatchingAnAdCompletesTheAdMissionWhoseRewardIsCollectedOnce()
        {
            PlayerData data = PlayedSave();
            // The save was closed three hours ago, so the offline screen comes up at the start.
            data.lastOffTime = DateTime.Now.AddHours(-3);
            WriteSave(data);
            StartGame();

            //back after three hours: the offline screen offers the earnings doubled for an ad, and the ad is watched
            Assert.True(host.Click(Offline + "/Content/AdButton"));
            Assert.True(ADManager.ReportWatchedForTest());
            host.Wait(1f);
            Assert.Null(host.FindUI(Offline));

            //mission 3: "watch 1 ad", with its reward of 300
            MissionConfig config = GameConfigDataBase.GetConfigData<MissionConfig>("3");
            // The tip image on the home mission button is up while a mission is ready to collect.
            Assert.NotNull(host.FindUI("HomeUIContent/HomeUI(Clone)/Left/Mission/TipsImage"));
            Assert.True(host.Click("HomeUIContent/HomeUI(Clone)/Left/Mission"));
            host.Wait(0.5f);
            // This button switches the screen to its mission list.
            Assert.True(host.Click(MissionUI + "/Content/MissionBtn/Button"));
            host.Wait(0.5f);
            GameObject item = Item(Items(MissionUI + "/Content/MissionScroll/Viewport/Content"), LanMgr.Instance.GetStr(config.Name));
            Assert.NotNull(item);
            Assert.Equal("1/1", Text(item, "Progress/Text"));
            Assert.Equal("x300", Text(item, "Reward/Text"));

            long money = Money();
            Assert.True(ClickInItem(item, "GetButton"));
            // GetMoeny is the mission's reward, paid straight into money.
            Assert.Equal(money + config.GetMoeny, Money());
            Assert.True(item.transform.Find("Complete").gameObject.activeSelf);
            // The count sits inside a colour tag: missions collected out of all configured ones.
            Assert.EndsWith(">1</color>/" + GameDataMgr.Instance.missionConfigs.Count, host.FindUI(MissionUI + "/Content/MissionScroll/Progress/Text").GetComponent<Text>().text);

            //a second collect gives nothing
            host.Wait(1f);
            Assert.False(ClickInItem(item, "GetButton"));
            Assert.Equal(money + config.GetMoeny, Money());
            Assert.Null(Item(Items(MissionUI + "/Content/MissionScroll/Viewport/Content"), LanMgr.Instance.GetStr(config.Name)));
        }

        [Fact]
        public void DailyListShowsEachDailyFinishedFirstPaysOnceAndStartsOverNextDay()
        {
            //today the rest area's income was collected 10 times: daily 4 is done and was moved to the top, as AddDaily does
            PlayerData data = PlayedSave();
            data.dailyData = new DailyData();
            // The dailies were updated today, so they are not started over at this start.
            data.dailyData.updateTime = DateTime.Now;
            foreach (DailyConfig daily in DailyConfig_List.dailyconfig_list)
            {
                // Every configured daily gets an entry; only daily 4 has progress, which is 10.
                data.dailyData.dailyCurrent.Add(daily.id, new MissionCurrentData() { id = daily.id, currentNum = daily.id == "4" ? 10 : 0 });
            }
            // This is the order the list shows, with the finished daily first.
            data.dailyData.currShowId = new List<string>() { "4", "1", "2", "3", "5" };
            WriteSave(data);
            StartGame();

            Assert.True(host.Click("HomeUIContent/HomeUI(Clone)/Left/Mission"));
            host.Wait(0.5f);
            List<GameObject> items = Items(MissionUI + "/Content/DailyScroll/Viewport/Content");
            Assert.Equal(5, items.Count);
            string[] order = { "4", "1", "2", "3", "5" };
            for (int i = 0; i < order.Length; i++)
            {
                DailyConfig daily = GameConfigDataBase.GetConfigData<DailyConfig>(order[i]);
                Assert.Equal(LanMgr.Instance.GetStr(daily.Name), Text(items[i], "NameText"));
                // Both sides of the progress go through NumToStr: daily 4 shows "10/" followed by
                // its target.
                Assert.Equal((order[i] == "4" ? GameUtils.NumToStr(10) : "0") + "/" + GameUtils.NumToStr(daily.Target), Text(items[i], "Progress/Text"));
                Assert.Equal(order[i] == "4", items[i].transform.Find("GetButton").gameObject.activeSelf);
            }

            //collected: 10000 money, and it counts toward daily 5 ("finish 4 dailies")
            long money = Money();
            Assert.True(ClickInItem(items[0], "GetButton"));
            Assert.Equal(money + 10000, Money());
            // items[4] is daily 5, which now has one of its four.
            Assert.Equal("1/4", Text(items[4], "Progress/Text"));
            host.Wait(1f);
            // After the collect the button is gone and money stays where it was.
            Assert.False(ClickInItem(items[0], "GetButton"));
            Assert.Equal(money + 10000, Money());
            host.Quit();

            //the next day the list starts over
            data = JsonMapper.ToObject<PlayerData>(PlayerPrefs.GetString("PLAYER_DATA", ""));
            // The saved time is moved one day back rather than set to a fixed date, so the test
            // holds on any day.
            data.dailyData.updateTime = data.dailyData.updateTime.AddDays(-1);
            PlayerPrefs.SetString("PLAYER_DATA", JsonMapper.ToJson(data));
            StartGame();
            Assert.True(host.Click("HomeUIContent/HomeUI(Clone)/Left/Mission"));
            host.Wait(0.5f);
            items = Items(MissionUI + "/Content/DailyScroll/Viewport/Content");
            Assert.Equal(5, items.Count);
            foreach (GameObject item in items)
            {
                // Every daily is back to zero, with neither its collect button nor its done mark
                // showing.
                Assert.StartsWith("0/", Text(item, "Progress/Text"));
                Assert.False(item.transform.Find("GetButton").gameObject.activeSelf);
                Assert.False(item.transform.Find("Complete").gameObject.activeSelf);
            }
        }

        [Fact]
        public void LoginRewardIsGivenOnANewDayAndNotTwiceTheSameDay()
        {
            //two days' rewards collected, the last yesterday
            PlayerData data = PlayedSave();
            data.loginData.loginDay = 2;
            // The last reward was yesterday, so today is a new login day and day 3 is offered.
            data.loginData.lastTime = DateTime.Now.AddDays(-1);
            WriteSave(data);
            StartGame();

            // Mask marks a day already collected; Current marks the day to collect.
            Assert.NotNull(host.FindUI(Login + "/Content/Days/Day2/Mask"));
            Assert.NotNull(host.FindUI(Login + "/Content/Days/Day3/Current"));
            Assert.Null(host.FindUI(Login + "/Content/Days/Day3/Mask"));

            //day 3: 10 diamonds
            long diamond = GameDataMgr.Instance.diamond;
            Assert.True(host.Click(Login + "/Content/GetButton"));
            host.Wait(1f);
            Assert.Equal(diamond + 10, GameDataMgr.Instance.diamond);
            Assert.Null(host.FindUI(Login));
            host.Quit();

            //started again the same day: no login reward
            StartGame();
            // After a same-day restart there is no login screen, no extra diamonds, and the day
            // count stays at 3.
            host.Wait(2f);
            Assert.Null(host.FindUI(Login));
            Assert.Equal(diamond + 10, GameDataMgr.Instance.diamond);
            Assert.Equal(3, GameDataMgr.Instance.playerData.loginData.loginDay);
        }

        [Fact]
        public void OfflineEarningsForASaveClosedThreeHoursAgoAreShownAndCollectedOnce()
        {
            PlayerData data = PlayedSave();
            data.lastOffTime = DateTime.Now.AddHours(-3);
            WriteSave(data);
            StartGame();

            //what the workshop earns a minute at a quarter of its rate, for the 180 minutes away
            float perMinute = GameDataMgr.Instance.Average() * 0.25f * GameDataMgr.Instance.GetMoneyByPopularty();
            Assert.True(perMinute > 0);
            string shown = host.FindUI(Offline + "/Content/Reward/Text").GetComponent<Text>().text;

            long money = Money();
            Assert.True(host.Click(Offline + "/Content/GetButton"));
            long earned = Money() - money;
            // The time away is at least 180 minutes and start-up adds seconds, so up to 181
            // minutes is allowed: at 12 a minute, 2160 to 2172.
            Assert.InRange(earned, (long)(perMinute * 180), (long)(perMinute * 181));
            // The screen showed exactly what was paid.
            Assert.Equal(GameUtils.NumToStr(earned), shown);

            host.Wait(1f);
            Assert.Null(host.FindUI(Offline));
            // The button is gone with the screen, so the earnings cannot be collected twice.
            Assert.False(host.Click(Offline + "/Content/GetButton"));
            Assert.Equal(money + earned, Money());
        }
    }
}
