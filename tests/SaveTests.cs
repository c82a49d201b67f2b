/*
 * Tests saving and loading by restarting GameDataMgr in place. The private static _Instance is
 * cleared by reflection so the next Instance is a new manager, and its private IE_LoadConfigs
 * coroutine is driven to its end with MoveNext, with no frames run, so configs and the PlayerPrefs
 * save load at once. One test compares the JSON of the player, resource and workshop data before
 * and after a restart. A full host run checks that the racing data survive quitting from the
 * challenge screen, and a hand-written partial save checks the defaults for what it lacks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The save job: GameDataMgr keeps the game in PlayerPrefs (PLAYER_DATA, PlayerResData, WorkshopData ...) and reads it back at the next start.
    [Collection("Game")]
    public class SaveTests : GameTest
    {
        public SaveTests()
        {
            EngineLoop.Reset();
            //the launch scene's GameLaunch with its settings (new player's money ...); no frame is run, so the game itself does not start
            new GameObject("GameLaunch").AddComponent<GameLaunch>();
        }

        public override void Dispose()
        {
            // The manager this test made is dropped, so a later test's first Instance builds its
            // own.
            SetGameDataMgr(null);
            base.Dispose();
        }

        private static void SetGameDataMgr(GameDataMgr mgr)
        {
            // Setting null makes the next GameDataMgr.Instance create a new manager, which the
            // NotSame checks confirm.
            typeof(GameDataMgr).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, mgr);
        }

        // A start of the app: a fresh GameDataMgr loads the configs, then the save from PlayerPrefs (GetPlayerData), as LoadConfigs does.
        private GameDataMgr StartGame()
        {
            SetGameDataMgr(null);
            GameDataMgr mgr = GameDataMgr.Instance;
            // The empty loop body only advances the coroutine: each MoveNext runs it to its next
            // yield, and the loop ends when it finishes; carNames being set shows the configs were
            // loaded.
            IEnumerator loading = (IEnumerator)typeof(GameDataMgr).GetMethod("IE_LoadConfigs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mgr, null);
            while (loading.MoveNext())
            {
            }
            Assert.NotNull(mgr.carNames);
            return mgr;
        }

        [Fact]
        public void SavedGameLoadsBackAsSaved()
        {
            GameDataMgr mgr = StartGame();

            //no save yet: a new game
            Assert.False(mgr.playerData.guideData.isStart);
            // With no save, the money is GameLaunch's starting money in list form, and the wash
            // items match the wash configs in number.
            Assert.Equal(GameUtils.NumToList(GameLaunch.Instance.money), mgr.myMoney);
            Assert.Equal(0L, mgr.playerData.missionData.missionCurrent["5"].currentNum);
            Assert.Equal(1, mgr.workshopData.unlockCarWashIndex);
            Assert.Equal(7, mgr.playerData.spaceParking.stop.Count);
            Assert.Equal(17, mgr.workshopData.workerDatas.Count);
            Assert.Equal(mgr.washConfigs.Count, mgr.workshopData.washItems.Count);
            Assert.Equal(1, mgr.workshopData.washItems[0].level);

            //played on: the start guide done, money earned, a main mission's progress, the wash station and a wash item unlocked
            mgr.playerData.guideData.isStart = true;
            // Money is kept as a list of ints; GameUtils.Add adds another such list to it, and the
            // result is held to compare after loading.
            mgr.myMoney = GameUtils.Add(mgr.myMoney, new List<int>() { 456, 123 });
            mgr.AddMission("5", 25);
            mgr.workshopData.unlockCarWashIndex = 2;
            mgr.workshopData.washItemUnlockIndex.Add(1);
            mgr.workshopData.washItems[1].level = 1;
            mgr.diamond = 35;
            List<int> money = mgr.myMoney;
            mgr.SaveGame();

            // The JSON of each part is taken after SaveGame, so the comparison after the restart
            // covers every field, not only the ones set here.
            string playerData = JsonMapper.ToJson(mgr.playerData);
            string playerRes = JsonMapper.ToJson(mgr.playerRes);
            string workshopData = JsonMapper.ToJson(mgr.workshopData);

            GameDataMgr loaded = StartGame();
            // A new manager with new data objects, so the equal JSON below comes from PlayerPrefs,
            // not from shared objects.
            Assert.NotSame(mgr, loaded);
            Assert.NotSame(mgr.playerData, loaded.playerData);

            Assert.Equal(playerData, JsonMapper.ToJson(loaded.playerData));
            Assert.Equal(playerRes, JsonMapper.ToJson(loaded.playerRes));
            Assert.Equal(workshopData, JsonMapper.ToJson(loaded.workshopData));

            Assert.True(loaded.playerData.guideData.isStart);
            Assert.Equal(money, loaded.myMoney);
            Assert.Equal(35L, loaded.diamond);
            Assert.Equal(25L, loaded.playerData.missionData.missionCurrent["5"].currentNum);
            Assert.Equal(2, loaded.workshopData.unlockCarWashIndex);
            Assert.Contains(1, loaded.workshopData.washItemUnlockIndex);
            Assert.Equal(1, loaded.workshopData.washItems[1].level);
        }

        private static string[] RacingJson()
        {
            GameDataMgr mgr = GameDataMgr.Instance;
            // Each racing data is turned into JSON so the two runs can be compared by value.
            return new string[] { JsonMapper.ToJson(mgr.groupMatchData), JsonMapper.ToJson(mgr.knockoutData),
                JsonMapper.ToJson(mgr.superCityRacingData), JsonMapper.ToJson(mgr.challengeRacingData) };
        }

        // The challenge screen makes its opponent (a Teamer and its TeamerCarData); the app closed there, the next start loads that save
        // to the home screen with the racing data as saved.
        [Fact]
        public void SaveFromTheChallengeScreenStartsAgainWithItsRacingData()
        {
            PlayerPrefs.SetString("PLAYER_DATA", "{" + PastGuides + "}");
            host.Start(folder);
            Assert.True(host.RunUntilHome());
            GameDataMgr.Instance.popularity = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.RACING];
            Assert.True(host.Click("HomeUIContent/HomeUI(Clone)/Left/RacingButton"));
            host.Wait(6f);
            Assert.True(host.Click("UIContent/RacingMainUI/Content/GotoRacing/GotoButton"));
            host.Wait(0.5f);
            Assert.True(host.Click("UIContent/SelectRacingUI/Content/Scroll View/Viewport/Content/Challenge"));
            host.Wait(0.5f);
            // Opening the challenge screen has made its opponent's car, so the racing data
            // compared holds a Teamer with car data.
            Assert.NotNull(GameDataMgr.Instance.challengeRacingData.challengeCarTeamer.carData);
            string[] racing = RacingJson();
            // Nothing saves explicitly here: the data must come back through the host's quit and
            // the next start alone.
            host.Quit();

            host.Start(folder);
            Assert.True(host.RunUntilHome());
            Assert.Equal(racing, RacingJson());
        }

        [Fact]
        public void OlderSaveWithoutSomePartsLoadsTheirDefaults()
        {
            //a save from an older version: no login, missions, assistant, dailies, parking, car levels, diamond levels, lucky wheel, special buildings
            PlayerPrefs.SetString("PLAYER_DATA", "{\"guideData\":{\"isStart\":true,\"isWorker\":true},\"passengerFlowIndex\":3,\"gameTimeNum\":600,"
                + "\"carLevelUpDatas\":null,\"diamondLevelIndex\":null,\"missionData\":null,\"assistantData\":null,\"racingCarUnlockIndex\":null}");
            // The resource data lies under its own PlayerPrefs key, apart from PLAYER_DATA, and no
            // WorkshopData key is written.
            PlayerPrefs.SetString("PlayerResData", "{\"money\":[500,3],\"diamond\":20}");

            GameDataMgr mgr = StartGame();
            PlayerData data = mgr.playerData;

            //what it held
            Assert.True(data.guideData.isStart);
            Assert.True(data.guideData.isWorker);
            Assert.False(data.guideData.isAD);
            Assert.Empty(data.guideData.guideTYPEs);
            Assert.Equal(3, data.passengerFlowIndex);
            Assert.Equal(600, data.gameTimeNum);
            Assert.Equal(new List<int>() { 500, 3 }, mgr.myMoney);
            Assert.Equal(20L, mgr.diamond);
            // Fields absent from the JSON take their zero or false values, as popularity and isAD
            // show.
            Assert.Equal(0L, mgr.popularity);

            //what it lacked: GetPlayerData's defaults
            Assert.Equal(0, data.loginData.loginDay);
            Assert.Equal(new List<int>() { 0 }, data.racingCarUnlockIndex);
            Assert.Equal(8, data.luckyData.chanceNum);
            Assert.Equal(0, data.restData.levelIndex);
            Assert.Equal(new List<int>() { 0 }, data.restData.money);
            Assert.Equal(new List<int>() { 0 }, data.gasStationData.money);
            Assert.Equal(new List<int>() { 0 }, data.usedCarMarketData.money);
            Assert.False(data.autoPartsMarketData.isUnlock);

            // One car level entry per car id up to the last config's Carid; car 1 starts at ids
            // 90, 120 and 150.
            Assert.Equal(mgr.carLevelUpConfigs[mgr.carLevelUpConfigs.Count - 1].Carid, data.carLevelUpDatas.Count);
            Assert.Equal(new List<int>() { 90, 120, 150 }, data.carLevelUpDatas[1].itemLevelIndex);
            // One diamond level entry for every six diamond configs.
            Assert.Equal(mgr.diamondConfigs.Count / 6, data.diamondLevelIndex.Count);
            Assert.Equal(12, data.diamondLevelIndex[2]);
            Assert.Equal(mgr.achievementConfigs.Count, data.achievementDatas.Count);
            Assert.Equal(mgr.autoGuideConfigs.Count, data.autoguideDatas.Count);

            Assert.Equal(new List<int>() { 0, 1, 2, 3 }, data.missionData.currShow);
            Assert.Equal(mgr.missionConfigs.Count, data.missionData.missionCurrent.Count);
            // Each mission starts at its config's Initial value, unclaimed.
            foreach (MissionConfig config in mgr.missionConfigs)
            {
                Assert.Equal((long)config.Initial, data.missionData.missionCurrent[config.id].currentNum);
                Assert.False(data.missionData.missionCurrent[config.id].isGet);
            }
            Assert.Equal(0, data.assistantData.currIndex);
            Assert.Equal(mgr.taskAssistantConfigs.Count, data.assistantData.missionCurrent.Count);
            Assert.Equal(mgr.dailyConfigs.Count, data.dailyData.dailyCurrent.Count);
            Assert.Equal(mgr.dailyConfigs.Count, data.dailyData.currShowId.Count);

            Assert.Equal(7, data.spaceParking.stop.Count);
            Assert.Equal(6, data.spaceParking.repair.Count);
            Assert.Equal(3, data.spaceParking.wash.Count);
            Assert.Equal(3, data.spaceParking.paint.Count);
            Assert.Equal(3, data.spaceParking.performance.Count);
            Assert.False(data.spaceParking.stop[0].isUsed);

            //no WorkshopData in that save: the workshop's defaults
            Assert.Equal(mgr.repairConfigs.Count, mgr.workshopData.repairItems.Count);
            Assert.Equal(17, mgr.workshopData.workerDatas.Count);
            Assert.Equal(0, mgr.workshopData.workerDatas[5].levelIndex);
        }
    }
}
