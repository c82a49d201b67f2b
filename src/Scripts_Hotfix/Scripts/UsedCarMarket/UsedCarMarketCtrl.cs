/*
 * Runs the used car market building. It switches between locked and unlocked scene objects, keeps
 * a pooled chat bubble pinned to the Pos marker, opens the sell screen when the bubble is clicked,
 * and plays a departure scene when cars are sold. CHANGE_CHAT toggles the bubble, and SELLED_CARS
 * carries the sold cars' config indices. Unlike the other special buildings it accrues no income;
 * unlocking instead adds its guide and runs it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UsedCarMarketCtrl : SpecialBuildBase
    {
        //聊天框
        GameObject chat;
        Button chatBtn;
        Transform pos;
        /// <summary>
        /// Holds the running departure coroutine, so that a new sale can stop it before starting
        /// another.
        /// </summary>
        Coroutine coroutine;

        protected override void Awake()
        {
            base.Awake();
            unlockNeedPopularity = GameDataMgr.Instance.unlockSpecialNeedPopularity[GUIDE_NEED_POPULARITY.USEDCAR_MARKET];
            addBuildGo = transform.Find("UsedCarMarket_Add_Build").gameObject;
            buildCollider = gameObject.GetComponent<BoxCollider>();
            pos = transform.Find("Pos");
            // These listeners are removed in OnDestroy, along with the chat button's click
            // listeners.
            EventMgr.Instance.AddListener("CHANGE_CHAT", OnChangeChat);
            EventMgr.Instance.AddListener("SELLED_CARS", OnSelledCar);

            isUnlock = GameDataMgr.Instance.playerData.usedCarMarketData.isUnlock;

            if (!GameDataMgr.Instance.playerData.usedCarMarketData.isUnlock)
            {
                GameMgr.Instance.sceneMgr.GetScene("UsedCar/Lock").SetActive(true);
                GameMgr.Instance.sceneMgr.GetScene("UsedCar/Unlock").SetActive(false);

                buildCollider.enabled = false;
                addBuildGo.SetActive(true);

            }
            else
            {
                Unlock();
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            // The bubble comes from the UI pool and is positioned from Pos, both here and on every
            // frame of Update while it is active.
            chat = GameMgr.Instance.gamePool.GetUIItem("Chat", true);
            GameUtils.SetUIItemPosition(pos, chat.transform);
            chatBtn = chat.GetComponent<Button>();
            chatBtn.onClick.AddListener(OnChatClick);

            bool isShow = GameDataMgr.Instance.automarketData.IsChat();
            chat.SetActive(isShow);
            if (isShow)
            {
                GameUtils.SetUIItemPosition(pos, chat.transform);
                chat.GetComponent<Animator>().Play("Chat");
            }


        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventMgr.Instance.RemoveListener("CHANGE_CHAT", OnChangeChat);
            EventMgr.Instance.RemoveListener("SELLED_CARS", OnSelledCar);
            chatBtn.onClick.RemoveAllListeners();
        }

        // Update is called once per frame
        void Update()
        {
            if (chat != null && chat.activeSelf)
            {
                GameUtils.SetUIItemPosition(pos, chat.transform);
            }
        }

        void OnChangeChat(string evt, object obj)
        {
            // The event payload must be a boxed bool. Showing the bubble repositions it and
            // restarts the Chat animation.
            bool show = (bool)obj;
            chat.SetActive(show);
            if (show)
            {
                GameUtils.SetUIItemPosition(pos, chat.transform);
                chat.GetComponent<Animator>().Play("Chat");
            }
        }

        void OnChatClick()
        {
            UIMgr.Instance.ShowUIViewNew("AutomarketUI").AddComponent<AutomarketSell_UICtrl>();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }


        //展示卖掉车的情况
        void OnSelledCar(string evt,object obj)
        {
            // The payload must be a List<int> of autoGuideConfigs indices. The camera moves to
            // PosLeave first, and the cars start only when that move completes.
            List<int> moveCars = (List<int>)obj;
            Vector3 vector = transform.Find("PosLeave").position;
            GameMgr.Instance.cameraCtrl.MoveTo(vector
            , 0.5f
            , () =>
            {
                // A newer sale stops the previous departure coroutine, so only the latest list
                // keeps spawning cars.
                if(coroutine!=null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(coroutine);
                }
                coroutine = ILRuntimeWrapper.Instance.DoCoroutine(IECarMove(moveCars));
            }
            , 0f);
        }

        IEnumerator IECarMove(List<int> moveCars)
        {
            //创建特效
            GameObject go = GameMgr.Instance.gamePool.GetEffect("Celebrate");
            SoundMgr.Instance.PlaySound("Sounds/Fireworks02.wav");
            go.transform.position = transform.Find("PosLeave").position;
            //添加车辆动作,一辆车行驶后，1s后才执行下一辆车
            while (moveCars.Count > 0)
            {
                string modelName = GameDataMgr.Instance.autoGuideConfigs[moveCars[0]].ModelName;
                CarNPCCtrl carctrl = GameMgr.Instance.gamePool.GetCar(modelName).AddComponent<CarNPCCtrl>();
                carctrl.transform.position = GameMgr.Instance.FindCarPath("usedCarMarket").transform.GetChild(0).position;
                PathData path = new PathData();
                path.pathGo.Add(GameMgr.Instance.FindCarPath("usedCarMarket"));
                path.pathGo.Add(GameMgr.Instance.FindCarPath("end"));
                path.callAction = () =>
                {
                    GameMgr.Instance.gamePool.RecoveryNPCCar(carctrl.gameObject);
                };
                carctrl.StartMove(path);
                // Removing from the front consumes the event's list itself, so the cars leave in
                // list order with one second between spawns.
                moveCars.RemoveAt(0);
                yield return new WaitForSeconds(1f);
            }

            // The celebration effect is released three seconds after the last car, and only if the
            // game is still in the MAIN state at both checks.
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            yield return new WaitForSeconds(3f);
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            GameMgr.Instance.gamePool.DestoryGo(go);
        }

        /// <summary>
        /// Besides setting the persisted flag, unlocking adds the used car market guide and runs it
        /// immediately when a guide manager exists.
        /// </summary>
        public override void OnUnlock()
        {
            base.OnUnlock();
            GameDataMgr.Instance.playerData.usedCarMarketData.isUnlock = true;
            if (GuideMgr.Instance != null)
            {
                GuideMgr.Instance.AddGuide(GUIDE_TYPE.USEDCARMARKET);
                GuideMgr.Instance.DoGuide();
            }
        }

        protected override void Unlock()
        {
            base.Unlock();
            GameMgr.Instance.sceneMgr.GetScene("UsedCar/Lock").SetActive(false);
            GameMgr.Instance.sceneMgr.GetScene("UsedCar/Unlock").SetActive(true);
        }

    }

}
