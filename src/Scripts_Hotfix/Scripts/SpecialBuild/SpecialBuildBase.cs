/*
 * Shared behaviour for unlockable special buildings. Subclasses fill in the collider, the
 * add-build marker and the popularity threshold in Awake, and they override Unlock and GetMoney.
 * Popularity updates reveal the add-build marker. OnUnlock prepares income timing and runs Unlock
 * after a half-second delay, together with a completion effect. Unlock sets isUnlock so that the
 * marker is not shown again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    //特殊建筑
    public class SpecialBuildBase : MonoBehaviour
    {
       

        public GameObject moneyIcon;
        protected float getMoneyTime;
        protected float nowTime;
        //游戏运行的时间，用此变量判断什么时候停止赚钱
        protected int gameTime;
        protected BoxCollider buildCollider;
        public GameObject addBuildGo;
        protected int unlockNeedPopularity;
        protected bool isUnlock;

        protected virtual void Awake()
        {
            EventMgr.Instance.AddListener("UPDATE_POPULARITY", OnUpdatePopularity);
        }

        protected virtual void OnDestroy()
        {
            EventMgr.Instance.RemoveListener("UPDATE_POPULARITY", OnUpdatePopularity);
        }


        public void ShowAddBuild()
        {
            addBuildGo.SetActive(true);
        }

        public virtual void OnUnlock()
        {
            // Timing is set before the delay because subclasses set their persisted unlock flag at
            // once, and their Update then runs. If getMoneyTime were still 0, every frame would
            // count as a tick.
            nowTime = 0f;
            getMoneyTime = 10f;
            GameUtils.DelayCall(() =>
            {
                if (GameDataMgr.Instance.gameState != GameState.MAIN)
                {
                    return;
                }
                Unlock();
                GameObject go = GameMgr.Instance.gamePool.GetEffect("Buiding_Completed");
                go.transform.position = addBuildGo.transform.position;
                //销毁
                ILRuntimeWrapper.Instance.DoCoroutine(IE_RecoveryEff(go));
                SoundMgr.Instance.PlaySound("Sounds/Unlock01.wav");
            }, 0.5f);
        }

        IEnumerator IE_RecoveryEff(GameObject go)
        {
            yield return new WaitForSeconds(3f);
            // The effect is returned to the pool after 3 seconds, unless the game has left the
            // MAIN state by then.
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            GameMgr.Instance.gamePool.RecoveryEffect(go);
        }

        protected virtual void Unlock()
        {
            if (buildCollider != null)
            {
                buildCollider.enabled = true;
            }
            addBuildGo.SetActive(false);
            isUnlock = true;
        }

        void OnUpdatePopularity(string evt,object obj)
        {
            // The marker appears once popularity reaches unlockNeedPopularity, but only while the
            // building is locked and the marker is hidden.
            if (!isUnlock && !addBuildGo.activeSelf)
            {
                if (GameDataMgr.Instance.popularity >= unlockNeedPopularity)
                {
                    addBuildGo.SetActive(true);
                }
            }
        }

        public virtual void GetMoney() 
        {
            SoundMgr.Instance.PlaySound("Sounds/RES_GoldCoins.wav");
        }
    }
}
