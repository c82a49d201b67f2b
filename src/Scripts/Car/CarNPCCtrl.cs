/*
 * Sets up an NPC car that drives along a named path and returns itself to the pool at the end.
 * Awake makes sure there is a MsplineMove and collision components on the head and body triggers,
 * puts five car animators into their Empty state and initialises the mover; Init then picks the
 * path and starts the drive.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace HotFix_Project
{
    public class CarNPCCtrl : MonoBehaviour
    {
        MsplineMove spMove;

        private void Awake()
        {
            spMove = gameObject.GetComponent<MsplineMove>();
            if (spMove == null)
            {
                spMove = this.gameObject.AddComponent<MsplineMove>();
            }

            GameObject go;
            go = transform.Find("headTrigger").gameObject;
            if (go != null)
            {
                if (go.GetComponent<HeadCollision>() == null)
                {
                    go.AddComponent<HeadCollision>();
                }
            }

            go = transform.Find("bodyTrigger").gameObject;
            if (go != null)
            {
                if (go.GetComponent<BodyCollision>() == null)
                {
                    go.AddComponent<BodyCollision>();
                }
            }

            transform.Find("CAR/Car").GetComponent<Animator>().Play("Empty");
            transform.Find("CAR/Car/Car_Stain").GetComponent<Animator>().Play("Empty");
            transform.Find("CAR/Car/Car_Bonnet").GetComponent<Animator>().Play("Empty");
            transform.Find("CAR/Car/Car_Mirror01").GetComponent<Animator>().Play("Empty");
            transform.Find("CAR/Car/Car_Mirror02").GetComponent<Animator>().Play("Empty");

            spMove.Init();
            // isIn stays true while the car is on a path and is cleared in Init's end callback
            // before the car goes back to the pool.
            spMove.isIn = true;
        }

        public void Init(int type)
        {
            // The path name is built from type, so type 2 looks up car_npc_2; the car starts at
            // the path's first child.
            List<GameObject> tmp = new List<GameObject>() { GameMgr.Instance.FindCarPath("car_npc_" + type) };
            transform.position = tmp[0].transform.GetChild(0).position;
            ChangeSpeed(5);
            StartMove(tmp, () =>
            {
                spMove.isIn = false;
                GameMgr.Instance.gamePool.RecoveryNPCCar(gameObject);
            });
        }

        public void ChangeSpeed(float speed)
        {

            spMove.ChangeSpeed(speed);
        }

        public void StartMove(PathData pathData)
        {
            ChangeSpeed(5);
            // This overload sets the speed to 5; the list overload keeps whatever speed was set
            // before.
            spMove.CreateRoadPath(pathData.pathGo, pathData.callAction);
        }

        public void StartMove(List<GameObject> pathObj, Action call = null, bool isReverse = false)
        {
            spMove.CreateRoadPath(pathObj, call, isReverse);
        }

    }

}
