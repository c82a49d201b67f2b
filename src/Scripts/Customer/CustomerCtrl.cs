/*
 * Moves a customer along worker paths and makes customers wait when one walks into another. Awake
 * wires the BodyTrigger child's collisions to TriggerEnter and TriggerExit, and keeps that trigger
 * off until MoveToCar. A customer touched by another's CustomerBodyTrigger pauses and registers
 * itself as that customer's targetCunstomer. It resumes on trigger exit, or when that customer is
 * hidden through HidCustomer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class CustomerCtrl : MonoBehaviour
    {
        MsplineMove spMove;
        Animator animator;

        BodyCollision bodyCollision;
        BoxCollider bodyTrigger;


        /// <summary>
        /// Customer held back by this one, set from that customer's TriggerEnter; HidCustomer
        /// resumes it before this object is pooled.
        /// </summary>
        public CustomerCtrl targetCunstomer;

        private void Awake()
        {
            spMove = gameObject.GetComponent<MsplineMove>();
            if (spMove == null)
            {
                spMove = this.gameObject.AddComponent<MsplineMove>();
            }

            animator = this.gameObject.GetComponent<Animator>();

            Transform tmp;
            tmp = transform.Find("BodyTrigger");
            bodyTrigger = tmp.GetComponent<BoxCollider>();
            if (tmp != null)
            {
                bodyCollision = tmp.GetComponent<BodyCollision>();
                if (bodyCollision == null)
                {
                    bodyCollision = tmp.gameObject.AddComponent<BodyCollision>();
                }

                bodyCollision.Init(TriggerEnter, TriggerExit);
            }

            if (bodyTrigger != null)
            {
                bodyTrigger.enabled = false;
            }
        }

        public void StartMove(List<GameObject> pathGo, Action call = null, bool isReverse = false)
        {
            spMove.ChangeSpeed(2f);
            spMove.CreateRoadPath(pathGo, call, isReverse);
            if (gameObject.activeSelf)
            {
                // Animation starts only while the object is active, but the path is created either
                // way.
                animator.Play("Walk");
            }
        }

        public void MoveToRest(GameObject place)
        {
            // The rest path index is the last underscore token of the place name, so a place named
            // seat_3 uses role_rest_3.
            string[] str = place.name.Split('_');

            List<GameObject> Tmp = new List<GameObject>();
            Tmp.Add(GameMgr.Instance.FindWorkerPath("role_rest_" + str[str.Length - 1]));

            transform.position = Tmp[0].transform.GetChild(0).position;
            gameObject.SetActive(true);

            StartMove(Tmp, () =>
            {
                // The customer hides itself at the end of the rest path but is not returned to the
                // pool here.
                gameObject.SetActive(false);
            });


            CarExpression carACtrl = GameMgr.Instance.gamePool.GetUIItem("CarExpression", true).AddComponent<CarExpression>();
            carACtrl.ShowCarExpression(this.gameObject, ExpressionType.INSTOP);
        }


        public void MoveToCar(CarCtrl car)
        {

            // The body trigger is active only for the trip to the car; HidCustomer disables it
            // again.
            bodyTrigger.enabled = true;
            List<GameObject> tmp = new List<GameObject>() { GameMgr.Instance.FindWorkerPath("role_car") };

            transform.position = tmp[0].transform.GetChild(0).position;
            gameObject.SetActive(true);

            StartMove(tmp, () =>
           {
               // car.Arrived runs when the path ends, before the idle animation.
               car.Arrived();
               if (gameObject.activeSelf)
               {
                   animator.Play("Idle");
               }
           });

            CarExpression carACtrl = GameMgr.Instance.gamePool.GetUIItem("CarExpression", true).AddComponent<CarExpression>();
            ExpressionType expressionType = ExpressionType.INSTOP;
            carACtrl.ShowCarExpression(this.gameObject, expressionType);
        }

        public void HidCustomer()
        {
            if (targetCunstomer != null)
            {
                targetCunstomer.Resume();
                targetCunstomer = null;
            }

            if (bodyTrigger != null)
            {
                bodyTrigger.enabled = false;
            }

            GameMgr.Instance.gamePool.RecoveryCunstomer(this.gameObject);
        }

        void Pause()
        {
            spMove.Pause(0f);
            if (gameObject.activeSelf)
            {
                animator.Play("Idle");
            }
        }

        void Resume()
        {
            spMove.Resume();
            if (gameObject.activeSelf)
            {
                animator.Play("Walk");
            }
        }

        void TriggerEnter(Collider other)
        {
            if (other.transform.name == "CustomerBodyTrigger")
            {
                Pause();

                // Records this customer on the other one, so that customer's HidCustomer can
                // resume it.
                if (other.transform.parent.GetComponent<CustomerCtrl>() != null)
                {
                    other.transform.parent.GetComponent<CustomerCtrl>().targetCunstomer = this;
                }
            }
        }

        void TriggerExit(Collider other)
        {
            if (other.transform.name == "CustomerBodyTrigger")
            {
                Resume();

                if (other.transform.parent.GetComponent<CustomerCtrl>().targetCunstomer != null)
                {
                    other.transform.parent.GetComponent<CustomerCtrl>().targetCunstomer = null;
                }


            }
        }
    }
}
