using HotFix_Project;
using Xunit;

namespace Tests
{
    // The start: the host starts the game as the Unity player does (GameLaunch -> Main.Init) up to the first screen a player sees.
    [Collection("Game")]
    public class StartTests : GameTest
    {
        [Fact]
        public void NewPlayerSeesTheStartGuideAndASaveAfterItOpensOnTheHomeScreenWithItsMoney()
        {
            //a new player: the start guide's first dialogue, the home screen still hidden
            host.Start(folder, true);
            Assert.True(host.RunUntilHome());
            host.Wait(1f);
            Assert.Contains("UIGuildContent/GuideCtrl(Clone)/Npc_Dialoge/Dialogue_BG/Text: 1010101001", host.ScreenLines());
            Assert.Null(host.FindUI("HomeUIContent/HomeUI(Clone)/Left/Mission"));

            //past the guide (its exit button under the debug setting), with the money a tester sets, then closed
            Assert.True(host.Click("UIGuildContent/GuideCtrl(Clone)/ExitGuide_Button"));
            // Set after the guide has ended, so that 123456 is the value the quit has to save.
            GameDataMgr.Instance.myMoney = GameUtils.NumToList(123456);
            host.Wait(1f);
            // The next start sees only what this quit leaves saved.
            host.Quit();

            //the next start opens on the home screen with the saved money, and no guide
            host.Start(folder);
            Assert.True(host.RunUntilHome());
            host.Wait(1f);
            Assert.NotNull(host.FindUI("HomeUIContent/HomeUI(Clone)/Left/Mission"));
            Assert.Null(host.FindUI("UIGuildContent/GuideCtrl(Clone)"));
            Assert.Equal(GameUtils.NumToStr(123456), host.FindUI("TopContent/UITop(Clone)/Content/TopFrame01/Text").GetComponent<UnityEngine.UI.Text>().text);
            // The top bar text and the stored list must both come back from the save.
            Assert.Equal(GameUtils.NumToList(123456), GameDataMgr.Instance.myMoney);
        }
    }
}
