/*
 * Base behaviour for one service area's slots: it holds the slot objects, workers and slot data,
 * lights a slot briefly on UPDATE_SCENE events aimed at its own SERVICE_TYPE, and provides the
 * shared unlock flow and effects. Subclasses set sceneTs and _TYPE and override UpdateScene,
 * UnlockSpace, OnUnlock or DoUnlockAnim; the listener added in Awake is removed in OnDestroy, so
 * overrides of either must call base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class WorkSpaceBase : MonoBehaviour
    {
        public List<GameObject> spaceGo;
        public List<WorkerCtrl> workerCtrls;
        /// <summary>
        /// Not created in Awake; it must be assigned before SetUsed or SetNotUsed index into it.
        /// </summary>
        public List<WorkSpaceData> spaceDatas;

        protected Transform sceneTs;
        protected SERVICE_TYPE _TYPE;

        protected virtual void Awake()
        {
            spaceGo = new List<GameObject>();
            workerCtrls = new List<WorkerCtrl>();

            EventMgr.Instance.AddListener("UPDATE_SCENE", OnUpdateScene);

        }

        protected virtual void OnDestroy()
        {
            EventMgr.Instance.RemoveListener("UPDATE_SCENE", OnUpdateScene);
        }

        private void OnUpdateScene(string evt, object obj)
        {
            // Every UPDATE_SCENE listener receives every event, so each instance drops those whose
            // TYPE is not its own.
            UpdateSceneData data = (UpdateSceneData)obj;
            if (data.TYPE != _TYPE)
            {
                return;
            }

            UpdateScene(data);
        }

        protected virtual void UpdateScene(UpdateSceneData data)
        {
            // placeIndex is zero-based and padded with a literal 0: index 0 finds Parking_01,
            // index 9 would look for Parking_010.
            Transform lightGo = sceneTs.Find(string.Format("Parking_0{0}/Unlock/Default/ShowLight", data.placeIndex + 1));
            if (lightGo == null)
            {
                return;
            }
            lightGo.gameObject.SetActive(true);
            GameUtils.DelayCall(() =>
            {

                // The light is hidden after one second unless the game has left the MAIN state by
                // then.
                if (GameDataMgr.Instance.gameState != GameState.MAIN)
                {
                    return;
                }
                lightGo.gameObject.SetActive(false);

            }, 1);
        }

        protected void PlayUnlockAnim(int index)
        {
            GameObject eff = GameMgr.Instance.gamePool.GetEffect("Parking_Completed");
            eff.transform.position = spaceGo[index].transform.position;
            // The pooled effect returns to the pool after 2.5 seconds through a coroutine run on
            // the ILRuntimeWrapper singleton, again only while in MAIN.
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_RecoveryEff(eff));

            //加速特效
            GameMgr.Instance.sceneMgr.ADSpeedEff(GameMgr.Instance.isAdTeam || GameMgr.Instance.isAdDoubleCheckout);

            SoundMgr.Instance.PlaySound("Sounds/Unlock01.mp3");
        }

        IEnumerator IE_RecoveryEff(GameObject go)
        {
            yield return new WaitForSeconds(2.5f);

            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            GameMgr.Instance.gamePool.RecoveryEffect(go);
        }

        public void SetUsed(int index, CarCtrl car)
        {
            spaceDatas[index].isUsed = true;
            spaceDatas[index].targetCarName = car.gameObject.name;
            // Service data comes from the car's service-type UI when it has one, otherwise from
            // the car itself.
            if (car.serviceTypeUI == null)
            {
                spaceDatas[index].serviceDatas = car.serviceDatas;
            }
            else
            {
                spaceDatas[index].serviceDatas = car.serviceTypeUI.serviceDatas;

            }
        }

        public void SetNotUsed(int index)
        {
            spaceDatas[index].isUsed = false;
            spaceDatas[index].targetCarName = null;
            spaceDatas[index].serviceDatas = null;

        }

        public virtual void UnlockSpace()
        {
            AdjustTrackEvent.Instance.UnlockWorkshop();
        }

        public void UnlockParking(WORK_SPACE _SPACE)
        {
            GameObject bag = UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI");
            bag.AddComponent<UnlockSpace_UICtrl>().Init(_SPACE);

        }

        public virtual void OnUnlock()
        {
            AdjustTrackEvent.Instance.UnlockWorkspace();
            // Sound and DoUnlockAnim run after 0.5 seconds and are skipped if the state is no
            // longer MAIN.
            GameUtils.DelayCall(() =>
            {
                if (GameDataMgr.Instance.gameState != GameState.MAIN)
                {
                    return;
                }
                //解锁特效
                SoundMgr.Instance.PlaySound("Sounds/Unlock01.wav");
                DoUnlockAnim();
            }, 0.5f);
        }
        protected virtual void DoUnlockAnim()
        {

        }
    }

}
