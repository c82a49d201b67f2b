/*
 * Holds one slot in the workshop skill grid. Init stores the service type, index and owning
 * WorkShop_UICtrl, and computes the slot's vertical offset in topY. ShowItem instantiates the
 * SkillItem prefab as a child using the stored values. CreateItem does the same using the values
 * passed to it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class SkillItemContent : MonoBehaviour
    {
        SERVICE_TYPE type;
        int index;
        WorkShop_UICtrl workshopui;
        public float topY;

        public void Init( SERVICE_TYPE tYPE, int index, WorkShop_UICtrl workShop_UI, float spacingY )
        {
            type = tYPE;
            this.index = index;
            workshopui = workShop_UI;

            // index / 4 is integer division before Mathf.Ceil. With a height of 100 and spacing of
            // 10, indices 0 to 3 give 0 and index 5 gives 110.
            topY = ( ( gameObject.GetComponent<RectTransform>().rect.height + spacingY ) * Mathf.Ceil( index / 4 ) );
        }

        public void ShowItem()
        {
            // Instantiated under this transform, so the item sits inside this slot.
            GameObject skillItem = UnityEngine.Object.Instantiate( UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>( "GUINew/UIItem/SkillItem.prefab" ), transform );
            skillItem.AddComponent<SkillItem>().Init( type, index, workshopui );
        }

        public void CreateItem( SERVICE_TYPE tYPE, int index, WorkShop_UICtrl workShop_UI )
        {
            GameObject skillItem = UnityEngine.Object.Instantiate( UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>( "GUINew/UIItem/SkillItem.prefab" ), transform );
            skillItem.AddComponent<SkillItem>().Init( tYPE, index, workShop_UI );
        }
    }
}
