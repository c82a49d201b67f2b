/*
 * Runs the gas station: it switches between locked and unlocked scene objects, accrues income in
 * the persisted gasStationData while unlocked, pays it out on collection, and sends customer cars
 * to two pumps. Income gains one GameUtils list amount per getMoneyTime seconds, up to a
 * stage-based tick cap that only GetMoney lifts. Unlock starts two independent car loops, one per
 * pump. Each loop runs CarToGasN, then CreateCar with that pump index, then LeaveGas, which
 * restarts the matching CarToGasN.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    //加油站
    public class GasStationCtrl : SpecialBuildBase
    {

        /// <summary>
        /// All three fields found here are used by both branches, so the Find calls come first. An
        /// unlocked station goes through Unlock to begin timing and both car loops.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            unlockNeedPopularity = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.GASSTATION];
            moneyIcon = transform.Find("Gas_Gold_3D").gameObject;
            buildCollider = gameObject.GetComponent<BoxCollider>();
            addBuildGo = transform.Find("Gas_Add_Build").gameObject;

            isUnlock = GameDataMgr.Instance.playerData.gasStationData.isUnlock;

            if (!GameDataMgr.Instance.playerData.gasStationData.isUnlock)
            {
                GameMgr.Instance.sceneMgr.GetScene("GasStation/Lock").SetActive(true);
                GameMgr.Instance.sceneMgr.GetScene("GasStation/Unlock").SetActive(false);

                moneyIcon.SetActive(false);
                buildCollider.enabled = false;
                addBuildGo.SetActive(true);
            }
            else
            {
                Unlock();
            }
        }

        /// <summary>
        /// Setting the persisted flag immediately lets Update accrue during the base class's 0.5
        /// second delay before Unlock. The station's guide entry is removed when a guide manager
        /// exists.
        /// </summary>
        public override void OnUnlock()
        {
            base.OnUnlock();
            GameDataMgr.Instance.playerData.gasStationData.isUnlock = true;
            if (GuideMgr.Instance != null)
            {
                GuideMgr.Instance.RemoveGuide(GUIDE_TYPE.GASSTATION);
            }
        }

        protected override void Unlock()
        {
            base.Unlock();
            GameMgr.Instance.sceneMgr.GetScene("GasStation/Lock").SetActive(false);
            GameMgr.Instance.sceneMgr.GetScene("GasStation/Unlock").SetActive(true);
            // On load, icon visibility follows GameUtils.Compare of the stored amount against a
            // list holding 1, so income that is already stored shows before the next tick.
            moneyIcon.SetActive(GameUtils.Compare(GameDataMgr.Instance.playerData.gasStationData.money, new List<int> { 1 }));
            nowTime = 0f;
            getMoneyTime = 10f;
            ILRuntimeWrapper.Instance.DoCoroutine(CarToGas1());
            ILRuntimeWrapper.Instance.DoCoroutine(CarToGas2());
        }

        public override void GetMoney()
        {
            base.GetMoney();
            // The bonus applies once, at collection, to the whole stored pile; for example, the
            // pile is multiplied by 1.1 when diamondGasRevenue is 0.1.
            GameDataMgr.Instance.playerData.gasStationData.money = GameUtils.Mult(GameDataMgr.Instance.playerData.gasStationData.money, 1 + GameDataMgr.Instance.diamondGasRevenue);
            GameDataMgr.Instance.myMoney = GameUtils.Add(GameDataMgr.Instance.myMoney, GameDataMgr.Instance.playerData.gasStationData.money);
            GetMoneyUIItem item = GameMgr.Instance.gamePool.GetUIItem("GetMoneyUIItem", true).AddComponent<GetMoneyUIItem>();
            item.Init(moneyIcon.transform.Find("Gold"), GameUtils.ListToStr(GameDataMgr.Instance.playerData.gasStationData.money),true);
            GameMgr.Instance.gamePool.PlayCollectMoney(moneyIcon.transform.Find("Gold").position);
            GameDataMgr.Instance.playerData.gasStationData.money = new List<int> { 0 };
            moneyIcon.SetActive(false);
            // gameTime returns to 0 so that Update can accrue again after it has reached the cap.
            gameTime = 0;
            GameDataMgr.Instance.AddMission("31", 1, true);

        }

        void Update()
        {
            if (!GameDataMgr.Instance.playerData.gasStationData.isUnlock)
            {
                return;
            }
            // Caps accrual at (Stage + 1) * 5 * 6 ticks. Stage 1 allows 60 ticks, about 600
            // seconds at the 10 second interval, after which nothing accrues until collection.
            if (gameTime >= (GameDataMgr.Instance.gasStationConfigs[GameDataMgr.Instance.playerData.gasStationData.levelIndex].Stage + 1) * 5 * 6)
            {
                return;
            }
            nowTime += Time.deltaTime;
            if (nowTime >= getMoneyTime)
            {
                gameTime++;
                nowTime = 0;
                // Each tick adds the current level's GetMoney string, parsed to list form. The
                // icon reappears on the first tick after a collection has hidden it.
                GameDataMgr.Instance.playerData.gasStationData.money = GameUtils.Add(GameDataMgr.Instance.playerData.gasStationData.money,GameUtils.StrToList(GameDataMgr.Instance.gasStationConfigs[GameDataMgr.Instance.playerData.gasStationData.levelIndex].GetMoney));
                if (!moneyIcon.activeSelf)
                {
                    moneyIcon.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Each pump loop waits a random 3 to 7 seconds and queues its car through the special car
        /// manager. Leaving the MAIN state ends the loop for that pump.
        /// </summary>
        IEnumerator CarToGas1()
        {
            yield return new WaitForSeconds(Random.Range(3f, 7f));
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            GameMgr.Instance.specialCarMgr.AddCarAction(
                () =>
                {
                    CreateCar(1);
                }
                );
        }

        IEnumerator CarToGas2()
        {
            yield return new WaitForSeconds(Random.Range(3f, 7f));
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            GameMgr.Instance.specialCarMgr.AddCarAction(
                () =>
                {
                    CreateCar(2);
                }
                );
        }

        /// <summary>
        /// pathIndex selects the pump by building the path names, so index 1 drives through
        /// gas_in_1. On arrival the car is turned to a yaw of 90 degrees and LeaveGas starts with
        /// the same index.
        /// </summary>
        void CreateCar(int pathIndex)
        {
            CarNPCCtrl car = GameMgr.Instance.gamePool.GetCar(GameDataMgr.Instance.carNames[Random.Range(0, GameDataMgr.Instance.carNames.Count)]).AddComponent<CarNPCCtrl>();
            car.transform.position = GameMgr.Instance.FindCarPath("left_start").transform.GetChild(0).position;
            PathData data = new PathData();
            data.pathGo.Add(GameMgr.Instance.FindCarPath("left_start"));
            data.pathGo.Add(GameMgr.Instance.FindCarPath("gas_in_" + pathIndex));
            data.callAction = () =>
            {
                ILRuntimeWrapper.Instance.DoCoroutine(LeaveGas(car, pathIndex));
                car.transform.eulerAngles = new Vector3(0, 90f, 0);
            };
            car.StartMove(data);
        }

        IEnumerator LeaveGas(CarNPCCtrl car, int index)
        {
            yield return new WaitForSeconds(Random.Range(3f, 7f));
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            PathData data = new PathData();
            data.pathGo.Add(GameMgr.Instance.FindCarPath("gas_out_" + index));
            data.pathGo.Add(GameMgr.Instance.FindCarPath("right_end"));
            data.callAction = () =>
            {
                GameMgr.Instance.gamePool.RecoveryNPCCar(car.gameObject);
            };
            car.StartMove(data);
            // Each index restarts only its own pump's loop. Any index other than 1 or 2 starts
            // nothing, and that loop ends.
            switch(index)
            {
                case 1:
                    ILRuntimeWrapper.Instance.DoCoroutine(CarToGas1());
                    break;
                case 2:
                    ILRuntimeWrapper.Instance.DoCoroutine(CarToGas2());
                    break;
            }
        }
    }
}
