/*
 * Fills the diamond shop list by instantiating item prefabs into a scroll view from a coroutine
 * run on ILRuntimeWrapper, so the list builds over several frames instead of all at once. The
 * coroutine handle is kept so that Close can stop it before the panel closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class DiamondShop_UICtrl : UICtrl
    {
        Button closeBtn;
        Transform scrollContent;
        GameObject itemPrefab;

        Coroutine corou;
        public override void Awake()
        {
            base.Awake();
            closeBtn = view["Content/bg/CloseButton"].GetComponent<Button>();
            itemPrefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/UIItem/DiamondShopItem.prefab");
            scrollContent = view["Content/Scroll View/Viewport/Content"].transform;
            closeBtn.onClick.AddListener(Close);
            Init();
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();
        }

        public override void Close()
        {
            // Stops the filling coroutine so that no more items are created under a closed panel.
            if (corou != null)
            {
                UnitySingleton<ILRuntimeWrapper>.Instance.IStopCoroutine(corou);
            }
            base.Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        private void Init()
        {
            corou = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IECreateItem());
        }
        IEnumerator IECreateItem()
        {
            for (int i = 0; i < 6; i++)
            {
                GameObject.Instantiate(itemPrefab, scrollContent).AddComponent<DiamondShopItem>().Init(i);
            }
            yield return new WaitForSeconds(0.5f);
            // After the first six items and a half-second pause, indices run from 6 to
            // diamondConfigs.Count / 6 - 1, one per frame, skipping 22; with 60 configs that is
            // indices 6 through 9.
            for (int i = 6; i < GameDataMgr.Instance.diamondConfigs.Count / 6; i++)
            {
                if (i == 22)
                    continue;
                GameObject.Instantiate(itemPrefab, scrollContent).AddComponent<DiamondShopItem>().Init(i);
                yield return null;
            }
        }
    }
}
