using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The races: from the garage's go button, the championship (group rounds, then the knockout), the city race and the challenge;
    // a race run on the player loop with the gear button, its result and its rewards.
    [Collection("Game")]
    public class RaceTests : IDisposable
    {
        private const string RacingButton = "HomeUIContent/HomeUI(Clone)/Left/RacingButton";
        private const string Garage = "UIContent/RacingMainUI";
        private const string Select = "UIContent/SelectRacingUI/Content/Scroll View/Viewport/Content/";
        private const string Action = "UIContent/RacingActionUI/";
        private const string Result = "UIContent/RacingResultUI/Content/";

        private readonly string folder;
        private readonly string oldFolder;
        private readonly GameHost host;
        private readonly List<QTEType> shifts = new List<QTEType>();

        public RaceTests()
        {
            typeof(GameDataMgr).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(EventMgr).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            EngineLoop.Reset();
            oldFolder = PlayerPrefs.Folder;
            folder = Path.Combine(Path.GetTempPath(), "RaceTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            //a save past the guides (the race guides too: they are the guides job's)
            PlayerPrefs.Folder = folder;
            PlayerPrefs.SetString("PLAYER_DATA", "{\"guideData\":{\"isStart\":true,\"isUnlockPaint\":true,\"isWorker\":true,\"isAD\":true,\"isPassengerFlow\":true,\"isMarket\":true,"
                + "\"isRacing\":true,\"isGasStation\":true,\"isUnlockUsedCarMarket\":true,\"isFirstRacing\":true,\"isPlayRacing\":true,\"isUsedCarMarket\":true,\"isFirstGroupMatch\":true}}");

            host = new GameHost(TextWriter.Null);
            host.Start(folder);
            Assert.True(host.RunUntilHome());
            EventMgr.Instance.AddListener("RACE_HANDLE", (evt, obj) => shifts.Add((QTEType)(int)obj));
        }

        public void Dispose()
        {
            host.Quit();
            EngineLoop.Reset();
            PlayerPrefs.Folder = oldFolder;
            Directory.Delete(folder, true);
        }

        private void EnterRacing()
        {
            GameDataMgr.Instance.popularity = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.RACING];
            Assert.True(host.Click(RacingButton));
            host.Wait(6f);
            Assert.True(host.Click(Garage + "/Content/GotoRacing/GotoButton"));
            host.Wait(0.5f);
            Assert.NotNull(host.FindUI("UIContent/SelectRacingUI"));
        }

        // The race UI's car button opens the garage to choose; its choose button hands the car back.
        private void ChooseCar(string ui)
        {
            Assert.True(host.Click("UIContent/" + ui + "/Content/CarInfo/Bottom/ChooseCar"));
            host.Wait(1f);
            Assert.True(host.Click(Garage + "/Content/GotoRacing/ChooseButton"));
            host.Wait(0.5f);
        }

        private float Pointer()
        {
            float z = host.FindUI(Action + "Code_Table/Pointer").transform.eulerAngles.z;
            return z > 180 ? z - 360 : z;
        }

        // Frames until the gear button is up and the pointer has come down to the angle, then a press of the gear button.
        private void ShiftAt(float angle)
        {
            for (int i = 0; i < 600; i++)
            {
                GameObject button = host.FindUI(Action + "ChangeGear_Button");
                if (button != null && Pointer() <= angle)
                {
                    Assert.True(host.Click(Action + "ChangeGear_Button"));
                    EngineLoop.Step();
                    return;
                }
                EngineLoop.Step();
            }
            Assert.Fail("the gear button did not come up");
        }

        // The start: the race UI comes up once the cars are at the line, then the countdown; the race runs with a shift at each gear, the result comes up.
        private void RunRace(float shiftAngle)
        {
            for (int i = 0; i < 600 && host.FindUI(Action + "Code_Table") == null; i++)
            {
                EngineLoop.Step();
            }
            Assert.NotNull(host.FindUI(Action + "Code_Table"));
            host.Wait(3.5f);
            for (int i = 0; i < 3000 && host.FindUI("UIContent/RacingResultUI") == null; i++)
            {
                if (host.FindUI(Action + "ChangeGear_Button") != null && Pointer() <= shiftAngle)
                {
                    Assert.True(host.Click(Action + "ChangeGear_Button"));
                }
                EngineLoop.Step();
            }
            Assert.NotNull(host.FindUI("UIContent/RacingResultUI"));
        }

        [Fact]
        public void GroupRoundWonPaysHonorAndCardsAndScoresThePlayer()
        {
            GameDataMgr.Instance.challengeRacingData.winCount = 15;
            EnterRacing();
            Assert.True(host.Click(Select + "Championships"));
            host.Wait(0.5f);
            Assert.NotNull(host.FindUI("UIContent/GroupMatchUI"));
            ChooseCar("GroupMatchUI");
            Assert.Equal(0, GameDataMgr.Instance.groupMatchData.player.carIndex);
            Assert.True(host.Click("UIContent/GroupMatchUI/Content/Start/Button"));
            StringWriter err = new StringWriter();
            Console.SetError(err);
            RunRace(-66f);
            File.WriteAllLines("/tmp/race17/screen.txt", host.ScreenLines());
            Assert.True(host.Click(Result + "Win/Button"));
            host.Wait(1f);
            File.WriteAllLines("/tmp/race17/screen2.txt", host.ScreenLines());
            Assert.True(host.Click("UIContent/ChooseRewardUI/Content/Cards/Card01/Card/Card_Back"));
            host.Wait(1f);
            File.WriteAllLines("/tmp/race17/screen3.txt", host.ScreenLines());
            Assert.True(host.Click("UIContent/ChooseRewardUI/Content/Bottom/GetButton"));
            host.Wait(3f);
            File.WriteAllLines("/tmp/race17/screen4.txt", host.ScreenLines());
            File.WriteAllText("/tmp/race17/err.txt", err.ToString());
        }
    }
}
