/*
 * Sets up a racing session when its object wakes: the first instance becomes the static Instance,
 * sets the game state to racing, reuses or creates the pool object, spawns the waypoint and track
 * prefabs, and adds a RacingCtrl. After that it looks up waypoints, passes race readiness on to
 * RacingCtrl, and repairs cars by charging money against each car's configured price and state
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class RacingMgr : MonoBehaviour
    {
        public static RacingMgr Instance;
        public Transform racingWaypoint;
        public RacingCtrl racingCtrl;

        public GamePool gamePool;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                // A second instance removes only this component, not its GameObject, and never
                // runs Init.
                Destroy(this);
                return;
            }
            GameDataMgr.Instance.gameState = GameState.RACING;
            Init();
        }

        void Init()
        {
            var obj = GameObject.Find("GameObjPool");
            if (obj == null)
            {
                obj = new GameObject("GameObjPool");
            }

            // A GamePool component is added even when the GameObjPool object was found rather than
            // created.
            gamePool = obj.AddComponent<HotFix_Project.GamePool>(); 
            var racingWaypointPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/RacingWaypoint.prefab");
            // The waypoint prefab is parented under this manager, which is where FindPath
            // searches.
            racingWaypoint = GameObject.Instantiate(racingWaypointPrefab, this.transform).transform;
            racingCtrl = this.gameObject.AddComponent<RacingCtrl>();

            var prefabs = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/Scenes_RacingTrack.prefab");
            GameObject.Instantiate(prefabs);
        }

        public GameObject FindPath(string pathName)
        {
            // Transform.Find returns null for a missing child, so an unknown pathName throws when
            // .gameObject is read.
            return racingWaypoint.Find(pathName).gameObject;
        }

        public void ReadyRace()
        {
            racingCtrl.ReadyRace();
        }

        //根据车辆id修复车辆，完成任务
        public bool RepairCar(int carIndex)
        {
            var idx = carIndex;
            var needMoney = RepairMoney(idx);

            // A zero cost, as when stateValue is already 100, returns false without charging
            // anything.
            if (needMoney <= 0) return false;

            if (!GameUtils.Compare(GameDataMgr.Instance.myMoney, GameUtils.NumToList(needMoney)))
            {
                //部分修理价钱
                var _money = GameUtils.ListToNum(GameDataMgr.Instance.myMoney);
                var repairOneMoney = RepairMoneyOne(idx);

                if (_money < repairOneMoney)
                {
                    UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000002")); //金额不足

                    return false;
                }

                // Example: Price 10 and stateValue 60 give needMoney 400; with 200 money, value is
                // 0.5, state_Value is floor(40 * 0.5) = 20, stateValue becomes 80, and 200 - 10 *
                // 20 = 0 money remains.
                float value = (float)_money / (float)needMoney;

                int state_Value = Mathf.FloorToInt((100 - GameDataMgr.Instance.playerData.carLevelUpDatas[idx].stateValue) * value); 

                GameDataMgr.Instance.playerData.carLevelUpDatas[idx].stateValue += state_Value;

                long reMoney = _money - (repairOneMoney * state_Value); 

                GameDataMgr.Instance.myMoney = GameUtils.NumToList(reMoney);
            }
            else
            {
                GameDataMgr.Instance.myMoney = GameUtils.Sub(GameDataMgr.Instance.myMoney, GameUtils.NumToList(needMoney));

                GameDataMgr.Instance.playerData.carLevelUpDatas[idx].stateValue = 100;

                GameDataMgr.Instance.SavePlayerData();
            }

            GameDataMgr.Instance.AddMission("17", 1);

            return true;
        }

        public long RepairMoney(int carIndex)
        {
            // The full cost is the per-point price multiplied by the points missing from 100.
            return long.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].Price) * (100 - GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue);
        }

        private long RepairMoneyOne(int carIndex)
        {
            return long.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].Price);
        }
    }
}
