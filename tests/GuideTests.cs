using System;
using System.Threading;
using HotFix_Project;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The guides (GuideMgr over GuideCtrl): a new player's start guide, and a later guide that starts when its condition is met.
    [Collection("Game")]
    public class GuideTests : GameTest
    {
        private const string Guide = "UIGuildContent/GuideCtrl(Clone)";
        private const string Home = "HomeUIContent/HomeUI(Clone)";

        /// <summary>
        /// This starts at DateTime.MinValue, so the first dialogue click is never delayed.
        /// </summary>
        private DateTime lastDialogClick;

        private void StartGame()
        {
            host.Start(folder);
            Assert.True(host.RunUntilHome());
        }

        private string DialogText()
        {
            GameObject go = host.FindUI(Guide + "/Npc_Dialoge/Dialogue_BG/Text");
            return go != null ? go.GetComponent<Text>().text : null;
        }

        // As a player does: a click where the pointer shows, or on the dialogue once its text has stood written; false when no guide is up.
        private bool ClickGuide(ref string lastText)
        {
            if (host.FindUI(Guide) == null)
            {
                return false;
            }
            // The text is compared with the one seen at the last call: the dialogue is clicked
            // only once its text has not changed between two calls.
            string text = DialogText();
            // When both are up, the pointer's button is clicked rather than the dialogue.
            if (host.FindUI(Guide + "/GuideButton") != null)
            {
                host.Click(Guide + "/GuideButton");
            }
            else if (host.FindUI(Guide + "/Dialoge_Button") != null && text == lastText)
            {
                //GuideCtrl.NextStep takes a dialogue click only a real second after the last step
                double since = (DateTime.Now - lastDialogClick).TotalSeconds;
                if (since < 1.1)
                {
                    // This sleeps in real time, because the one second is counted in real time;
                    // the extra tenth is a margin.
                    Thread.Sleep((int)((1.1 - since) * 1000));
                }
                host.Click(Guide + "/Dialoge_Button");
                lastDialogClick = DateTime.Now;
            }
            // The text is kept even when nothing was clicked, so the next call can tell whether it
            // has stood.
            lastText = text;
            return true;
        }

        private static PlayerData SavedPlayerData()
        {
            return JsonMapper.ToObject<PlayerData>(PlayerPrefs.GetString("PLAYER_DATA", ""));
        }

        [Fact]
        public void NewPlayerClicksThroughTheStartGuideToTheHomeScreen()
        {
            StartGame();
            Assert.False(GameDataMgr.Instance.playerData.guideData.isStart);
            Assert.Null(host.FindUI(Home));
            host.Wait(1f);
            Assert.Equal("1010101001", DialogText());

            string lastText = null;
            float start = Time.time;
            // The loop ends when no guide is up; each pass waits half a game second.
            while (ClickGuide(ref lastText))
            {
                // The 200 game-second bound makes a guide that never ends fail with its current
                // dialogue instead of hanging.
                Assert.True(Time.time - start < 200f, "the start guide did not end; its dialogue: " + DialogText());
                host.Wait(0.5f);
            }

            //the guide is gone, the home screen and the login reward are up, and the guide is saved as done
            Assert.NotNull(host.FindUI(Home + "/Left/Mission"));
            Assert.NotNull(host.FindUI(Home + "/Right/OperationStatus"));
            Assert.NotNull(host.FindUI("UIContent/LoginUI"));
            Assert.True(GameDataMgr.Instance.playerData.guideData.isStart);
            Assert.True(SavedPlayerData().guideData.isStart);
            // The start guide leaves the first repair station unlocked.
            Assert.Equal(1, GameDataMgr.Instance.workshopData.unlockCarRepairIndex);
        }

        [Fact]
        public void AdGuideStartsWhenPopularityReachesItsMarkAndGivesTheFirstBoost()
        {
            //a player past the other guides, who has not had the ad guide yet
            PlayerData data = PlayedSave();
            // Every other guide stays done, so only the ad guide can start.
            data.guideData.isAD = false;
            // The save is written before the start, so the game loads it.
            PlayerPrefs.SetString("PLAYER_DATA", JsonMapper.ToJson(data));
            StartGame();
            host.Wait(2f);
            Assert.Null(host.FindUI(Guide));

            //popularity 14: not yet; 15: the ad guide starts
            GameDataMgr.Instance.popularity = 14;
            host.Wait(1f);
            Assert.Null(host.FindUI(Guide));
            GameDataMgr.Instance.popularity = 15;
            host.Wait(2f);
            Assert.Equal("1010101013", DialogText());
            Assert.NotNull(host.FindUI(Guide + "/GuideButton"));

            //the pointed ad button opens the team offer, whose button the guide points at next
            Assert.True(host.Click(Guide + "/GuideButton"));
            host.Wait(2f);
            Assert.NotNull(host.FindUI("UIContent/AD_PopupUI/Content/AdButton"));
            Assert.Equal("1040401001", host.FindUI("UIContent/AD_PopupUI/Content/TitleText").GetComponent<Text>().text);
            Assert.Equal("1010101014", DialogText());
            // The boost is not given on the first pointer click, only on the second.
            Assert.False(GameMgr.Instance.isAdTeam);
            Assert.True(host.Click(Guide + "/GuideButton"));
            host.Wait(2f);

            //the first team boost is given by the guide, its timer runs on the home screen, and the guide is saved as done
            Assert.Null(host.FindUI(Guide));
            Assert.True(GameMgr.Instance.isAdTeam);
            Text timer = host.FindUI(Home + "/Top/AD_TimeContent/AD_Time01/Text").GetComponent<Text>();
            string before = timer.text;
            host.Wait(3f);
            // Three seconds apart the timer shows a different text, so it is counting.
            Assert.NotEqual(before, timer.text);
            Assert.True(GameDataMgr.Instance.playerData.guideData.isAD);
            Assert.True(SavedPlayerData().guideData.isAD);
        }
    }
}
