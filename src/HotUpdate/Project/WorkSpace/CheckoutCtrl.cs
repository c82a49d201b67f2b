/*
 * Sets up three checkout slots and, on Awake, switches toll gates 04 to 06 in the scene from their
 * locked to their unlocked model, then collects this object's direct children as the checkout
 * buildings. NewCheckout frees a slot and announces it.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class CheckoutCtrl : MonoBehaviour
    {

        public List<WorkSpaceData> checkoutDatas;
        //===建筑===
        public List<GameObject> checkouthGo;

        private void Awake()
        {
            checkoutDatas = new List<WorkSpaceData>
            {
                new WorkSpaceData(1, true),
                 new WorkSpaceData(2, true),
                  new WorkSpaceData(3, true)
            };
            checkouthGo = new List<GameObject> ();
            // i runs from 4 to 6, building the TollGate04 to TollGate06 scene paths.
            for (int i = 4; i < 7; i++)
            {
                GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate0" + i + "/Lock").SetActive(false);
                GameMgr.Instance.sceneMgr.GetScene("Scenes/Entrance/TollGate0" + i + "/Unlock").SetActive(true);
            }
            foreach (var item in transform)
            {
                Transform ts = (Transform)item;
                checkouthGo.Add(ts.gameObject);
            }
        }

        public void OnUnlock()
        {
        }

        /// <summary>
        /// index is zero-based into checkoutDatas; NEW_CHECKOUT listeners receive that same index.
        /// </summary>
        public void NewCheckout(int index)
        {
           checkoutDatas[index].isUsed = false;
            EventMgr.Instance.DispatchEvent("NEW_CHECKOUT", index);
        }
    }
}
