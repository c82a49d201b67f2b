/*
 * Drives the racing screens end to end on the test host. Each test starts from a save past the
 * guides, reaches home, and clicks from the racing button through the garage's go button into one
 * race type, then steps the engine loop frame by frame while it works the gear button. A listener
 * on the RACE_HANDLE event collects every gear judgement in order into shifts, and the race
 * helpers tell that a shift was judged by watching that list grow. EnterRacing and ChooseCar reach
 * a race UI, Launch and RunToResult (joined in WinRace) run the race, and TakeCardReward and Saved
 * read its outcome from the UI, GameDataMgr and PlayerPrefs.
 */
using System.Collections.Generic;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The races: from the garage's go button, the championship (group rounds, then the knockout), the city race and the challenge;
    // a race run on the player loop with the gear button, its result and its rewards.
    [Collection("Game")]
    public class RaceTests : GameTest
    {
        private const string RacingButton = "HomeUIContent/HomeUI(Clone)/Left/RacingButton";
        private const string Garage = "UIContent/RacingMainUI";
        /// <summary>
        /// Select and Action end in a slash, so a child's name is appended to them directly.
        /// </summary>
        private const string Select = "UIContent/SelectRacingUI/Content/Scroll View/Viewport/Content/";
        private const string Action = "UIContent/RacingActionUI/";
        private const string Result = "UIContent/RacingResultUI/Content/";

        /// <summary>
        /// Every gear judgement raised through RACE_HANDLE, oldest first; helpers compare its count
        /// before and after stepping to know a shift was judged, and read its last entry for the
        /// judgement.
        /// </summary>
        private readonly List<QTEType> shifts = new List<QTEType>();

        public RaceTests()
        {
            //a save past the guides (the race guides too: they are the guides job's)
            PlayerPrefs.SetString("PLAYER_DATA", "{" + PastGuides + "}");
            host.Start(folder);
            Assert.True(host.RunUntilHome());
            //the first car upgraded to the top in the garage
            GameDataMgr.Instance.playerData.carLevelUpDatas[0].itemLevelIndex = new List<int>() { 29, 59, 89 };
            // Registered only after home is reached, so only events raised during the test land in
            // shifts; the payload is an object, unboxed to int before the cast to QTEType.
            EventMgr.Instance.AddListener("RACE_HANDLE", (evt, obj) => shifts.Add((QTEType)(int)obj));
        }

        public override void Dispose()
        {
            // Stops this test's game before the base class's own cleanup runs.
            host.Quit();
            base.Dispose();
        }

        private void EnterRacing()
        {
            // Popularity is set to exactly the racing unlock threshold; one below it the button
            // only shows a tip (see the garage tests).
            GameDataMgr.Instance.popularity = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.RACING];
            Assert.True(host.Click(RacingButton));
            // The wait lets the garage finish opening before its go button is looked up; a failed
            // click fails the Assert.
            host.Wait(6f);
            Assert.True(host.Click(Garage + "/Content/GotoRacing/GotoButton"));
            host.Wait(0.5f);
            Assert.NotNull(host.FindUI("UIContent/SelectRacingUI"));
        }

        // The race UI's car button opens the garage to choose; its choose button hands the car back.
        private void ChooseCar(string ui)
        {
            Assert.True(host.Click("UIContent/" + ui + "/Content/CarInfo/Bottom/ChooseCar"));
            // The wait lets the garage open over the race UI before its choose button is looked
            // up.
            host.Wait(1f);
            Assert.True(host.Click(Garage + "/Content/GotoRacing/ChooseButton"));
            host.Wait(0.5f);
        }

        private float Pointer()
        {
            // eulerAngles.z lies in [0, 360); folding anything above 180 down by 360 gives a
            // signed angle, so 300 reads as -60 and compares directly with the window's negative
            // bounds.
            float z = host.FindUI(Action + "Code_Table/Pointer").transform.eulerAngles.z;
            return z > 180 ? z - 360 : z;
        }

        // The perfect window of the player's car, as the race UI sets it from the car's control and state.
        private static void PerfectWindow(int carIndex, out float from, out float to)
        {
            // Recomputed on every call because stateValue falls after a group round, so the window
            // narrows as the car wears. Example: qte 40 and stateValue 100 give value 40 and a
            // window from -67.83 to -63.02; at value 0 it is only -65.43 to -65.42.
            float value = new RacingCarData(carIndex).qte * GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue / 100f;
            from = -65.43f - value * 0.06f;
            to = -65.42f + value * 0.06f;
        }

        // The start: the race UI comes up once the cars are at the line; during the countdown a finger holds the gear button
        // to rev and lets go to drop back, keeping the needle in the perfect window till the go.
        private void Launch(int carIndex)
        {
            // Up to 600 frames for Code_Table, which holds the Pointer read below, to appear.
            for (int i = 0; i < 600 && host.FindUI(Action + "Code_Table") == null; i++)
            {
                EngineLoop.Step();
            }
            GameObject button = host.FindUI(Action + "ChangeGear_Button");
            Assert.NotNull(button);
            // The button's pointer trigger is called directly, with event data built on a null
            // event system, so presses and releases go straight to its handlers.
            ILRIPointerTigger finger = button.GetComponent<ILRIPointerTigger>();
            float from, to;
            PerfectWindow(carIndex, out from, out to);
            // The frame time is pinned to 1/60 s for the countdown so the needle moves in even
            // steps between checks, and restored afterwards so the rest of the race runs at the
            // host's own rate.
            float oldFrame = EngineLoop.FrameTime;
            EngineLoop.FrameTime = 1f / 60f;
            int count = shifts.Count;
            bool down = false;
            // The loop ends at the first new judgement or after 600 frames.
            for (int i = 0; i < 600 && shifts.Count == count; i++)
            {
                // The finger goes down while the needle reads more than 0.3 above the window's
                // midpoint and comes up once it is at or below that; with value 40 the midpoint is
                // -65.425 and the switch point -65.125.
                bool hold = Pointer() > (from + to) / 2 + 0.3f;
                // down remembers the finger's state, so each crossing of the switch point sends
                // one press or one release, never a repeat.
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
            // A finger left down is lifted, so the button is not still held when later helpers
            // click it.
            if (down)
            {
                finger.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
            }
            // Exactly one judgement must have come in, and it must be Perfect, so a needle outside
            // the window at that moment fails the test here.
            Assert.Equal(count + 1, shifts.Count);
            Assert.Equal(QTEType.Perfect, shifts[count]);
        }

        // Frames until the gear button is up and the needle has come down to the angle, then a press of the gear button.
        private void ShiftAt(float angle)
        {
            int count = shifts.Count;
            // The button is clicked on every frame where it is shown and the needle is at or below
            // the angle, until a judgement arrives, so the press lands on the first such frame;
            // the angle is a ceiling, not an exact point.
            for (int i = 0; i < 600 && shifts.Count == count; i++)
            {
                if (host.FindUI(Action + "ChangeGear_Button") != null && Pointer() <= angle)
                {
                    Assert.True(host.Click(Action + "ChangeGear_Button"));
                }
                EngineLoop.Step();
            }
            // Exactly one judgement per call; a needle that never gets down to the angle within
            // 600 frames fails here.
            Assert.Equal(count + 1, shifts.Count);
        }

        // The race run to its end: a perfect shift at each gear (or none), till the result comes up.
        private void RunToResult(int carIndex, bool shift)
        {
            float from, to;
            PerfectWindow(carIndex, out from, out to);
            // Up to 3000 frames for the result UI. With shift set, the button is clicked whenever
            // it is shown and the needle is at or below 0.5 under the window's upper edge (-63.52
            // at value 40); with shift cleared nothing is pressed, which the lost-round test
            // relies on.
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
            // Launch already asserted a perfect start; the Win panel under the result shows the
            // race was won, not only finished.
            Assert.NotNull(host.FindUI(Result + "Win"));
        }

        // The result's continue: the honor, then the reward cards: one turned, its rewards taken; back to the race's own UI.
        private void TakeCardReward()
        {
            Assert.True(host.Click(Result + "Win/Button"));
            host.Wait(1f);
            // Card01 is the card turned every time; which rewards it holds is not fixed, so
            // callers check the Rewards sum instead.
            Assert.True(host.Click("UIContent/ChooseRewardUI/Content/Cards/Card01/Card/Card_Back"));
            host.Wait(1f);
            Assert.True(host.Click("UIContent/ChooseRewardUI/Content/Bottom/GetButton"));
            host.Wait(3f);
            // The reward screen being gone shows the rewards were taken and the game moved on.
            Assert.Null(host.FindUI("UIContent/ChooseRewardUI"));
        }

        private static long Rewards()
        {
            GameDataMgr mgr = GameDataMgr.Instance;
            // ListToNum turns the money's list form into one number, which is added to the three
            // part counts; a card may pay any of these, so tests only check that this sum grows.
            return GameUtils.ListToNum(mgr.myMoney) + mgr.carPart1 + mgr.carPart2 + mgr.carPart3;
        }

        private string Saved(string key)
        {
            // The host is paused and resumed before the read, and the tests then look for the new
            // values in the JSON under the key; the empty default makes a missing key fail the
            // Contains checks rather than throw.
            host.Pause(true);
            host.Pause(false);
            return PlayerPrefs.GetString(key, "");
        }

        [Fact]
        public void GroupRoundWonPaysHonorAndACardAndScoresThePlayer()
        {
            // The challenge win count is set to 15 before the Championships entry is clicked, as
            // in each championship and city test here.
            GameDataMgr.Instance.challengeRacingData.winCount = 15;
            EnterRacing();
            Assert.True(host.Click(Select + "Championships"));
            host.Wait(0.5f);
            Assert.NotNull(host.FindUI("UIContent/GroupMatchUI"));
            ChooseCar("GroupMatchUI");
            // The group data records the garage's first car as the player's.
            Assert.Equal(0, GameDataMgr.Instance.groupMatchData.player.carIndex);
            // Snapshots before the race: the car's state, the reward sum and the progress of daily
            // 1, each compared after the round.
            int state = GameDataMgr.Instance.playerData.carLevelUpDatas[0].stateValue;
            long rewards = Rewards();
            long daily = GameDataMgr.Instance.playerData.dailyData.dailyCurrent["1"].currentNum;

            Assert.True(host.Click("UIContent/GroupMatchUI/Content/Start/Button"));
            WinRace(0);
            // The Win panel's Honor text shows +10, and honor is exactly 10 afterwards, so it
            // starts at 0 in this save.
            Assert.Equal("+10", host.FindUI(Result + "Win/Honor/Text").GetComponent<Text>().text);
            TakeCardReward();

            GroupMatchData group = GameDataMgr.Instance.groupMatchData;
            Assert.NotNull(host.FindUI("UIContent/GroupMatchUI/Content/Start/Button"));
            Assert.Equal(10L, GameDataMgr.Instance.honor);
            Assert.True(Rewards() > rewards);
            // One point for the win, opponent 2 now up, and the car's state lowered by car 0's
            // handbook StateValue; e.g. 100 with a StateValue of 20 leaves 80.
            Assert.Equal(1, group.player.score);
            Assert.Equal(2, group.currentOpponent);
            Assert.Equal(state - GameDataMgr.Instance.carHandbookConfigs[0].StateValue, GameDataMgr.Instance.playerData.carLevelUpDatas[0].stateValue);
            Assert.Equal(daily + 1, GameDataMgr.Instance.playerData.dailyData.dailyCurrent["1"].currentNum);
            // The group's new opponent and the honor both reach PlayerPrefs, each under its own
            // key.
            Assert.Contains("\"currentOpponent\":2", Saved("GroupMatchData"));
            Assert.Contains("\"honor\":10", Saved("PlayerResData"));
        }

        // A gear shift judged by the needle when the button is pressed: early (above the Nice line) is bad, in the window perfect, late (below Just) bad;
        // the judgement sets how fast the next gear comes up: the needle sweeps back to the button soonest after a perfect one.
        [Fact]
        public void GearShiftIsJudgedByTheNeedle()
        {
            GameDataMgr.Instance.challengeRacingData.winCount = 15;
            EnterRacing();
            Assert.True(host.Click(Select + "Championships"));
            host.Wait(0.5f);
            ChooseCar("GroupMatchUI");
            Assert.True(host.Click("UIContent/GroupMatchUI/Content/Start/Button"));
            // Launch leaves a perfect start as a judgement of its own, so the three shifts below
            // are each judged after it.
            Launch(0);
            float from, to;
            PerfectWindow(0, out from, out to);

            // -20 lies above the window (early), to - 0.5 just inside its upper edge, -100 below
            // it (late); the shift label shows the same key for both bad judgements and another
            // for the perfect one.
            float[] angles = { -20f, to - 0.5f, -100f };
            QTEType[] judged = { QTEType.BadOne, QTEType.Perfect, QTEType.Bad };
            string[] shown = { "2010202006", "2010202009", "2010202006" };
            float[] sweep = new float[3];
            for (int i = 0; i < 3; i++)
            {
                ShiftAt(angles[i]);
                Assert.Equal(judged[i], shifts[shifts.Count - 1]);
                Assert.Equal(shown[i], host.FindUI(Action + "DynamicFont_Shift(Clone)/Text").GetComponent<Text>().text);
                // Time.time advances only as the loop steps the engine, so the sweep is game time
                // from the judgement until the gear button is shown again; Launch has restored the
                // host's own frame time by then.
                float shiftTime = Time.time;
                while (host.FindUI(Action + "ChangeGear_Button") == null)
                {
                    EngineLoop.Step();
                }
                sweep[i] = Time.time - shiftTime;
            }
            // The perfect shift must bring the button back sooner than either bad one; the three
            // times are printed if not.
            Assert.True(sweep[1] < sweep[0] && sweep[1] < sweep[2], string.Join(" ", sweep));
        }

        // A lost group round: the opponent scores, the player does not, the next opponent is up, the table re-ranked by score.
        [Fact]
        public void LostGroupRoundScoresTheOpponentAndRanksThePlayerDown()
        {
            GameDataMgr.Instance.challengeRacingData.winCount = 15;
            EnterRacing();
            Assert.True(host.Click(Select + "Championships"));
            host.Wait(0.5f);
            ChooseCar("GroupMatchUI");
            GroupMatchData group = GameDataMgr.Instance.groupMatchData;
            // The opponent is held before the race, so the score is checked on this round's rival
            // rather than the next one.
            Teamer opponent = group.opponent;
            Assert.True(host.Click("UIContent/GroupMatchUI/Content/Start/Button"));
            // No Launch and no shifts: the race runs to its result untouched, and the Fail panel
            // must be shown with no Win panel.
            RunToResult(0, false);
            Assert.NotNull(host.FindUI(Result + "Fail"));
            Assert.Null(host.FindUI(Result + "Win"));
            Assert.True(host.Click(Result + "Fail/Button"));
            host.Wait(3f);

            Assert.NotNull(host.FindUI("UIContent/GroupMatchUI"));
            Assert.Equal(1, opponent.score);
            Assert.Equal(0, group.player.score);
            Assert.Equal(2, group.currentOpponent);
            // A loss counts one racing failure in the player data.
            Assert.Equal(1, GameDataMgr.Instance.playerData.racingFailNum);
            int rank = group.player.ranking;
            // The player's ranking matches its place in groupA, so the list is kept in ranking
            // order; with no points the player must end below the top four.
            Assert.Equal(group.groupA.IndexOf(group.player) + 1, rank);
            Assert.True(rank > 4);
            // Table rows are named by rank, so the player's row is found from the ranking; it
            // shows the rank and a score of 0, and has no NameText.
            string row = "UIContent/GroupMatchUI/Content/Group/Viewport/Content/GroupA/Teamers/Teamer" + rank + "/";
            Assert.Equal(rank.ToString(), host.FindUI(row + "RankingText").GetComponent<Text>().text);
            Assert.Equal("0", host.FindUI(row + "ScoreText").GetComponent<Text>().text);
            Assert.Null(host.FindUI(row + "NameText"));
            Assert.Contains("\"currentOpponent\":2", Saved("GroupMatchData"));
        }

        // The group's end (top four) opens the knockout; its four rounds won one by one, then the champion's rewards.
        [Fact]
        public void KnockoutWonRoundByRoundPaysTheChampionsRewards()
        {
            GameDataMgr mgr = GameDataMgr.Instance;
            mgr.challengeRacingData.winCount = 15;
            // The group stage is set up as played out: teamers made, the player on car 0 with cars
            // given to the rest, the opponent counter at 8 and the player first with 7 points.
            mgr.playerData.isUnlockGroupRacing = true;
            mgr.groupMatchData.InitTeamers();
            mgr.groupMatchData.player.carIndex = 0;
            mgr.groupMatchData.SetTeamerCar();
            mgr.groupMatchData.currentOpponent = 8;
            mgr.groupMatchData.player.score = 7;
            mgr.groupMatchData.player.ranking = 1;
            EnterRacing();
            Assert.True(host.Click(Select + "Championships"));
            host.Wait(0.5f);
            // At the group's end the Championships entry shows a tip first; its button moves the
            // player on to the knockout.
            Assert.True(host.Click("UIContent/TipsUI/Content/Button"));
            host.Wait(0.5f);
            Assert.Equal(RacingType.KNOCKOUT, mgr.playerData.currentRacing);
            Assert.NotNull(host.FindUI("UIContent/RacingMatchUI"));

            // Expected per round: the player's knockout state after each win (RACING_8_4 for three
            // rounds, RACING_3_4 after the fourth) and the size of the next stage's team list
            // after each of the first three.
            PlayerRacingState[] states = { PlayerRacingState.RACING_8_4, PlayerRacingState.RACING_8_4, PlayerRacingState.RACING_8_4, PlayerRacingState.RACING_3_4 };
            int[] teams = { 4, 2, 1, 1 };
            for (int round = 0; round < 4; round++)
            {
                Assert.True(host.Click("UIContent/RacingMatchUI/Content/Start/Button"));
                WinRace(0);
                TakeCardReward();
                Assert.Equal(states[round], mgr.knockoutData.playerRacingState);
                Assert.True(mgr.knockoutData.isWin);
                if (round < 3)
                {
                    List<RacingTeamData> next = round == 0 ? mgr.knockoutData.racing4 : round == 1 ? mgr.knockoutData.racing2 : mgr.knockoutData.racing1;
                    Assert.Equal(teams[round], next.Count);
                    // isPlayer is the index of the player among a team's teamers, -1 for a team
                    // without the player; the player is the teamer with headIndex 0.
                    Assert.Contains(next, t => t.isPlayer > -1 && t.teamers[t.isPlayer].headIndex == 0);
                }
            }
            // After the fourth win the player, headIndex 0, is the knockout's winner.
            Assert.Equal(0, mgr.knockoutData.winer.headIndex);

            //the champion: the congratulations with money, parts and honor
            Assert.NotNull(host.FindUI("UIContent/CongratulationsUI"));
            long money = GameUtils.ListToNum(mgr.myMoney);
            long part1 = mgr.carPart1;
            long honor = mgr.honor;
            // The first award is six times the popularity, shown through NumToStr; e.g. popularity
            // 1000 shows 6000. The wait lets the screen settle before its button is clicked.
            Assert.Equal(GameUtils.NumToStr(mgr.popularity * 6), host.FindUI("UIContent/CongratulationsUI/Content/Award/Award/Award1/Text").GetComponent<Text>().text);
            host.Wait(1.5f);
            Assert.True(host.Click("UIContent/CongratulationsUI/Content/Award/Button"));
            host.Wait(2f);
            // Claiming pays that money, 100 of part 1 and 150 honor, makes the city race current
            // with its eight teams made, and returns to the garage.
            Assert.Equal(money + mgr.popularity * 6, GameUtils.ListToNum(mgr.myMoney));
            Assert.Equal(part1 + 100, mgr.carPart1);
            Assert.Equal(honor + 150, mgr.honor);
            Assert.Equal(RacingType.SUPER_CITY_RACING, mgr.playerData.currentRacing);
            Assert.Equal(8, mgr.superCityRacingData.racing8.Count);
            Assert.NotNull(host.FindUI(Garage));
        }

        // The city race: the map, the car chosen, the first round won: the player goes on to the next round, the city's achievement counts it;
        // its rounds won to the end: the city's congratulations with its six awards and its name, paid once, the city's mission done.
        [Fact]
        public void CityRaceWonRoundByRoundPaysTheCitysAwardsAndItsMission()
        {
            GameDataMgr mgr = GameDataMgr.Instance;
            mgr.challengeRacingData.winCount = 15;
            mgr.playerData.isUnlockGroupRacing = true;
            // The city race is made the current one with its teams already made, as the knockout's
            // end leaves it.
            mgr.playerData.currentRacing = RacingType.SUPER_CITY_RACING;
            mgr.superCityRacingData.InitTeamers();
            long achievement = mgr.playerData.achievementDatas["2"].currentNum;
            EnterRacing();
            Assert.True(host.Click(Select + "Worldcup"));
            host.Wait(0.5f);
            Assert.True(host.Click("UIContent/CityRacingMapUI/Content/StartButton"));
            host.Wait(0.5f);
            // Before a car is chosen the match UI shows no start button.
            Assert.Null(host.FindUI("UIContent/RacingMatchUI/Content/Start/Button"));
            ChooseCar("RacingMatchUI");
            Assert.Equal(0, mgr.superCityRacingData.player.carIndex);
            long rewards = Rewards();

            Assert.True(host.Click("UIContent/RacingMatchUI/Content/Start/Button"));
            WinRace(0);
            TakeCardReward();

            Assert.NotNull(host.FindUI("UIContent/RacingMatchUI/Content/Start/Button"));
            // The first win moves the player to RACING_8_4 with four teams left, the player's
            // among them.
            Assert.Equal(PlayerRacingState.RACING_8_4, mgr.superCityRacingData.playerRacingState);
            Assert.Equal(4, mgr.superCityRacingData.racing4.Count);
            Assert.Contains(mgr.superCityRacingData.racing4, t => t.isPlayer > -1 && t.teamers[t.isPlayer].headIndex == 0);
            Assert.Equal(10L, mgr.honor);
            Assert.True(Rewards() > rewards);
            Assert.Equal(achievement + 1, mgr.playerData.achievementDatas["2"].currentNum);
            // The saved city data holds the new state as its integer value.
            Assert.Contains("\"playerRacingState\":" + (int)PlayerRacingState.RACING_8_4, Saved("SuperCityRacingData "));

            // The remaining rounds are won until the congratulations appear, at most three more.
            for (int round = 1; round < 4 && host.FindUI("UIContent/CongratulationsUI") == null; round++)
            {
                Assert.True(host.Click("UIContent/RacingMatchUI/Content/Start/Button"));
                WinRace(0);
                TakeCardReward();
            }
            string award = "UIContent/CongratulationsUI/Content/Award/";
            // The six award texts in order: eight times the popularity, then 150, 150, 150, 200
            // and 3; e.g. popularity 1000 shows 8000 first.
            long[] awards = { mgr.popularity * 8, 150, 150, 150, 200, 3 };
            for (int i = 0; i < 6; i++)
            {
                Assert.Equal(GameUtils.NumToStr(awards[i]), host.FindUI(award + "Award/Award" + (i + 1) + "/Text").GetComponent<Text>().text);
            }
            Assert.Equal("2010301002", host.FindUI(award + "Text/CityRacingTextText/Text").GetComponent<Text>().text);
            // Mission 58 counts 1 and mission 59 stays at 0 when this city ends.
            Assert.Equal(1, mgr.playerData.missionData.missionCurrent["58"].currentNum);
            Assert.Equal(0, mgr.playerData.missionData.missionCurrent["59"].currentNum);

            long money = GameUtils.ListToNum(mgr.myMoney);
            long part1 = mgr.carPart1;
            long honor = mgr.honor;
            long trophy = mgr.trophy;
            host.Wait(1.5f);
            // Claiming closes the screen, pays the money award, 150 of part 1, 200 honor and 3
            // trophies, and sets the city index to 1.
            Assert.True(host.Click(award + "Button"));
            host.Wait(2f);
            Assert.Null(host.FindUI("UIContent/CongratulationsUI"));
            Assert.Equal(money + awards[0], GameUtils.ListToNum(mgr.myMoney));
            Assert.Equal(part1 + 150, mgr.carPart1);
            Assert.Equal(honor + 200, mgr.honor);
            Assert.Equal(trophy + 3, mgr.trophy);
            Assert.Equal(1, mgr.superCityRacingData.cityIndex);
        }

        // The challenge: its entry fee paid, the race won: three times the fee, a win counted towards the championship, back to the choice of races.
        [Fact]
        public void ChallengeWonPaysThreeTimesTheFeeAndCountsTheWin()
        {
            GameDataMgr mgr = GameDataMgr.Instance;
            // Money is set to 10000 so the fee is taken from a known sum.
            mgr.myMoney = GameUtils.NumToList(10000);
            EnterRacing();
            Assert.True(host.Click(Select + "Challenge"));
            host.Wait(0.5f);
            Assert.NotNull(host.FindUI("UIContent/ChallengeRacingUI"));
            ChooseCar("ChallengeRacingUI");
            // ChallengeEntryMoney is read after the car is chosen, and the start button shows the
            // same sum.
            long fee = mgr.challengeRacingData.ChallengeEntryMoney();
            long challengeWins = mgr.playerData.missionData.missionCurrent["65"].currentNum;
            long raceWins = mgr.playerData.missionData.missionCurrent["34"].currentNum;
            Assert.Equal(GameUtils.NumToStr(fee), host.FindUI("UIContent/ChallengeRacingUI/Content/Start/Button/count").GetComponent<Text>().text);

            Assert.True(host.Click("UIContent/ChallengeRacingUI/Content/Start/Button"));
            // The fee is taken as soon as the start is clicked, before the race is run.
            Assert.Equal(10000 - fee, GameUtils.ListToNum(mgr.myMoney));
            WinRace(0);
            // A won challenge shows three times the fee in the Win panel's Honor text; no card
            // screen follows, and the continue leads straight back to the race choice.
            Assert.Equal("+" + GameUtils.NumToStr(fee * 3), host.FindUI(Result + "Win/Honor/Text").GetComponent<Text>().text);
            Assert.True(host.Click(Result + "Win/Button"));
            host.Wait(3f);

            Assert.NotNull(host.FindUI("UIContent/SelectRacingUI"));
            // A net gain of twice the fee: e.g. a fee of 1000 leaves 9000 at the start and 12000
            // after the win.
            Assert.Equal(10000 + fee * 2, GameUtils.ListToNum(mgr.myMoney));
            // winCount goes from 0 to 1; the championship tests raise this same count to 15 by
            // hand.
            Assert.Equal(1, mgr.challengeRacingData.winCount);
            Assert.Equal(challengeWins + 1, mgr.playerData.missionData.missionCurrent["65"].currentNum);
            Assert.Equal(raceWins + 1, mgr.playerData.missionData.missionCurrent["34"].currentNum);
            // The challenge flag is cleared once the race is over.
            Assert.False(mgr.playerData.isChallengeRacing);
            Assert.Contains("\"winCount\":1", Saved("ChallengeRacingData"));
        }
    }
}
