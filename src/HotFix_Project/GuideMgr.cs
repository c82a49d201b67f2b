/*
 * Runs the tutorial guides as a singleton component. It listens for popularity and money updates
 * and queues guide types in the player's guide data once their popularity or money thresholds are
 * met. It then starts the guide at the head of that queue when no guide is running and both UI
 * containers are empty. Starting a guide sets isGuiding, asks UIMgr for a guide object and
 * attaches the matching guide component. CloseGuide removes a finished type from the queue, clears
 * isGuiding and can start the next one. The queue lives in GameDataMgr's playerData, not in the
 * guideTypes field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace HotFix_Project
{
    public class GuideMgr :UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Set by the first GuideMgr to run Awake, and used as the global access point.
        /// </summary>
        public static GuideMgr Instance;
        public List<GUIDE_TYPE> guideTypes;
        /// <summary>
        /// While true, the parameterless DoGuide and CheckMoneyGuide start nothing new; only
        /// CloseGuide sets it back to false.
        /// </summary>
        public bool isGuiding;
        /// <summary>
        /// Holds the object returned by UIMgr.Guide() for the current guide; each DoGuideByType
        /// call replaces it with a new one.
        /// </summary>
        public UnityEngine.GameObject guideGo;

        void Awake()
        {
            // The first instance becomes the singleton; any later one has this component
            // destroyed.
            if (Instance == null)
            {
                Instance = this;
            }else
            {
                Destroy(this);
            }
            guideTypes = new List<GUIDE_TYPE>();
            // The start-game check runs once here; the listeners below use the two-parameter
            // overload, which checks the money and popularity guides instead.
            CheckGuide();

            EventMgr.Instance.AddListener("UPDATE_POPULARITY", CheckGuide);
            EventMgr.Instance.AddListener("UPDATE_MONEY", CheckGuide);
        }

        /// <summary>
        /// Unregisters the same two handlers that Awake registered, so events raised later do not
        /// reach this component.
        /// </summary>
        void OnDestroy()
        {
            EventMgr.Instance.RemoveListener("UPDATE_POPULARITY", CheckGuide);
            EventMgr.Instance.RemoveListener("UPDATE_MONEY", CheckGuide);
        }

        /// <summary>
        /// Event handler for both update events; the event name and payload are ignored.
        /// CheckMoneyGuide goes first, so if it starts the paint guide, isGuiding blocks the
        /// DoGuide call at the end of ChecPopularitykGuide.
        /// </summary>
        void CheckGuide(string evt, object obj)
        {
            CheckMoneyGuide();
            ChecPopularitykGuide();
        }

        void CheckGuide()
        {
            // With isContains false, START_GAME runs even though it is not in the queue and
            // regardless of isGuiding. It goes through GameUtils.DelayCall with a delay of 0
            // rather than being called directly.
            if (!GameDataMgr.Instance.playerData.guideData.isStart)
            {
                GameUtils.DelayCall(()=> {
                    DoGuide(GUIDE_TYPE.START_GAME, false);
                },0);
            }
        }

        public void CheckMoneyGuide()
        {
            // Paint unlock is guided immediately when it is not yet unlocked and popularity
            // reaches the paint threshold. The money must also pass GameUtils.Compare against the
            // paint cost converted by NumToList, no guide may be running, and no child may sit
            // under UIContent or OffLineContent.
            if (!GameDataMgr.Instance.playerData.guideData.isUnlockPaint &&
                GameDataMgr.Instance.popularity>= GameDataMgr.Instance.unlockSpaceNeedPopularity[SERVICE_TYPE.PAINT] &&
                GameUtils.Compare(GameDataMgr.Instance.myMoney , GameUtils.NumToList(GameDataMgr.Instance.unlockSpaceNeedMoney[SERVICE_TYPE.PAINT]) )&&
                !isGuiding && UIMgr.Instance.UIContent.transform.childCount == 0 && UIMgr.Instance.OffLineContent.transform.childCount == 0)
            {
                // Started directly rather than queued, so it runs ahead of anything already in the
                // queue.
                DoGuide(GUIDE_TYPE.UNLOCK_PAINT, false);
            }
        }

        public void ChecPopularitykGuide()
        {
            // Each block below applies one rule: if the feature's flag is unset and popularity has
            // reached its threshold, the matching type is appended to the end of the queue. The
            // Contains check keeps each type in the queue at most once.
            if (!GameDataMgr.Instance.playerData.guideData.isWorker &&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.WORKER])
            {
                if(!GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(GUIDE_TYPE.WORKER))
                {
                    GameDataMgr.Instance.playerData.guideData.guideTYPEs.Add(GUIDE_TYPE.WORKER);
                }
            }

            if (!GameDataMgr.Instance.playerData.guideData.isAD &&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.AD])
            {
                if (!GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(GUIDE_TYPE.AD))
                {
                    GameDataMgr.Instance.playerData.guideData.guideTYPEs.Add(GUIDE_TYPE.AD);
                }
            }

            if (!GameDataMgr.Instance.playerData.guideData.isPassengerFlow &&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.PASSENGERFLOW])
            {
                if (!GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(GUIDE_TYPE.PASSENGERFLOW))
                {
                    GameDataMgr.Instance.playerData.guideData.guideTYPEs.Add(GUIDE_TYPE.PASSENGERFLOW);
                }
            }

            if (!GameDataMgr.Instance.playerData.guideData.isMarket &&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.MARKET])
            {
                if (!GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(GUIDE_TYPE.MARKET))
                {
                    GameDataMgr.Instance.playerData.guideData.guideTYPEs.Add(GUIDE_TYPE.MARKET);
                }
            }

            if (!GameDataMgr.Instance.playerData.guideData.isRacing &&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.RACING])
            {
                if (!GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(GUIDE_TYPE.RACING_UNLOCK))
                {
                    GameDataMgr.Instance.playerData.guideData.guideTYPEs.Add(GUIDE_TYPE.RACING_UNLOCK);
                }
            }


            if (!GameDataMgr.Instance.playerData.guideData.isGasStation &&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.GASSTATION])
            {
                if (!GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(GUIDE_TYPE.GASSTATION))
                {
                    GameDataMgr.Instance.playerData.guideData.guideTYPEs.Add(GUIDE_TYPE.GASSTATION);
                }
            }


            if (!GameDataMgr.Instance.playerData.guideData.isUnlockUsedCarMarket &&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.USEDCAR_MARKET])
            {
                if (!GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(GUIDE_TYPE.UNLOCK_USEDCARMARKET))
                {
                    GameDataMgr.Instance.playerData.guideData.guideTYPEs.Add(GUIDE_TYPE.UNLOCK_USEDCARMARKET);
                }
            }

            // The same paint condition as CheckMoneyGuide, minus the isGuiding and UI checks, so
            // the type is queued when a guide is already running.
            if (!GameDataMgr.Instance.playerData.guideData.isUnlockPaint &&
                !GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(GUIDE_TYPE.UNLOCK_PAINT)&&
                GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpaceNeedPopularity[SERVICE_TYPE.PAINT] &&
                GameUtils.Compare(GameDataMgr.Instance.myMoney, GameUtils.NumToList(GameDataMgr.Instance.unlockSpaceNeedMoney[SERVICE_TYPE.PAINT])))
            {
                GameDataMgr.Instance.playerData.guideData.guideTYPEs.Add(GUIDE_TYPE.UNLOCK_PAINT);
            }


            // The queue is only advanced when no UI sits under either container; otherwise the
            // queued types wait for the next event or CloseGuide.
            if ( UIMgr.Instance.UIContent.transform.childCount == 0 && UIMgr.Instance.OffLineContent.transform.childCount == 0)
            {
                DoGuide();
            }
        }

        /// <summary>
        /// Inserts at index 0, so the type becomes the next one DoGuide runs; for example, queue
        /// [AD, MARKET] plus AddGuide(WORKER) gives [WORKER, AD, MARKET]. A type already queued
        /// keeps its position.
        /// </summary>
        public void AddGuide(GUIDE_TYPE _TYPE)
        {
            if (!GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(_TYPE))
            {
                GameDataMgr.Instance.playerData.guideData.guideTYPEs.Insert(0,_TYPE);
            }
        }

        public void RemoveGuide(GUIDE_TYPE _TYPE)
        {
            if (GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(_TYPE))
            {
                GameDataMgr.Instance.playerData.guideData.guideTYPEs.Remove(_TYPE);
            }
        }

        /// <summary>
        /// Runs only in GameState.MAIN, with a non-empty queue and no guide running.
        /// </summary>
        public void DoGuide()
        {
            if ( GameDataMgr.Instance.gameState == GameState.MAIN && GameDataMgr.Instance.playerData.guideData.guideTYPEs.Count>0)
            {
                if (!isGuiding)
                {
                    // The head is not removed here; it stays queued until CloseGuide is called
                    // with that type.
                    DoGuideByType(GameDataMgr.Instance.playerData.guideData.guideTYPEs[0]);
                }
            }
        }

        public void DoGuideByType(GUIDE_TYPE _TYPE)
        {
            // Set before the component is attached, so checks made while the guide starts up
            // already see a running guide.
            isGuiding = true;
            guideGo = UIMgr.Instance.Guide();
            // A type missing from this switch leaves guideGo with no guide component attached.
            switch (_TYPE)
            {
                case GUIDE_TYPE.START_GAME:
                    GuideStartGame();
                    break;
                case GUIDE_TYPE.PASSENGERFLOW:
                    GuidePassengerFlow();
                    break;
                case GUIDE_TYPE.RACING_UNLOCK:
                    GuideRacing();
                    break;
                case GUIDE_TYPE.MARKET:
                    GuideMarket();
                    break;
                case GUIDE_TYPE.UNLOCK_USEDCARMARKET:
                    GuideUnlockUsedCarMarket();
                    break;
                case GUIDE_TYPE.GASSTATION:
                    GuideGasStation();
                    break;
                case GUIDE_TYPE.FIRST_RACING:
                    GuideFirstRacing();
                    break;
                case GUIDE_TYPE.PLAY_RACING:
                    GuidePlayRacing();
                    break;
                case GUIDE_TYPE.UNLOCK_PAINT:
                    GuideUnlockPaint();
                    break;
                case GUIDE_TYPE.WORKER:
                    GuideWorker();
                    break;
                case GUIDE_TYPE.AD:
                    GuideAD();
                    break;
                case GUIDE_TYPE.USEDCARMARKET:
                    GuideUsedCarMarket();
                    break;
                case GUIDE_TYPE.GroupMatch:
                    GuideGroupMatch();
                    break;
            }
        }

        /// <summary>
        /// Neither branch checks isGuiding. With isContains true the type runs only if it is
        /// queued; with false it runs unconditionally.
        /// </summary>
        public void DoGuide(GUIDE_TYPE _TYPE,bool isContains = true)
        {
            if (!isContains)
            {
                DoGuideByType(_TYPE);
            }
            else
            {
                if (GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(_TYPE))
                {
                    DoGuideByType(_TYPE);
                }
            }
        }

        /// <summary>
        /// isGuiding is cleared even if the type was not queued.
        /// </summary>
        public void CloseGuide(GUIDE_TYPE _TYPE,bool isDoNextGuide = true)
        {
            isGuiding = false;
            if (GameDataMgr.Instance.playerData.guideData.guideTYPEs.Contains(_TYPE))
            {
                GameDataMgr.Instance.playerData.guideData.guideTYPEs.Remove(_TYPE);
            }
            // Only UIContent is checked here, not OffLineContent. Passing isDoNextGuide false
            // closes the guide without starting the next one.
            if (UIMgr.Instance.UIContent.transform.childCount == 0&& isDoNextGuide)
            {
                DoGuide();
            }  
        }

        /// <summary>
        /// Drops the listed types from the queue; MARKET and GroupMatch are not among them. The
        /// guide data's own ExitGuide then runs.
        /// </summary>
        public void ExitGuide()
        {
            RemoveGuide(GUIDE_TYPE.RACING_UNLOCK);
            RemoveGuide(GUIDE_TYPE.UNLOCK_USEDCARMARKET);
            RemoveGuide(GUIDE_TYPE.GASSTATION);
            RemoveGuide(GUIDE_TYPE.FIRST_RACING);
            RemoveGuide(GUIDE_TYPE.PLAY_RACING);
            RemoveGuide(GUIDE_TYPE.START_GAME);
            RemoveGuide(GUIDE_TYPE.UNLOCK_PAINT);
            RemoveGuide(GUIDE_TYPE.PASSENGERFLOW);
            RemoveGuide(GUIDE_TYPE.WORKER);
            RemoveGuide(GUIDE_TYPE.AD);
            RemoveGuide(GUIDE_TYPE.USEDCARMARKET);
            GameDataMgr.Instance.playerData.guideData.ExitGuide();
        }

        /// <summary>
        /// Waits one frame before the check, so UI opened during the current frame is counted in
        /// UIContent.
        /// </summary>
        IEnumerator IEDoGuide()
        {
            yield return null;

            if (UIMgr.Instance.UIContent.transform.childCount == 0)
            {
                DoGuide();
            }
        }

        /// <summary>
        /// Each Guide method attaches one guide component to the current guideGo; that component
        /// runs the steps of its guide.
        /// </summary>
        void GuideMarket()
        {
            guideGo.AddComponent<MarketGuide>();
        }

        void GuideGasStation()
        {
            guideGo.AddComponent<GasStationGuide>();
        }

        void GuideUnlockUsedCarMarket()
        {
            guideGo.AddComponent<UnlockUsedCarMarketGuide>();
        }

        void GuideRacing()
        {
            guideGo.AddComponent<UnlockRacingGuide>();
        }

        void GuideFirstRacing()
        {
            guideGo.AddComponent<FirstRacingGuide>();
        }

        void GuidePlayRacing()
        {
            guideGo.AddComponent<PlayRacingGuide>();
        }

        void GuideStartGame()
        {
            guideGo.AddComponent<StartGameGuide>();
        }

        void GuideUnlockPaint()
        {
            guideGo.AddComponent<UnlockPaintGuide>();
        }

        void GuidePassengerFlow()
        {
            guideGo.AddComponent<PassengerGuide>();
        }

        void GuideWorker()
        {
            guideGo.AddComponent<WorkerGuide>();
        }

        void GuideAD()
        {
            guideGo.AddComponent<ADGuide>();
        }

        void GuideUsedCarMarket()
        {
            guideGo.AddComponent<UsedCarGuide>();
        }
        void GuideGroupMatch()
        {
            guideGo.AddComponent<GroupMatchGuide>();
        }
    }
}
