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

        // The perfect window of the player's car, as the race UI sets it from the car's control and state.
        private static void PerfectWindow(int carIndex, out float from, out float to)
        {
            float value = new RacingCarData(carIndex).qte * GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue / 100f;
            from = -65.43f - value * 0.06f;
            to = -65.42f + value * 0.06f;
        }

        // The start: the race UI comes up once the cars are at the line; during the countdown a finger holds the gear button
        // to rev and lets go to drop back, keeping the needle in the perfect window till the go.
        private void Launch(int carIndex)
        {
            for (int i = 0; i < 600 && host.FindUI(Action + "Code_Table") == null; i++)
            {
                EngineLoop.Step();
            }
            GameObject button = host.FindUI(Action + "ChangeGear_Button");
            Assert.NotNull(button);
            ILRIPointerTigger finger = button.GetComponent<ILRIPointerTigger>();
            float from, to;
            PerfectWindow(carIndex, out from, out to);
            float oldFrame = EngineLoop.FrameTime;
            EngineLoop.FrameTime = 1f / 60f;
            int count = shifts.Count;
            bool down = false;
            for (int i = 0; i < 600 && shifts.Count == count; i++)
            {
                bool hold = Pointer() > (from + to) / 2 + 0.3f;
                if (hold != down)
                {
                    if (hold)
                    {
                        finger.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
                    }
                    else
                    {
                        finger.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
                    }
                    down = hold;
                }
                EngineLoop.Step();
            }
            EngineLoop.FrameTime = oldFrame;
            if (down)
            {
                finger.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
            }
            Assert.Equal(count + 1, shifts.Count);
            Assert.Equal(QTEType.Perfect, shifts[count]);
        }

        // Frames until the gear button is up and the needle has come down to the angle, then a press of the gear button.
        private void ShiftAt(float angle)
        {
            int count = shifts.Count;
            for (int i = 0; i < 600 && shifts.Count == count; i++)
            {
                if (host.FindUI(Action + "ChangeGear_Button") != null && Pointer() <= angle)
                {
                    Assert.True(host.Click(Action + "ChangeGear_Button"));
                }
                EngineLoop.Step();
            }
            Assert.Equal(count + 1, shifts.Count);
        }

        // The race run to its end: a perfect shift at each gear (or none), till the result comes up.
        private void RunToResult(int carIndex, bool shift)
        {
            float from, to;
            PerfectWindow(carIndex, out from, out to);
            for (int i = 0; i < 3000 && host.FindUI("UIContent/RacingResultUI") == null; i++)
            {
                if (shift && host.FindUI(Action + "ChangeGear_Button") != null && Pointer() <= to - 0.5f)
                {
                    Assert.True(host.Click(Action + "ChangeGear_Button"));
                }
                EngineLoop.Step();
            }
            Assert.NotNull(host.FindUI("UIContent/RacingResultUI"));
        }

        private void WinRace(int carIndex)
        {
            Launch(carIndex);
            RunToResult(carIndex, true);
            Assert.NotNull(host.FindUI(Result + "Win"));
        }

        // The result's continue: the honor, then the reward cards: one turned, its rewards taken; back to the race's own UI.
        private void TakeCardReward()
        {
            Assert.True(host.Click(Result + "Win/Button"));
            host.Wait(1f);
            Assert.True(host.Click("UIContent/ChooseRewardUI/Content/Cards/Card01/Card/Card_Back"));
            host.Wait(1f);
            Assert.True(host.Click("UIContent/ChooseRewardUI/Content/Bottom/GetButton"));
            host.Wait(3f);
            Assert.Null(host.FindUI("UIContent/ChooseRewardUI"));
        }

        private static long Rewards()
        {
            GameDataMgr mgr = GameDataMgr.Instance;
            return GameUtils.ListToNum(mgr.myMoney) + mgr.carPart1 + mgr.carPart2 + mgr.carPart3;
        }

        private string Saved(string key)
        {
            host.Pause(true);
            host.Pause(false);
            return PlayerPrefs.GetString(key, "");
        }

        [Fact]
        public void GroupRoundWonPaysHonorAndACardAndScoresThePlayer()
        {
            GameDataMgr.Instance.challengeRacingData.winCount = 15;
            EnterRacing();
            Assert.True(host.Click(Select + "Championships"));
            host.Wait(0.5f);
            Assert.NotNull(host.FindUI("UIContent/GroupMatchUI"));
            ChooseCar("GroupMatchUI");
            Assert.Equal(0, GameDataMgr.Instance.groupMatchData.player.carIndex);
            int state = GameDataMgr.Instance.playerData.carLevelUpDatas[0].stateValue;
            long rewards = Rewards();

            Assert.True(host.Click("UIContent/GroupMatchUI/Content/Start/Button"));
            WinRace(0);
            Assert.Equal("+10", host.FindUI(Result + "Win/Honor/Text").GetComponent<Text>().text);
            TakeCardReward();

            GroupMatchData group = GameDataMgr.Instance.groupMatchData;
            Assert.NotNull(host.FindUI("UIContent/GroupMatchUI/Content/Start/Button"));
            Assert.Equal(10L, GameDataMgr.Instance.honor);
            Assert.True(Rewards() > rewards);
            Assert.Equal(1, group.player.score);
            Assert.Equal(2, group.currentOpponent);
            Assert.Equal(state - GameDataMgr.Instance.carHandbookConfigs[0].StateValue, GameDataMgr.Instance.playerData.carLevelUpDatas[0].stateValue);
            Assert.Contains("\"currentOpponent\":2", Saved("GroupMatchData"));
            Assert.Contains("\"honor\":10", Saved("PlayerResData"));
        }
    }
}
