/*
 * Runs the restaurant and its display of collected cars. Income arrives through the ADD_REST_MONEY
 * event, is stored in the persisted restData, and is paid out by GetMoney. The income per event
 * and its bonus depend on how many autoguideDatas entries are shown, with each entry paired to the
 * autoGuideConfigs entry at the same index. Awake lays out one slot per config in a three-row grid
 * and places models for shown cars. AddRestBookShow animates the cars listed in lockCarList into
 * their slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    //餐厅
    public class RestCtrl : MonoBehaviour
    {
        public GameObject moneyIcon;
        public Transform trans;
        /// <summary>
        /// Holds zero-based autoGuideConfigs indices of the cars to reveal. AddRestBookShow sorts
        /// the list in place and sets it to null after the reveal.
        /// </summary>
        public List<int> lockCarList;

        private void Awake()
        {
            moneyIcon = transform.Find("Rest_Gold_3D").gameObject;
            trans = transform.Find("carBookTrans");
            EventMgr.Instance.AddListener("ADD_REST_MONEY", OnAddRestMoney);
  
            bool b1 = GameUtils.Compare(GameDataMgr.Instance.playerData.restData.money, new List<int> { 1 });
            moneyIcon.gameObject.SetActive(b1);
            InitRestBookShow();
        }

        /// <summary>
        /// Unsubscribes the handler registered in Awake, so that money events stop reaching this
        /// object once it is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            EventMgr.Instance.RemoveListener("ADD_REST_MONEY", OnAddRestMoney);
        }

        void InitRestBookShow()
        {
            foreach (AutoGuideConfig config in GameDataMgr.Instance.autoGuideConfigs)
            {
                Transform fatherTran = transform.Find("bookParent/bookCar_" + config.id).transform;
                // int.Parse requires every config id to be a plain integer, and id - 1 must be a
                // valid index into autoguideDatas.
                int bookIndex = int.Parse(config.id);
                // Slot layout comes from the numeric id. Ids 1 to 9 fill the front row at x = -4 +
                // 2.27 * (id - 1), so id 9 sits at 14.16. Ids 10 to 13 use id - 5 on the second
                // row, which places id 10 at 7.35. Higher ids use id - 9 on a third row, so id 14
                // also starts at 7.35.
                if (bookIndex <= 9)
                {
                    fatherTran.transform.localPosition = new Vector3(-4f + 2.27f * (bookIndex - 1), 0, 0);
                }
                else if (bookIndex > 9 && bookIndex <= 13)
                {
                    fatherTran.transform.localPosition = new Vector3(-4f + 2.27f * (bookIndex - 5), 0, -3.7f);
                }
                else
                {
                    fatherTran.transform.localPosition = new Vector3(-4f + 2.27f * (bookIndex - 9), 0, -7.4f);
                }

                // A model is placed only when popularity meets the car's requirement and its saved
                // entry is marked shown; otherwise the slot stays empty.
                if (GameDataMgr.Instance.popularity >= config.NeedPopularity)
                {
                    //存在
                    if (GameDataMgr.Instance.playerData.autoguideDatas[int.Parse(config.id) - 1].isShow)
                    {
                        string path = "GamePrefabs/CarPrefabs/" + config.ModelName + ".prefab";
                        GameObject obj = Instantiate(ResMgr.Instance.GetAssetCache<GameObject>(path));
                        obj.transform.SetParent(fatherTran.transform, false);
                        obj.transform.localPosition = Vector3.zero;
                    }
                }
                
            }
        }

        public void AddRestBookShow()
        {
            if (lockCarList != null && lockCarList.Count > 0)
            {
                lockCarList.Sort();
                // The camera targets the slot of the highest listed index, and slot ids are index
                // + 1. For example, a list of 4 and 2 sorts to 2, 4, and the camera moves to
                // bookCar_5.
                Vector3 v = WorkSpaceMgr.Instance.GetWorkSpace("Rest/bookParent/bookCar_" + (lockCarList[lockCarList.Count - 1] + 1).ToString()).transform.position;
                GameMgr.Instance.cameraCtrl.MoveTo(v
                , 0.5f
                , () =>
                {
                    List<GameObject> objList = new List<GameObject>();
                    foreach (int index in lockCarList)
                    {
                        AutoGuideConfig config = GameDataMgr.Instance.autoGuideConfigs[index];
                        Transform fatherTran = GameObject.Find("Rest/bookParent/bookCar_" + config.id).transform;
                        string path = "Effects/Parking_Completed.prefab";
                        GameObject effGo = GameObject.Instantiate(ResMgr.Instance.GetAssetCache<GameObject>(path));
                        effGo.name = "effect";
                        effGo.transform.SetParent(fatherTran.transform, false);
                        effGo.transform.localPosition = Vector3.zero;
                        effGo.SetActive(true);
                        objList.Add(effGo);
                    }
                    // After one second the timer removes the effects, places each car's model in
                    // its slot, removes its own showCar entry and clears lockCarList. A later call
                    // then does nothing until the list is set again.
                    Timer timer = new Timer(1f, () =>
                    {
                        foreach (GameObject go in objList)
                        {
                            GameObject.Destroy(go);
                        }
                        objList = null;
                        foreach (int index in lockCarList)
                        {
                            AutoGuideConfig config = GameDataMgr.Instance.autoGuideConfigs[index];
                            Transform fatherTran = GameObject.Find("Rest/bookParent/bookCar_" + config.id).transform;
                            string path = "GamePrefabs/CarPrefabs/" + config.ModelName + ".prefab";
                            GameObject obj = Instantiate(ResMgr.Instance.GetAssetCache<GameObject>(path));
                            obj.transform.SetParent(fatherTran.transform, false);
                            obj.transform.localPosition = Vector3.zero;
                        }
                        TimerManager.Instance.RemoveTimer("showCar");
                        lockCarList = null;
                    });
                    TimerManager.Instance.AddTimer("showCar", timer);
                }
                , 0f);
            }
        }

        void OnAddRestMoney(string evt, object obj)
        {
            int num = -1;
            float p = 1f; //加成比例
            // num counts shown entries starting from -1, which gives a zero-based index into
            // restConfigs. p adds each shown car's AddProfit percent: three shown cars with 5, 10
            // and 20 give num 2 and p 1.35. At least one entry must be shown for num to be a valid
            // index.
            for (int i = 0;i < GameDataMgr.Instance.playerData.autoguideDatas.Count;i++)
            {
                if (GameDataMgr.Instance.playerData.autoguideDatas[i].isShow)
                {
                    num++;
                    p += (GameDataMgr.Instance.autoGuideConfigs[i].AddProfit / 100f);
                }
            }
            List<int> m = GameUtils.Mult(GameUtils.StrToList(GameDataMgr.Instance.restConfigs[num].GetMoney), p);
            GameDataMgr.Instance.playerData.restData.money = GameUtils.Add(GameDataMgr.Instance.playerData.restData.money, m);
            if (!moneyIcon.activeSelf)
            {
                moneyIcon.SetActive(true);
            }
        }

        public void GetMoney()
        {
            // The restaurant bonus multiplies the whole stored amount at collection. After the
            // payout is displayed, the stored value is reset to a list holding 0 and daily task 4
            // is advanced.
            GameDataMgr.Instance.playerData.restData.money = GameUtils.Mult(GameDataMgr.Instance.playerData.restData.money, 1 + GameDataMgr.Instance.diamondRestRevenue);
            GameDataMgr.Instance.myMoney = GameUtils.Add(GameDataMgr.Instance.myMoney, GameDataMgr.Instance.playerData.restData.money);
            GetMoneyUIItem item = GameMgr.Instance.gamePool.GetUIItem("GetMoneyUIItem", true).AddComponent<GetMoneyUIItem>();
            item.Init(moneyIcon.transform.Find("Gold"), GameUtils.ListToStr(GameDataMgr.Instance.playerData.restData.money), true);
            GameMgr.Instance.gamePool.PlayCollectMoney(moneyIcon.transform.Find("Gold").position);
            GameDataMgr.Instance.playerData.restData.money = new List<int> { 0 };
            moneyIcon.SetActive(false);
            GameDataMgr.Instance.AddDaily("4");
            SoundMgr.Instance.PlaySound("Sounds/RES_GoldCoins.wav");
        }

        public void MoveToThis()
        {
            GameMgr.Instance.cameraCtrl.MoveTo(trans.position, 0.5f);
        }

    }
}
