/*
 * Runs the auto-parts market: it switches between locked and unlocked scene objects, accrues
 * income in the persisted autoPartsMarketData while unlocked, pays it out on collection, and
 * drives customer cars in and out. Income is a List<int> amount combined through GameUtils, and it
 * gains one tick every getMoneyTime seconds up to a stage-based cap. Unlock starts a car loop that
 * renews itself: CarToMarket queues CreateCar, the car's arrival starts LeaveMarket, and
 * LeaveMarket starts CarToMarket again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    //汽车配件超市
    public class MarketCtrl : SpecialBuildBase
    {


        /// <summary>
        /// The Find calls must succeed before the branch, because both paths use addBuildGo and the
        /// collider. An already unlocked market goes through Unlock, which starts income timing and
        /// the car loop.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            unlockNeedPopularity = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.MARKET];
            buildCollider = gameObject.GetComponent<BoxCollider>();
            addBuildGo = transform.Find("Market_Add_Build").gameObject;
            moneyIcon = transform.Find("Market_Gold_3D").gameObject;

            isUnlock = GameDataMgr.Instance.playerData.autoPartsMarketData.isUnlock;

            if (!GameDataMgr.Instance.playerData.autoPartsMarketData.isUnlock)
            {
                GameMgr.Instance.sceneMgr.GetScene("AutoParts_Supermarket/Lock").SetActive(true);
                GameMgr.Instance.sceneMgr.GetScene("AutoParts_Supermarket/Unlock").SetActive(false);

                moneyIcon.SetActive(false);
                buildCollider.enabled = false;
                addBuildGo.SetActive(true);
            }
            else
            {
                Unlock();
            }
        }

        public override void GetMoney()
        {
            base.GetMoney();
            // The revenue bonus scales the whole stored pile once, at collection, and not on each
            // tick: with a bonus of 0.2 the pile is multiplied by 1.2 before it is added to the
            // player's money.
            GameDataMgr.Instance.playerData.autoPartsMarketData.money = GameUtils.Mult(GameDataMgr.Instance.playerData.autoPartsMarketData.money, 1 + GameDataMgr.Instance.diamondMarketRevenue);
            GameDataMgr.Instance.myMoney = GameUtils.Add(GameDataMgr.Instance.myMoney, GameDataMgr.Instance.playerData.autoPartsMarketData.money);
            GetMoneyUIItem item = GameMgr.Instance.gamePool.GetUIItem("GetMoneyUIItem", true).AddComponent<GetMoneyUIItem>();
            item.Init(moneyIcon.transform.Find("Gold"), GameUtils.ListToStr(GameDataMgr.Instance.playerData.autoPartsMarketData.money), true);
            GameMgr.Instance.gamePool.PlayCollectMoney(moneyIcon.transform.Find("Gold").position);
            GameDataMgr.Instance.playerData.autoPartsMarketData.money = new List<int> { 0 };
            moneyIcon.SetActive(false);
            // Resetting gameTime lets Update resume the accrual that the tick cap had stopped.
            gameTime = 0;
            GameDataMgr.Instance.AddMission("30", 1, true);
        }

        void Update()
        {
            if (!GameDataMgr.Instance.playerData.autoPartsMarketData.isUnlock)
            {
                return;
            }
            // Stops accrual after (Stage + 1) * 30 ticks until GetMoney resets gameTime. At the 10
            // second interval, Stage 0 caps at 30 ticks, about 300 seconds, and Stage 2 caps at 90
            // ticks.
            if (gameTime >= (GameDataMgr.Instance.autoPartsMarketConfigs[GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex].Stage + 1) * 5 * 6)
            {
                return;
            }
            nowTime += Time.deltaTime;
            if (nowTime >= getMoneyTime)
            {
                gameTime++;
                nowTime = 0;
                GameDataMgr.Instance.playerData.autoPartsMarketData.money = GameUtils.Add(GameDataMgr.Instance.playerData.autoPartsMarketData.money, GameUtils.StrToList(GameDataMgr.Instance.autoPartsMarketConfigs[GameDataMgr.Instance.playerData.autoPartsMarketData.levelIndex].GetMoney));
                if (!moneyIcon.activeSelf)
                {
                    moneyIcon.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Waits 3 to 7 seconds, then queues CreateCar with the special car manager. If the game
        /// has left the MAIN state, the loop stops here and this class does not restart it.
        /// </summary>
        IEnumerator CarToMarket()
        {
            yield return new WaitForSeconds(Random.Range(3f, 7f));
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            GameMgr.Instance.specialCarMgr.AddCarAction(
                () =>
                {
                    CreateCar();
                }
                );
        }

        /// <summary>
        /// Spawns a random pooled car at the first child of left_start, drives it through
        /// left_start and then market_in, and on arrival starts LeaveMarket for that car.
        /// </summary>
        void CreateCar()
        {
            CarNPCCtrl car = GameMgr.Instance.gamePool.GetCar(GameDataMgr.Instance.carNames[Random.Range(0, GameDataMgr.Instance.carNames.Count)]).AddComponent<CarNPCCtrl>();
            car.transform.position = GameMgr.Instance.FindCarPath("left_start").transform.GetChild(0).position;
            PathData data = new PathData();
            data.pathGo.Add(GameMgr.Instance.FindCarPath("left_start"));
            data.pathGo.Add(GameMgr.Instance.FindCarPath("market_in"));
            data.callAction = () =>
            {
                ILRuntimeWrapper.Instance.DoCoroutine(LeaveMarket(car));
            };
            car.StartMove(data);
        }

        IEnumerator LeaveMarket(CarNPCCtrl car)
        {
            yield return new WaitForSeconds(Random.Range(3f, 7f));
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            PathData data = new PathData();
            data.pathGo.Add(GameMgr.Instance.FindCarPath("market_out"));
            data.pathGo.Add(GameMgr.Instance.FindCarPath("right_end"));
            data.callAction = () =>
            {
                GameMgr.Instance.gamePool.RecoveryNPCCar(car.gameObject);
            };
            car.StartMove(data);
            // The next arrival is queued only after this car departs, so each loop has one car in
            // flight at a time.
            ILRuntimeWrapper.Instance.DoCoroutine(CarToMarket());
        }

        /// <summary>
        /// The persisted flag is set at once, so Update starts accruing while the base class's
        /// delayed Unlock is still pending. The market's guide entry is removed when a guide
        /// manager exists.
        /// </summary>
        public override void OnUnlock()
        {
            base.OnUnlock();
            GameDataMgr.Instance.playerData.autoPartsMarketData.isUnlock = true;
            if (GuideMgr.Instance != null)
            {
                GuideMgr.Instance.RemoveGuide(GUIDE_TYPE.MARKET);
            }
        }

        protected override void Unlock()
        {
            base.Unlock();
            GameMgr.Instance.sceneMgr.GetScene("AutoParts_Supermarket/Lock").SetActive(false);
            GameMgr.Instance.sceneMgr.GetScene("AutoParts_Supermarket/Unlock").SetActive(true);
            moneyIcon.SetActive(GameUtils.Compare(GameDataMgr.Instance.playerData.autoPartsMarketData.money, new List<int> { 1 }));
            nowTime = 0f;
            getMoneyTime = 10f;
            ILRuntimeWrapper.Instance.DoCoroutine(CarToMarket());
        }
    }
}
