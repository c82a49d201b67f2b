/*
 * Drives the group-stage screen. Awake resolves its buttons from the view, subscribes to clicks
 * and to the CHOOSE_RACING_CAR event, then fills the car panel and four 8-slot group tables from
 * GameDataMgr.Instance.groupMatchData. The start button stays hidden until the player's carIndex
 * is set. That happens in OnChooseCar when RacingMain_UICtrl.OnChoose dispatches a picked index.
 * CheckState runs last on each open and, once currentOpponent passes 7, shows a result tip. On
 * dismissal the tip's callback either seeds knockoutData from the groups and opens the knockout
 * screen, or returns to the main racing screen, and then discards the group data.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System;


namespace HotFix_Project
{
    public class GroupMatch_UICtrl : RacingUI_Base
    {
        /// <summary>
        /// Placeholder shown instead of startGameBtn while no car is chosen; UpdateStartGame keeps
        /// exactly one of the two active.
        /// </summary>
        public GameObject unStartGo;
        public Button startGameBtn;

        /// <summary>
        /// The controls must be looked up before AddEvent attaches listeners to them. Init runs
        /// after subscribing, and the CheckState call inside it may open the result tip at once.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            startGameBtn = view["Content/Start/Button"].GetComponent<Button>();
            unStartGo = view["Content/Start/UnButton"];
            closeBtn = view["Content/CloseButton"].GetComponent<Button>();

            AddEvent();
            Init();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
        }

        /// <summary>
        /// Closing always returns to the main racing screen with Init(false), which shows its goto
        /// button rather than its choose button.
        /// </summary>
        protected override void M_Close()
        {
            base.M_Close();
            Close();

            UIMgr.Instance.ShowUIViewNew("RacingMainUI", null).AddComponent<RacingMain_UICtrl>().Init(false);
        }

        /// <summary>
        /// The CHOOSE_RACING_CAR listener lets a car picked on RacingMain_UICtrl in choose mode
        /// flow back here. RemoveEvent must drop the same handler so a closed screen stops
        /// receiving picks.
        /// </summary>
        protected override void AddEvent()
        {
            base.AddEvent();
            startGameBtn.onClick.AddListener(OnStartGame);
            EventMgr.Instance.AddListener("CHOOSE_RACING_CAR", OnChooseCar);
            closeBtn.onClick.AddListener(M_Close);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            // RemoveAllListeners clears every click handler on these buttons, not only the ones
            // AddEvent attached.
            startGameBtn.onClick.RemoveAllListeners();
            EventMgr.Instance.RemoveListener("CHOOSE_RACING_CAR", OnChooseCar);
            closeBtn.onClick.RemoveAllListeners();
        }

        private void Init()
        {
            // The group guide runs only while isFirstGroupMatch is false, and GroupGuild is handed
            // this controller.
            if (!GameDataMgr.Instance.playerData.guideData.isFirstGroupMatch)
            {
                GuideMgr.Instance.DoGuide(GUIDE_TYPE.GroupMatch, false);
                GuideMgr.Instance.guideGo.GetComponent<GroupMatchGuide>().GroupGuild(this);
            }

            GameDataMgr.Instance.playerData.currentRacing = RacingType.GROUP_RACING;
            // Teamers are built only when player is null. Reopening the screen while player exists
            // keeps the current groups, rankings and scores.
            if (GameDataMgr.Instance.groupMatchData.player == null)
            {
                GameDataMgr.Instance.groupMatchData.InitTeamers();
            }

            carInfoComponent.Init(GameDataMgr.Instance.groupMatchData.player.carIndex);
            // The tables are filled before CheckState, so they are populated even when the result
            // tip opens on top.
            UpdateStartGame();
            InitTeamers();
            CheckState();
        }

        private void CheckState()
        {
            // With currentOpponent at 8 or more the result branch runs; at 7 or below the method
            // does nothing and the screen waits for the next race.
            if (GameDataMgr.Instance.groupMatchData.currentOpponent > 7)
            {
                string tip;
                string titleStr;
                Action call = null;
                // Rankings 1 to 4 take the knockout path. Ranking 4 gets no assistant reward,
                // because that needs a ranking below 4. Only ranking 1 also gets achievement 1 and
                // sets isAchievementID8, which KnockoutRacing_UICtrl reads when the knockout is
                // won.
                if (GameDataMgr.Instance.groupMatchData.player.ranking <= 4)
                {
                    tip = LanMgr.Instance.GetStr("恭喜您，小组赛积分前四名，获得了淘汰赛资格。");
                    titleStr = LanMgr.Instance.GetStr("2010203005");
                    // Deferred until the tip is dismissed; it builds the knockout entrant list
                    // from the group data, which is still intact at that point.
                    call = () =>
                    {
                        GameDataMgr.Instance.playerData.currentRacing = RacingType.KNOCKOUT;
                        List<Teamer> teamers = new List<Teamer>();
                        // Takes the first four entries of each group. Groups B, C and D always add
                        // 12 between them, while group A adds only entries whose headIndex is not
                        // 0 (for example 3 when one of its first four has headIndex 0).
                        for (int i = 0; i < 4; i++)
                        {
                            //淘汰赛 除玩家外 从每个组的前四名中随机挑选16名选手     
                            if (GameDataMgr.Instance.groupMatchData.groupA[i].headIndex != 0)
                            {
                                teamers.Add(GameDataMgr.Instance.groupMatchData.groupA[i]);
                            }

                            teamers.Add(GameDataMgr.Instance.groupMatchData.groupB[i]);
                            teamers.Add(GameDataMgr.Instance.groupMatchData.groupC[i]);
                            teamers.Add(GameDataMgr.Instance.groupMatchData.groupD[i]);
                        }

                        // The list is shuffled before the player is inserted, so the player always
                        // sits at index 0 of the list given to knockoutData.
                        teamers = GameUtils.ListRandom(teamers);
                        teamers.Insert(0, GameDataMgr.Instance.groupMatchData.player);
                        GameDataMgr.Instance.knockoutData.InitTeamers(teamers);
                        UIMgr.Instance.ShowUIViewNew("RacingMatchUI", null).AddComponent<KnockoutRacing_UICtrl>();
                    };

                    if (GameDataMgr.Instance.groupMatchData.player.ranking < 4)
                    {
                        GameDataMgr.Instance.AddAssistant("127", 1L, true);
                    }
                    if (GameDataMgr.Instance.groupMatchData.player.ranking == 1)
                    {
                        GameDataMgr.Instance.AddAchievement("1", 1L, true);
                        GameDataMgr.Instance.playerData.isAchievementID8 = true;
                    }
                }
                else
                {
                    // Ranking 5 or worse stamps LastCityTime now rather than on dismissal, and the
                    // callback only reopens the main racing screen.
                    tip = LanMgr.Instance.GetStr("2010203002");
                    titleStr = LanMgr.Instance.GetStr("抱歉");
                    GameDataMgr.Instance.playerData.LastCityTime = DateTime.Now;
                    call = () =>
                    {
                        UIMgr.Instance.ShowUIViewNew("RacingMainUI", null).AddComponent<RacingMain_UICtrl>().Init(false);
                    };
                }

                // Inside the callback, call runs before groupMatchData is replaced, because the
                // knockout lambda reads player and the groups from it. Reversing the order would
                // seed the knockout from the new GroupMatchData instead.
                UIMgr.Instance.ShowUIViewNew("TipsUI", null).AddComponent<Tips_UICtrl>().Init(tip,
                    () =>
                    {
                        if (call != null)
                        {
                            call();
                        }
                        Close();
                        GameDataMgr.Instance.groupMatchData = new GroupMatchData();
                    }, titleStr);
            }
        }

        private void UpdateStartGame()
        {
            // A carIndex of -1 hides the start button and shows the placeholder; any other index
            // does the reverse. The activeSelf checks only skip redundant SetActive calls.
            if (GameDataMgr.Instance.groupMatchData.player.carIndex == -1)
            {
                if (startGameBtn.gameObject.activeSelf)
                {
                    startGameBtn.gameObject.SetActive(false);
                }

                if (!unStartGo.activeSelf)
                {
                    unStartGo.SetActive(true);
                }
            }
            else
            {
                if (!startGameBtn.gameObject.activeSelf)
                {
                    startGameBtn.gameObject.SetActive(true);
                }

                if (unStartGo.activeSelf)
                {
                    unStartGo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Fills the four group tables slot by slot, with i from 0 to 7 mapped to child objects
        /// Teamer1 to Teamer8. Each group must hold at least 8 entries, or the indexing throws.
        /// </summary>
        private void InitTeamers()
        {
            //玩家小组数据显示
            Sprite playerNameBg = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/PlayerNameBG.png");
            Sprite teamerNameBg = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/TeamerNameBG.png");
            for (int i = 0; i < 8; i++)
            {
                // Only group A is checked for the entry named "You". That slot gets the player
                // background with its name text hidden. Every other A slot gets the teamer
                // background and has its name text re-enabled and filled.
                if (GameDataMgr.Instance.groupMatchData.groupA[i].name == "You")
                {
                    view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}", i + 1)]
                        .GetComponent<Image>().overrideSprite = playerNameBg;
                    if (view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}/NameText", i + 1)]
                        .activeSelf)
                    {
                        view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}/NameText", i + 1)]
                            .SetActive(false);
                    }
                }
                else
                {
                    view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}", i + 1)]
                        .GetComponent<Image>().overrideSprite = teamerNameBg;
                    if (!view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}/NameText", i + 1)]
                        .activeSelf)
                    {
                        view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}/NameText", i + 1)]
                            .SetActive(true);
                    }


                    view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}/NameText", i + 1)]
                            .GetComponent<Text>().text =
                        GameDataMgr.Instance.groupMatchData.groupA[i].name;
                }


                // Groups B to D only get their name text set; their backgrounds and name
                // visibility are left as the view has them.
                view[string.Format("Content/Group/Viewport/Content/GroupB/Teamers/Teamer{0}/NameText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupB[i].name;
                view[string.Format("Content/Group/Viewport/Content/GroupC/Teamers/Teamer{0}/NameText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupC[i].name;
                view[string.Format("Content/Group/Viewport/Content/GroupD/Teamers/Teamer{0}/NameText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupD[i].name;

                //排名
                view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}/RankingText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupA[i].ranking.ToString();
                view[string.Format("Content/Group/Viewport/Content/GroupB/Teamers/Teamer{0}/RankingText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupB[i].ranking.ToString();
                view[string.Format("Content/Group/Viewport/Content/GroupC/Teamers/Teamer{0}/RankingText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupC[i].ranking.ToString();
                view[string.Format("Content/Group/Viewport/Content/GroupD/Teamers/Teamer{0}/RankingText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupD[i].ranking.ToString();

                //积分
                view[string.Format("Content/Group/Viewport/Content/GroupA/Teamers/Teamer{0}/ScoreText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupA[i].score.ToString();
                view[string.Format("Content/Group/Viewport/Content/GroupB/Teamers/Teamer{0}/ScoreText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupB[i].score.ToString();
                view[string.Format("Content/Group/Viewport/Content/GroupC/Teamers/Teamer{0}/ScoreText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupC[i].score.ToString();
                view[string.Format("Content/Group/Viewport/Content/GroupD/Teamers/Teamer{0}/ScoreText", i + 1)]
                        .GetComponent<Text>().text =
                    GameDataMgr.Instance.groupMatchData.groupD[i].score.ToString();
            }
        }

        /// <summary>
        /// ReadyRace is handed to Close as a callback rather than called directly on click.
        /// </summary>
        private void OnStartGame()
        {
            Close(() =>
            {
                RacingMgr.Instance.racingCtrl.ReadyRace();
            });
        }

        private void OnChooseCar(string evt, object obj)
        {
            // obj must box an int, or the cast throws InvalidCastException.
            int index = (int)obj;
            carInfoComponent.Init(index);
            // The player's carIndex is written before UpdateStartGame reads it and before
            // SetTeamerCar runs.
            GameDataMgr.Instance.groupMatchData.player.carIndex = index;

            UpdateStartGame();
            GameDataMgr.Instance.groupMatchData.SetTeamerCar();
        }
    }
}
