/*
 * Manages three car-wash stations. On Awake it unlocks the first unlockCarWashIndex stations with
 * a worker each, shows the placeholder only for the next station to unlock, refreshes the station
 * models and restores cars saved as parked in the wash. Arriving cars are routed by station number
 * to the matching worker's Wash. Unlocking advances the shared unlockCarWashIndex counter, and
 * each new station gets a worker, an event and a scene refresh. PlayWaterAnim and StopWaterAnim
 * are called by wash workers to toggle the particle effects of each station.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;

using Random = UnityEngine.Random;

namespace HotFix_Project
{
    public class CarWashCtrl : WorkSpaceBase
    {
        protected override void Awake()
        {
            base.Awake();
            _TYPE = SERVICE_TYPE.WASH;
            spaceDatas = new List<WorkSpaceData>
            {
                new WorkSpaceData(1, false),
                new WorkSpaceData(2, false),
                new WorkSpaceData(3, false)
            };
            //找到对应的车位
            foreach (var item in transform)
            {
                Transform child = (Transform)item;
                // Only children that have a child contribute to spaceGo, so its order follows the
                // transform order of those children.
                if (child.childCount > 0)
                {
                    spaceGo.Add(child.GetChild(0).gameObject);
                }
            }
            // Example with unlockCarWashIndex = 2: stations 0 and 1 are unlocked with workers,
            // spaceGo[0] and spaceGo[1] are hidden and spaceGo[2] stays visible as the next to
            // unlock. With 0 every placeholder is hidden, and with 3 all are hidden because no i
            // equals 3.
            for (int i = 0; i <spaceDatas.Count; i++)
            {
                if (i< GameDataMgr.Instance.workshopData.unlockCarWashIndex)
                {
                    spaceDatas[i].isUnlock = true;
                    // Workers are added in station order, so workerCtrls[i] serves station i,
                    // which OnCarArrived relies on.
                    SetWorker(i);
                }
                if (GameDataMgr.Instance.workshopData.unlockCarWashIndex == 0)
                {
                    spaceGo[i].SetActive(false);
                }
                else
                {
                    if (i != GameDataMgr.Instance.workshopData.unlockCarWashIndex)
                    {
                        spaceGo[i].SetActive(false);
                    }
                }
            }
            sceneTs = GameMgr.Instance.sceneMgr.GetScene("Scenes/Parking_Group/Parking_Wash").transform;
            SetScene();
            EventMgr.Instance.AddListener("CAR_ARRIVED_WASH", OnCarArrived);
            SetLastCar();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventMgr.Instance.RemoveListener("CAR_ARRIVED_WASH", OnCarArrived);
        }

        /// <summary>
        /// For each saved wash parking entry that is in use and still has services, it takes a
        /// pooled car, assigns the place Wash/wash_N with N = i + 1, places it at the matching
        /// offline position facing -90 degrees, restores its services and marks station i as used.
        /// </summary>
        private void SetLastCar()
        {
            for (int i = 0; i < GameDataMgr.Instance.playerData.spaceParking.wash.Count; i++)
            {
                ParkingData parkingData = GameDataMgr.Instance.playerData.spaceParking.wash[i];
                if (parkingData.isUsed && parkingData.serviceDatas.Count > 0)
                {
                    CarCtrl car = GameMgr.Instance.gamePool.GetCar(parkingData.carName).AddComponent<CarCtrl>();
                    car.currentPlace = WorkSpaceMgr.Instance.GetWorkSpace("Wash/wash_" + (i + 1));
                    //setthe pos and eular
                    car.transform.position = car.transform.position = WorkSpaceMgr.Instance.GetWorkSpace("OffLinePos/wash_" + (i + 1).ToString()).transform.position;
                    car.transform.eulerAngles = new Vector3(0, -90, 0) ;
                    car.ResetService(parkingData.serviceDatas);
                    SetUsed(i,car);
                }
            }
        }

        /// <summary>
        /// Converts the place number to a worker slot: a name ending in _3 gives 3, which maps to
        /// workerCtrls[2].
        /// </summary>
        private void OnCarArrived(string evt, object obj)
        {
            CarCtrl carCtrl = (CarCtrl)obj;
            string[] strs = carCtrl.currentPlace.name.Split('_');
            int index = int.Parse(strs[strs.Length - 1]);
            workerCtrls[index - 1].Wash(carCtrl);
        }

        /// <summary>
        /// The worker starts at child 0 of its worker_wash_N path and gets worker index index + 14,
        /// which WorkerCtrl uses to look up its saved level and skill.
        /// </summary>
        private void SetWorker(int index)
        {
            WorkerCtrl workerCtrl = GameMgr.Instance.gamePool.GetRole("Worker").AddComponent<WorkerCtrl>();
            Vector3 pos = GameMgr.Instance.FindWorkerPath("worker_wash_" + (index + 1)).transform.GetChild(0).position;
            workerCtrl.transform.position = pos;
            workerCtrl.Init(index + 14, WorkSpaceMgr.Instance.GetWorkSpace("Wash/wash_" + (index + 1)));
            workerCtrl.currentType = SERVICE_TYPE.WASH;
            workerCtrls.Add(workerCtrl);
        }

        /// <summary>
        /// Unlocks the first station. The counter becomes 1 at once; the camera moves with touch
        /// disabled, then touch is re-enabled and the sound plays. After 0.2 s, if still in MAIN,
        /// station 0 gets its worker and effects, and spaceGo[1] is shown because the counter is 1.
        /// </summary>
        public override void UnlockSpace()
        {
            base.UnlockSpace();
            GameDataMgr.Instance.workshopData.unlockCarWashIndex = 1;
            //viewPos=====
            Vector3 viewPos = WorkSpaceMgr.Instance.GetWorkSpace("Wash/ViewPos").transform.position;
            GameMgr.Instance.cameraCtrl.SetCanTouch(false);
            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(viewPos, () =>
            {
                //viewPos---view this
                GameMgr.Instance.cameraCtrl.SetCanTouch(true);
                GameUtils.DelayCall(() =>
                {
                    if (GameDataMgr.Instance.gameState != GameState.MAIN)
                    {
                        return;
                    }
                    spaceGo[0].SetActive(false);
                    spaceDatas[0].isUnlock = true;
                    SetWorker(0);
                    EventMgr.Instance.DispatchEvent("NEW_WASH", 0);
                    //playanim
                    PlayUnlockAnim(0);
                    SetScene();
                    spaceGo[GameDataMgr.Instance.workshopData.unlockCarWashIndex].SetActive(true);
                }, 0.2f);
                SoundMgr.Instance.PlaySound("Sounds/Unlock01.wav", false);
            }, 0.15f);

        }

        /// <summary>
        /// Grants an assistant when the counter is 1 or 2, before incrementing it, so afterwards
        /// the counter is one past the newly unlocked station.
        /// </summary>
        public override void OnUnlock()
        {
            base.OnUnlock();
            if (GameDataMgr.Instance.workshopData.unlockCarWashIndex == 1)
            {
                GameDataMgr.Instance.AddAssistant("45", 1L, true);
            }
            else if (GameDataMgr.Instance.workshopData.unlockCarWashIndex == 2)
            {
                GameDataMgr.Instance.AddAssistant("69", 1L, true);
            }
            GameDataMgr.Instance.workshopData.unlockCarWashIndex++;
        }

        /// <summary>
        /// Treats counter minus one as the new station: a counter of 2 unlocks station 1 and shows
        /// spaceGo[2]. A counter of 3 unlocks station 2, and since 3 &gt; 2 no further placeholder
        /// is shown.
        /// </summary>
        protected override void DoUnlockAnim()
        {
            base.DoUnlockAnim();
            int nextIndex = GameDataMgr.Instance.workshopData.unlockCarWashIndex - 1;
            spaceGo[nextIndex].SetActive(false);
            spaceDatas[nextIndex].isUnlock = true;
            SetWorker(nextIndex);
            EventMgr.Instance.DispatchEvent("NEW_WASH", nextIndex);
            PlayUnlockAnim(nextIndex);
            SetScene();
            if (GameDataMgr.Instance.workshopData.unlockCarWashIndex > spaceGo.Count - 1)
            {

                return;
            }
            spaceGo[GameDataMgr.Instance.workshopData.unlockCarWashIndex].SetActive(true);
        }

        private void SetScene()
        {
            for (int i = 0; i < spaceDatas.Count; i++)
            {
                SetScene(i);
            }
        }

        /// <summary>
        /// A counter of 0 changes nothing. Stations below the counter show their unlocked model
        /// with tools Tool_1 up to Tool_totalStage visible; for example, a totalStage of 3 shows
        /// Tool_1 to Tool_3. The station equal to the counter has both models hidden, and higher
        /// stations are left as they are.
        /// </summary>
        private void SetScene(int index)
        {
            if (GameDataMgr.Instance.workshopData.unlockCarWashIndex == 0)
            {
                return;
            }
            if (GameDataMgr.Instance.workshopData.unlockCarWashIndex > index)
            {
                // Same stage formula as WorkerCtrl.DoAnimation, so the visible tools and the wash
                // clip follow the same totalStage.
                int workerIndex = GameDataMgr.Instance.WorkerIndex(SERVICE_TYPE.WASH, index);
                int levelIndex = GameDataMgr.Instance.workshopData.workerDatas[workerIndex].levelIndex;
                int skillIndex = GameDataMgr.Instance.workshopData.workerDatas[workerIndex].skillIndex;
                int levelStage = GameDataMgr.Instance.workerLevelUpConfigs[levelIndex].Stage;
                int skillStage = GameDataMgr.Instance.workersSkillLevelConfigs[skillIndex].Stage;
                int totalStage = levelStage + skillStage - 2;
                sceneTs.Find("Parking_0" + (index + 1) + "/Lock").gameObject.SetActive(false);
                Transform unlockTs=sceneTs.Find("Parking_0" + (index + 1) + "/Unlock");
                unlockTs.gameObject.SetActive(true);
                for (int i = 0; i < unlockTs.childCount; i++)
                {
                    // Tool names that do not exist under the station are skipped.
                    Transform target=unlockTs.Find("Tool_" + (i + 1));
                    if (target!=null)
                    {
                        bool isActive = i < totalStage;
                        target.gameObject.SetActive(isActive);
                    }
                }
            }
            else
            {
                if (GameDataMgr.Instance.workshopData.unlockCarWashIndex == index)
                {
                    sceneTs.Find("Parking_0" + (index + 1) + "/Lock").gameObject.SetActive(false);
                    sceneTs.Find("Parking_0" + (index + 1) + "/Unlock").gameObject.SetActive(false);
                }
            }
        }


        /// <summary>
        /// Refreshes only the one wash station named in the update data.
        /// </summary>
        protected override void UpdateScene(UpdateSceneData data)
        {
            base.UpdateScene(data);
            if (data.TYPE == SERVICE_TYPE.WASH)
            {
                SetScene(data.placeIndex);
            }
        }
        /// <summary>
        /// Attaches a pooled WaterStain effect to the station the first time and enables emission
        /// on its children. Only when the Level05 machine is active does it attach a pooled Water
        /// effect to each spray point if it has none, then enable both emissions. The effects stay
        /// parented and are toggled rather than recreated.
        /// </summary>
        public void PlayWaterAnim(int index)
        {
            Transform placeTs = sceneTs.Find("Parking_0" + (index + 1));
            if (placeTs.Find("WaterStain") == null)
            {
                Transform watrerStaintTs = GameMgr.Instance.gamePool.GetEffect("WaterStain").transform;
                watrerStaintTs.SetParent(placeTs);
                watrerStaintTs.localPosition = Vector3.zero;
                watrerStaintTs.localRotation = Quaternion.Euler(Vector3.zero);
                watrerStaintTs.localScale = Vector3.one;
            }
            foreach (var item in placeTs.Find("WaterStain"))
            {
                Transform child = (Transform)item;
                ParticleSystem.EmissionModule emissionModule = child.GetComponent<ParticleSystem>().emission;
                emissionModule.enabled = true;
            }
            if (sceneTs.Find("Parking_0" + (index + 1)+"/Unlock/Tool_7/Level05").gameObject.activeSelf == false)
            {
                return;
            }
            Transform point01Ts = sceneTs.Find("Parking_0" + (index + 1) + "/Unlock/Tool_7/Level05/WashingMachine/Spray01/Washing_Point");
            Transform point02Ts = sceneTs.Find("Parking_0" + (index + 1) + "/Unlock/Tool_7/Level05/WashingMachine/Spray02/Washing_Point");
            if (point01Ts.childCount == 0)
            {
                Transform water = GameMgr.Instance.gamePool.GetEffect("Water").transform;
                water.SetParent(point01Ts);
                water.localPosition = Vector3.zero;
                water.localRotation = Quaternion.Euler(Vector3.zero);
                water.localScale = Vector3.one;
            }
            if (point02Ts.childCount == 0)
            {
                Transform water = GameMgr.Instance.gamePool.GetEffect("Water").transform;
                water.SetParent(point02Ts);
                water.localPosition = Vector3.zero;
                water.localRotation = Quaternion.Euler(Vector3.zero);
                water.localScale = Vector3.one;
            }
            ParticleSystem particle01 = point01Ts.GetChild(0).GetComponent<ParticleSystem>();
            ParticleSystem particle02 = point02Ts.GetChild(0).GetComponent<ParticleSystem>();
            ParticleSystem.EmissionModule parSystemModule = particle01.emission;
            parSystemModule.enabled = true;
            parSystemModule = particle02.emission;
            parSystemModule.enabled = true;
        }

        /// <summary>
        /// Turns off the same emissions, skipping a missing stain effect or empty spray points; the
        /// effects stay attached for the next PlayWaterAnim.
        /// </summary>
        public void StopWaterAnim(int index)
        {
            Transform placeTs = sceneTs.Find("Parking_0" + (index + 1));
            if (placeTs.Find("WaterStain") != null)
            {
                foreach (var item in placeTs.Find("WaterStain"))
                {
                    Transform child = (Transform)item;
                    ParticleSystem.EmissionModule emissionModule = child.GetComponent<ParticleSystem>().emission;
                    emissionModule.enabled = false;
                }
            }
            if (sceneTs.Find("Parking_0" + (index + 1) + "/Unlock/Tool_7/Level05").gameObject.activeSelf == false)
            {
                return;
            }
            Transform point01Ts = sceneTs.Find("Parking_0" + (index + 1) + "/Unlock/Tool_7/Level05/WashingMachine/Spray01/Washing_Point");
            Transform point02Ts = sceneTs.Find("Parking_0" + (index + 1) + "/Unlock/Tool_7/Level05/WashingMachine/Spray02/Washing_Point");
            if (point01Ts.childCount > 0 && point01Ts.GetChild(0).GetComponent<ParticleSystem>() != null)
            {
                ParticleSystem.EmissionModule particle = point01Ts.GetChild(0).GetComponent<ParticleSystem>().emission;
                particle.enabled = false;
            }
            if (point02Ts.childCount > 0&& point02Ts.GetChild(0).GetComponent<ParticleSystem>() != null)
            {
                ParticleSystem.EmissionModule particle = point02Ts.GetChild(0).GetComponent<ParticleSystem>().emission;
                particle.enabled = false;
            }
        }
    }
}
