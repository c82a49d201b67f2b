/*
 * Spawns ambient NPC cars on a random timer: a countdown set in Awake runs down in Update, and
 * each time it expires a pair of randomly chosen pooled cars is queued through the special-car
 * manager and given CarNPCCtrl.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class CarNPCMgr : MonoBehaviour
    {
        private float dt;

        private void Awake()
        {
            dt = UnityEngine.Random.Range(1f, 3f);
        }

        private void Update()
        {
            dt -= Time.deltaTime;
            if (dt <= 0)
            {
                // Any overshoot below zero is discarded, so the next pair comes 2 to 6 seconds
                // after this frame.
                dt = UnityEngine.Random.Range(2f, 6f);
                CreateCarNpc();
            }
        }

        private void CreateCarNpc()
        {
            GameMgr.Instance.specialCarMgr.AddCarAction(() =>
            {
                GameMgr.Instance.gamePool.GetCar(GameDataMgr.Instance.carNames[UnityEngine.Random.Range(0, GameDataMgr.Instance.carNames.Count)]).AddComponent<CarNPCCtrl>().Init(1);

                GameMgr.Instance.gamePool.GetCar(GameDataMgr.Instance.carNames[UnityEngine.Random.Range(0, GameDataMgr.Instance.carNames.Count)]).AddComponent<CarNPCCtrl>().Init(2);

            });
        }
    }
}
