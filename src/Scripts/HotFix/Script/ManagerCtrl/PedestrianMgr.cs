/*
 * Spawns the street pedestrians once, in Awake: every child of the top and bottom anchor objects
 * gets one pooled character of a random model, placed at that child's position and set walking
 * along its road at a random speed.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class PedestrianMgr : MonoBehaviour
    {
        string[] pedestrianNames;

        private void Awake()
        {
            pedestrianNames = new string[] { "Female01", "Passerby01", "Passerby02" };
            CreatePedestrian();
        }

        private void CreatePedestrian()
        {
            Transform topTs = WorkSpaceMgr.Instance.GetWorkSpace("PedestrianPos/top").transform;
            Transform bottomTs = WorkSpaceMgr.Instance.GetWorkSpace("PedestrianPos/bottom").transform;

            foreach (Transform go in topTs)
            {
                // Integer Random.Range excludes the maximum, so the index is 0, 1 or 2.
                string str = pedestrianNames[UnityEngine.Random.Range(0, pedestrianNames.Length)];

                PedestrianCtrl role = GameMgr.Instance.gamePool.GetRole(str).AddComponent<PedestrianCtrl>();
                role.transform.position = go.position;
                float moveSpeed = UnityEngine.Random.Range(0.8f, 1.2f);

                role.Walk(ROAD_TYPE.TOP, moveSpeed);
            }

            // Same as the top loop but with the bottom anchors and ROAD_TYPE.BOTTOM, so the number
            // of walkers equals the anchors' combined child count.
            foreach (Transform go in bottomTs)
            {
                string str = pedestrianNames[UnityEngine.Random.Range(0, pedestrianNames.Length)];

                PedestrianCtrl role = GameMgr.Instance.gamePool.GetRole(str).AddComponent<PedestrianCtrl>();
                role.transform.position = go.position;
                float moveSpeed = UnityEngine.Random.Range(0.8f, 1.2f);

                role.Walk(ROAD_TYPE.BOTTOM, moveSpeed);
            }
        }
    }
}
