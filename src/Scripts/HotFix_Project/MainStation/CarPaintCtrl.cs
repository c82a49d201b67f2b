/*
 * Runs the paint workshop area: it tracks three paint slots, spawns a painter for each unlocked
 * slot, restores parked cars from saved data and hands arriving cars to the matching painter. The
 * saved unlockCarPaintIndex is the shared state. Slots below it are unlocked, the slot equal to it
 * shows its purchase placeholder, and SetScene reads it to choose which Lock, Unlock and tool
 * objects show. Awake must run first, because it builds spaceGo, workerCtrls and sceneTs, which
 * the unlock paths and the event handler index by slot number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace HotFix_Project
{
    public class CarPaintCtrl : WorkSpaceBase
    {
        protected override void Awake()
        {
            base.Awake();
            _TYPE = SERVICE_TYPE.PAINT;
            // Three fixed slots; slot i maps to names ending in i + 1 below (paint_1,
            // worker_paint_1, Parking_01 and so on).
            spaceDatas = new List<WorkSpaceData>{ new WorkSpaceData(1, false), new WorkSpaceData(2, false), new WorkSpaceData(3, false)};
            // Each child that has children contributes its first child as a slot's purchase
            // placeholder, so spaceGo follows hierarchy order and must line up with spaceDatas by
            // index.
            foreach(Transform child in transform)
            {
                if(child.childCount > 0)
                {
                    spaceGo.Add(child.GetChild(0).gameObject);
                }
            }

            for(int i = 0 ; i < spaceDatas.Count ; i++)
            {
                if (i < GameDataMgr.Instance.workshopData.unlockCarPaintIndex)
                {
                    spaceDatas[i].isUnlock = true;
                    SetWorker(i);
                }

                // Only the next purchasable slot keeps its placeholder visible. With
                // unlockCarPaintIndex 1, slot 0 gets a worker, spaceGo[1] stays on and spaceGo[0]
                // and spaceGo[2] are hidden; with 0 or 3, every placeholder is hidden.
                if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 0)
                    spaceGo[i].SetActive(false);
                else if(i != GameDataMgr.Instance.workshopData.unlockCarPaintIndex)    // 注意里面的条件：i!=
                    spaceGo[i].SetActive(false);
            }

            sceneTs = GameMgr.Instance.sceneMgr.GetScene("Scenes/Parking_Group/Parking_Painting").transform;
            SetScene();

            // Registered here and removed in OnDestroy, so the handler does not outlive this
            // object.
            EventMgr.Instance.AddListener("CAR_ARRIVED_PAINT", OnCarArrived);
            SetLastCar();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventMgr.Instance.RemoveListener("CAR_ARRIVED_PAINT", OnCarArrived);
        }

        /// <summary>
        /// Takes a pooled Worker, places it at the first child of the slot's worker path and binds
        /// it to the slot's workspace; slot 0 becomes worker id 8. Workers are appended in unlock
        /// order, which is slot order, and OnCarArrived relies on that.
        /// </summary>
        void SetWorker(int index)
        {
            WorkerCtrl worker = GameMgr.Instance.gamePool.GetRole("Worker").AddComponent<WorkerCtrl>();
            Vector3 vec = GameMgr.Instance.FindWorkerPath("worker_paint_" + (index + 1).ToString()).transform.GetChild(0).position;
            worker.transform.position = vec;
            worker.Init(index + 8, WorkSpaceMgr.Instance.GetWorkSpace("Paint/paint_" + (index + 1)));
            worker.currentType = SERVICE_TYPE.PAINT;
            workerCtrls.Add(worker);
        }

        void SetLastCar()
        {
            // Only saved paint spots that are marked used and still hold services get a car back;
            // the car sits at the slot's offline position, faces -90 degrees and resumes its saved
            // services.
            for(int i = 0 ; i < GameDataMgr.Instance.playerData.spaceParking.paint.Count ; i++)
            {
                var data = GameDataMgr.Instance.playerData.spaceParking.paint[i];
                if(data.isUsed && data.serviceDatas.Count > 0)
                {
                    var car = GameMgr.Instance.gamePool.GetCar(data.carName).AddComponent<CarCtrl>();
                    car.currentPlace = WorkSpaceMgr.Instance.GetWorkSpace("Paint/paint_" + (i + 1));
                    car.transform.position = car.transform.position = WorkSpaceMgr.Instance.GetWorkSpace("OffLinePos/paint_" + (i + 1)).transform.position;
                    car.transform.eulerAngles = new Vector3(0, -90, 0);
                    car.ResetService(data.serviceDatas);

                    SetUsed(i, car);
                }
            }
        }

        void OnCarArrived(string evt, object obj)
        {
            CarCtrl carCtrl = (CarCtrl)obj;
            // The slot number is the text after the last underscore of the workspace name, so
            // "paint_2" gives 2 and goes to workerCtrls[1]; a name without a numeric suffix makes
            // int.Parse throw.
            string[] names = carCtrl.currentPlace.name.Split('_');
            int index = int.Parse(names[names.Length - 1]);
            workerCtrls[index - 1].Paint(carCtrl);
        }

        public void UnlockPaint()
        {
            GameObject go = UIMgr.Instance.ShowUIViewNew("UnlockSpaceUI", null);
            UnlockSpace_UICtrl unlockSpace_UI = go.AddComponent<UnlockSpace_UICtrl>();
            unlockSpace_UI.Init(WORK_SPACE.PAINT);
        }
        public override void UnlockSpace()
        {
            base.UnlockSpace();
            // Handles the first slot only: the counter is set to 1 rather than incremented, and
            // the reveal waits until the camera reaches Paint/ViewPos with touch disabled.
            GameDataMgr.Instance.AddAssistant("37", 1L, true);
            GameDataMgr.Instance.workshopData.unlockCarPaintIndex = 1;
      
            Vector3 pos = WorkSpaceMgr.Instance.GetWorkSpace("Paint/ViewPos").transform.position;
            GameMgr.Instance.cameraCtrl.SetCanTouch(false);

            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(pos, delegate
            {
                GameMgr.Instance.cameraCtrl.SetCanTouch(true);
                GameUtils.DelayCall(delegate
                {
                    // The reveal runs 0.2 seconds after the camera arrives and is dropped if the
                    // game has left the main state in the meantime.
                    if (GameDataMgr.Instance.gameState != GameState.MAIN)
                    {
                        return;
                    }
                    spaceGo[0].SetActive(false);
                    spaceDatas[0].isUnlock = true;
                    SetWorker(0);
                    EventMgr.Instance.DispatchEvent("NEW_PAINT", 0);
                    PlayUnlockAnim(0);
                    SetScene();
                    // The counter is 1 here, so this shows the placeholder for the second slot.
                    spaceGo[GameDataMgr.Instance.workshopData.unlockCarPaintIndex].SetActive(true);
                }, 0.2f);
                SoundMgr.Instance.PlaySound("Sounds/Unlock01.wav", false);
            }, 0.15f);
        }
        public override void OnUnlock()
        {
            base.OnUnlock();

            // The assistant granted depends on the counter before the increment, which identifies
            // the slot being unlocked.
            if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 1)
                GameDataMgr.Instance.AddAssistant("62", 1L, true);
            else if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 2)
                GameDataMgr.Instance.AddAssistant("92", 1L, true);

            GameDataMgr.Instance.workshopData.unlockCarPaintIndex++;

            if(GuideMgr.Instance != null)
            {
                GuideMgr.Instance.RemoveGuide(GUIDE_TYPE.UNLOCK_PAINT);
            }

            GameDataMgr.Instance.playerData.guideData.isUnlockPaint = true;
        }

        protected override void DoUnlockAnim()
        {
            base.DoUnlockAnim();
            // The slot just unlocked is counter minus one, so this expects the counter to already
            // include it; with a counter of 2, slot 1 gets its worker.
            int index = GameDataMgr.Instance.workshopData.unlockCarPaintIndex - 1;
            spaceGo[index].SetActive(false);
            spaceDatas[index].isUnlock = true;
            SetWorker(index);
            EventMgr.Instance.DispatchEvent("NEW_PAINT", index);
            PlayUnlockAnim(index);
            SetScene();

            // There is no next placeholder past the last slot; with three placeholders, a counter
            // of 3 returns here.
            if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex > spaceGo.Count - 1)
                return;

            spaceGo[GameDataMgr.Instance.workshopData.unlockCarPaintIndex].SetActive(true);
        }

        void SetScene()
        {
            for (int i = 0; i < spaceDatas.Count; i++)
            {
                SetScene(i);
            }
        }
        void SetScene(int index)
        {
            // When nothing is unlocked, every scene group is left as it is.
            if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex == 0)
                return;

            if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex > index)
            {
                int wIndex = GameDataMgr.Instance.WorkerIndex(SERVICE_TYPE.PAINT, index);
                int levelIndex = GameDataMgr.Instance.workshopData.workerDatas[wIndex].levelIndex;  //等级表索引
                int skillIndex = GameDataMgr.Instance.workshopData.workerDatas[wIndex].skillIndex;  //技能表索引
                int level = GameDataMgr.Instance.workerLevelUpConfigs[levelIndex].Stage;     // 阶段
                int skill = GameDataMgr.Instance.workersSkillLevelConfigs[skillIndex].Stage;     // 阶段
                // The visible tool count is both stage values added together minus 2, so stages 1
                // and 1 show no tools, and stages 2 and 3 show Tool_1 to Tool_3.
                int totalStage = level + skill - 2;

                sceneTs.Find("Parking_0" + (index + 1) + "/Lock").gameObject.SetActive(false);
                var parkingSceneTs = sceneTs.Find("Parking_0" + (index + 1) + "/Unlock");
                parkingSceneTs.gameObject.SetActive(true);
                for (int i = 0; i < parkingSceneTs.childCount; i++)
                {
                    // Tools are looked up by name rather than by child position, and missing names
                    // are skipped.
                    var child = parkingSceneTs.Find("Tool_" + (i + 1));
                    if (child != null)
                    {
                        bool visible = i < totalStage;
                        child.gameObject.SetActive(visible);
                    }
                }
            }
            else if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex == index)
            {
                // The next purchasable slot hides both its Lock and Unlock groups; slots beyond it
                // are not touched.
                sceneTs.Find("Parking_0" + (index + 1) + "/Lock").gameObject.SetActive(false);
                sceneTs.Find("Parking_0" + (index + 1) + "/Unlock").gameObject.SetActive(false);
            }
        }

        protected override void UpdateScene(UpdateSceneData data)
        {
            base.UpdateScene(data);
            // Only paint updates refresh the scene, and only for the affected slot.
            if(data.TYPE == SERVICE_TYPE.PAINT)
            {
                SetScene(data.placeIndex);
            }
        }
    }
}
