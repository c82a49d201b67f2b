using System;
using HotFix_Project;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Ads and boosts from the home screen (AD_Popup_UICtrl over ADMgr and the ad stand-in), and the debug panel (InputUI_UICtrl).
    [Collection("Game")]
    public class AdTests : GameTest
    {
        private const string Home = "HomeUIContent/HomeUI(Clone)";
        private const string Popup = "UIContent/AD_PopupUI";

        // A player past the guides (the ad guide too), who closed the app just now and got today's login reward.
        private void StartGame(bool isDebug = false, PlayerData data = null)
        {
            // The save is written before host.Start because the game reads it at launch; null data
            // falls back to PlayedSave().
            PlayerPrefs.SetString("PLAYER_DATA", JsonMapper.ToJson(data ?? PlayedSave()));
            host.Start(folder, isDebug);
            Assert.True(host.RunUntilHome());
            host.Wait(2f);
        }

        private string Text(string path)
        {
            return host.FindUI(path).GetComponent<Text>().text;
        }

        private static long Mission(string id)
        {
            return GameDataMgr.Instance.playerData.missionData.missionCurrent[id].currentNum;
        }

        // The boost each timed offer grants (AD_Popup_UICtrl's index 1 the team, 2 test-drive speed, 3 double checkout), its title and its home timer.
        private static bool BoostOn(int index)
        {
            // Any index other than 1 or 2 reads the double checkout flag, index 0 included.
            return index == 1 ? GameMgr.Instance.isAdTeam : index == 2 ? GameMgr.Instance.isAdTestWork : GameMgr.Instance.isAdDoubleCheckout;
        }

        private static int BoostSeconds(int index)
        {
            GameDataMgr mgr = GameDataMgr.Instance;
            // Base seconds plus the diamond bonus, which the cast truncates: a base of 300 and a
            // bonus of 60.9 give 360.
            return index == 1 ? mgr.AdTeamTimeNum + (int)mgr.diamondADTeam : index == 2 ? mgr.AdCheckoutSpeedTimeNum + (int)mgr.diamondADTestWork : mgr.AdDoubleCheckoutTimeNum + (int)mgr.diamondDiamond;
        }

        /// <summary>
        /// Indexed by adIndex, 0 to 3: the text each popup title must show.
        /// </summary>
        private static readonly string[] Titles = { "1040501001", "1040401001", "1040101001", "1040301001" };

        [Fact]
        public void AdWithNoAdShowsTheTipAndGrantsNothingAWatchedOneGrantsItsTimedBoost()
        {
            StartGame();
            long adMission = Mission("3");
            // Before the first minute no ad button is shown.
            Assert.Null(host.FindUI(Home + "/Right/GamesAD01/GamesAD"));

            //after a minute the home screen's two ad buttons open, each with its own offer; one of them is a timed boost
            host.Wait(61f);
            // Index 0 is no offer for this test; when button 1 holds it, button 2 is used.
            HomeADButton button = UIMgr.Instance.homeUI.homeADButton1.adIndex != 0 ? UIMgr.Instance.homeUI.homeADButton1 : UIMgr.Instance.homeUI.homeADButton2;
            int index = button.adIndex;
            // For example, index 2 gives .../AD_Time02; the timer exists only while its boost
            // runs.
            string timer = Home + "/Top/AD_TimeContent/AD_Time0" + index;
            Assert.True(host.Click(Home + "/Right/" + button.name + "/GamesAD"));
            host.Wait(0.5f);
            Assert.Equal(Titles[index], Text(Popup + "/Content/TitleText"));

            //no ad to show: the code's own tip (no network here: GameLaunch.IsNetworkReachability), no boost, no mission
            Assert.True(host.Click(Popup + "/Content/AdButton"));
            // The game's own tip text, compared literally.
            Assert.Equal("请检查网络!", Text("TipsUI/Content/content_Text"));
            host.Wait(1f);
            // A failed ad leaves the flag, the timer and mission 3 as they were.
            Assert.False(BoostOn(index));
            Assert.Null(host.FindUI(timer));
            Assert.Equal(adMission, Mission("3"));
            host.Wait(2f);
            // The tip is gone within 3 seconds of showing.
            Assert.Null(host.FindUI("TipsUI"));

            //asked again and watched to the end: the boost is on for the time the code sets, its timer counts down, the ad mission advances
            Assert.True(host.Click(Popup + "/Content/AdButton"));
            Assert.True(ADManager.ReportWatchedForTest());
            host.Wait(1f);
            // The popup closes by itself after a watched ad.
            Assert.Null(host.FindUI(Popup));
            Assert.True(BoostOn(index));
            Assert.Equal(adMission + 1, Mission("3"));
            // mm:ss only, so ParseExact throws on a timer of an hour or more.
            TimeSpan left = TimeSpan.ParseExact(Text(timer + "/Text"), @"mm\:ss", null);
            int seconds = BoostSeconds(index);
            // The 5 seconds of slack cover the 1 second wait and the frames before it.
            Assert.InRange(left.TotalSeconds, seconds - 5, seconds);
            host.Wait(5f);
            TimeSpan later = TimeSpan.ParseExact(Text(timer + "/Text"), @"mm\:ss", null);
            // The timer shows whole seconds, so 5 seconds of play read as 4 to 6.
            Assert.InRange((left - later).TotalSeconds, 4, 6);

            //at the end of its time the boost is off and its timer gone
            host.Wait(seconds);
            Assert.False(BoostOn(index));
            Assert.Null(host.FindUI(timer));
        }

        [Fact]
        public void ABoostRunningAtQuitCountsDownFromItsTimeLeftOnTheNextStartAndEnds()
        {
            PlayerData data = PlayedSave();
            // The end is saved as a clock time, so 30 seconds from now means a boost with 30
            // seconds left.
            data.adTeamTime = DateTime.Now.AddSeconds(30);
            StartGame(false, data);

            // Index 1 is the team boost.
            string timer = Home + "/Top/AD_TimeContent/AD_Time01";
            Assert.True(GameMgr.Instance.isAdTeam);
            TimeSpan left = TimeSpan.ParseExact(Text(timer + "/Text"), @"mm\:ss", null);
            // Startup and the 2 second wait in StartGame take up to 6 of the 30 seconds.
            Assert.InRange(left.TotalSeconds, 24, 30);

            // Waiting the full 30 seconds goes past the end.
            host.Wait(30f);
            Assert.False(GameMgr.Instance.isAdTeam);
            Assert.Null(host.FindUI(timer));
        }

        [Fact]
        public void DebugPanelSetsMoneyAndTheLanguage()
        {
            // In debug mode the Setting button opens the debug panel.
            StartGame(true);

            Assert.True(host.Click(Home + "/Right/Setting"));
            host.Wait(0.5f);
            Assert.True(host.Type("UIContent/InputUI/moneyInputField", "123456"));
            // Option 0 is Chinese, as the asserts below show.
            Assert.True(host.Choose("UIContent/InputUI/ChooseLan/Dropdown", 0));
            Assert.True(host.Click("UIContent/InputUI/OKButton"));
            host.Wait(1f);

            Assert.Null(host.FindUI("UIContent/InputUI"));
            // Money is kept as a digit list; ListToNum reads it back as 123456.
            Assert.Equal(123456L, GameUtils.ListToNum(GameDataMgr.Instance.myMoney));
            Assert.Equal(GameUtils.NumToStr(123456), Text("TopContent/UITop(Clone)/Content/TopFrame01/Text"));
            Assert.Equal(LanType.CN, GameLaunch.Instance.lanType);
            // A lookup in the new language proves the table switched, not only the flag.
            Assert.Equal("金额不足", LanMgr.Instance.GetStr("4000000002"));
        }
    }
}
