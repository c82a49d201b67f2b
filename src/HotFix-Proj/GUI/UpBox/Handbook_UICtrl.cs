/*
 * Runs a two-tab handbook panel, one tab for cars and one for achievements, each backed by a
 * scroll list whose item count follows a config list in GameDataMgr. Awake caches the child
 * objects, wires the buttons and EventMgr listeners, then opens the car tab. Each tab fills its
 * list the first time it is shown: existing children get a HandbookItem, and a coroutine creates
 * any shortfall, one item per frame. Red-dot tip images on both tab states are refreshed at start
 * and whenever the unlock or honor events fire, and closing the panel restores the home UI.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class Handbook_UICtrl : UICtrl
    {
        public enum HANDBOOK_TYPE
        {
            CAR,
            ACHIEVE,
        }
        public Button closeBtn;
        public Transform carContent;
        public Transform achieveContent;
        GameObject carScroll;
        GameObject achieveScroll;
        GameObject carSelect;
        GameObject achieveSelect;
        Button carBtn;
        Button achieveBtn;
        /// <summary>
        /// Each tab has two tip images, one under the unselected Button and one under Select, so
        /// the red dot shows whichever state the tab is in.
        /// </summary>
        private GameObject carTips;
        private GameObject carSelectTips;
        private GameObject achTips;
        private GameObject achSelectTips;
        /// <summary>
        /// Set once a tab's creation coroutine has started, so later switches skip InitCar or
        /// InitAchieve. They stay false when the scene already holds enough children, so the child
        /// loop runs again on each switch and skips items that already have a HandbookItem.
        /// </summary>
        private bool isCarInit;
        private bool isAchieveInt;
        public override void Awake()
        {
            base.Awake();
            closeBtn = view["Content/CloseButton"].GetComponent<Button>();
            carContent = view["Content/CarScroll/Viewport/Content"].transform;
            achieveContent = view["Content/AchieveScroll/Viewport/Content"].transform;
            carScroll = view["Content/CarScroll"];
            achieveScroll = view["Content/AchieveScroll"];
            carSelect = view["Content/CarBtn/Select"];
            achieveSelect = view["Content/AchieveBtn/Select"];
            carBtn = view["Content/CarBtn/Button"].GetComponent<Button>();
            achieveBtn = view["Content/AchieveBtn/Button"].GetComponent<Button>();

            carTips = view["Content/CarBtn/Button/Image"];
            carSelectTips = view["Content/CarBtn/Select/Image"];
            achTips = view["Content/AchieveBtn/Button/Image"];
            achSelectTips = view["Content/AchieveBtn/Select/Image"];
            // All lookups must finish before AddEvent and Init, since both use these fields.
            AddEvent();
            Init();
        }
        private void AddEvent()
        {
            closeBtn.onClick.AddListener(M_Close);
            carBtn.onClick.AddListener(OnCarHandbook);
            achieveBtn.onClick.AddListener(OnAchieveHandbook);
            // These string events drive the tip refresh while the panel is open; RemoveEvent drops
            // the same handler pairs.
            EventMgr.Instance.AddListener("VEHICLE_UNLOCK", OnUpdatCarguideTips);
            EventMgr.Instance.AddListener("UPDATE_HOME_HONOR_TIPS", OnUpdateAchieveTips);
        }
        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();
            carBtn.onClick.RemoveAllListeners();
            achieveBtn.onClick.RemoveAllListeners();
            EventMgr.Instance.RemoveListener("VEHICLE_UNLOCK", OnUpdatCarguideTips);
            EventMgr.Instance.RemoveListener("UPDATE_HOME_HONOR_TIPS", OnUpdateAchieveTips);
        }
        private void M_Close()
        {
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            // homeUI may be null, in which case only the sound and the close run.
            UIMgr.Instance.homeUI?.ShowNomalUI();
            // The rest controller is not notified at once; AddRestBookShow runs only when Close
            // invokes this callback.
            Close(delegate ()
            {
                WorkSpaceMgr.Instance.restCtrl.AddRestBookShow();
            });
        }
        public void OnGuideClose()
        {
            M_Close();
        }
        private void Init()
        {
            // The car tab is the default view, so opening also plays the button sound and builds
            // the car list.
            OnCarHandbook();
            CheckCarTips();
            CheckAchieveTips();
            // Replaces the rest controller's lockCarList with a fresh empty list each time the
            // panel is set up.
            WorkSpaceMgr.Instance.restCtrl.lockCarList = new List<int>();
        }
        private void OnCarHandbook()
        {
            // Select and Button are swapped so the active tab shows its Select state and only the
            // other tab stays clickable.
            carSelect.SetActive(true);
            carBtn.gameObject.SetActive(false);
            achieveBtn.gameObject.SetActive(true);
            achieveSelect.SetActive(false);
            carScroll.SetActive(true);
            achieveScroll.SetActive(false);
            InitCar();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        private void InitCar()
        {
            if (isCarInit)
                return;

            // Existing children are indexed in order, so child i maps to config slot i. Example: 5
            // children and 12 autoGuideConfigs wire indices 0 to 4 here and leave 7 for the
            // coroutine.
            int childCount = carContent.childCount;
            for (int i = 0; i < childCount; i++)
            {
                GameObject itemObj = carContent.GetChild(i).gameObject;
                if (itemObj.GetComponent<HandbookItem>() == null)
                {
                    HandbookItem handbookItem = itemObj.AddComponent<HandbookItem>();
                    handbookItem.Init(HANDBOOK_TYPE.CAR, i);
                }
            }
            if (childCount < GameDataMgr.Instance.autoGuideConfigs.Count)
            {
                // The flag is set before the coroutine starts, so switching tabs again cannot
                // launch a second one.
                isCarInit = true;
                // The coroutine is hosted by the ILRuntimeWrapper singleton rather than by this
                // controller.
                UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_CreateCarItem(childCount));
            }
        }
        IEnumerator IE_CreateCarItem(int count)
        {
            // Waits 0.3 seconds before building, then loads the item prefab from the ResMgr cache.
            yield return new WaitForSeconds(0.3f);
            GameObject prefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/UIItem/HandbookItem.prefab");
            while (count < GameDataMgr.Instance.autoGuideConfigs.Count)
            {
                // Creation pauses while the car list is hidden, for example after switching to the
                // achievement tab, and resumes when it is shown again.
                while (!carContent.gameObject.activeInHierarchy)
                {
                    yield return null;
                }
                GameObject go = UnityEngine.Object.Instantiate(prefab, carContent);
                HandbookItem handbookItem = go.AddComponent<HandbookItem>();
                handbookItem.Init(HANDBOOK_TYPE.CAR, count);
                // count carries on from the existing child count, so new items continue the index
                // sequence, one item per frame.
                count++;
                yield return null;
            }
        }
        private void OnAchieveHandbook()
        {
            carSelect.SetActive(false);
            carBtn.gameObject.SetActive(true);
            achieveBtn.gameObject.SetActive(false);
            achieveSelect.SetActive(true);
            carScroll.SetActive(false);
            achieveScroll.SetActive(true);
            InitAchieve();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }
        private void InitAchieve()
        {
            if (isAchieveInt)
                return;

            int childCount = achieveContent.childCount;
            for (int i = 0; i < childCount; i++)
            {
                GameObject itemObj = achieveContent.GetChild(i).gameObject;
                if (itemObj.GetComponent<HandbookItem>() == null)
                {
                    HandbookItem handbookItem = itemObj.AddComponent<HandbookItem>();
                    handbookItem.Init(HANDBOOK_TYPE.ACHIEVE, i);
                }
            }
            if (childCount < GameDataMgr.Instance.achievementConfigs.Count)
            {
                isAchieveInt = true;
                UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_CreartAchieve(childCount));
            }
        }
        IEnumerator IE_CreartAchieve(int count)
        {
            // Same as the car coroutine, but it starts building at once, without the 0.3 second
            // delay.
            GameObject prefab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUINew/UIItem/HandbookItem.prefab");
            while (count < GameDataMgr.Instance.achievementConfigs.Count)
            {
                while (!achieveContent.gameObject.activeInHierarchy)
                {
                    yield return null;
                }
                GameObject go = UnityEngine.Object.Instantiate(prefab, achieveContent);
                HandbookItem handbookItem = go.AddComponent<HandbookItem>();
                handbookItem.Init(HANDBOOK_TYPE.ACHIEVE, count);
                count++;
                yield return null;
            }
        }
        private void CheckCarTips()
        {
            // The activeSelf checks skip SetActive when an image is already in the wanted state.
            if (GameDataMgr.Instance.HasCarhandbookTips())
            {
                if (!carTips.activeSelf)
                {
                    carTips.SetActive(true);
                }
                if (!carSelectTips.activeSelf)
                {
                    carSelectTips.SetActive(true);
                }
            }
            else
            {
                if (carTips.activeSelf)
                {
                    carTips.SetActive(false);
                }
                if (carSelectTips.activeSelf)
                {
                    carSelectTips.SetActive(false);
                }
            }
        }
        private void CheckAchieveTips()
        {
            // Achievement tips are read from playerData, while car tips come from GameDataMgr
            // itself.
            if (GameDataMgr.Instance.playerData.HasAchieveTips())
            {
                if (!achTips.activeSelf)
                {
                    achTips.SetActive(true);
                }
                if (!achSelectTips.activeSelf)
                {
                    achSelectTips.SetActive(true);
                }
            }
            else
            {
                if (achSelectTips.activeSelf)
                {
                    achSelectTips.SetActive(false);
                }
                if (achTips.activeSelf)
                {
                    achTips.SetActive(false);
                }
            }
        }

        private void OnUpdatCarguideTips(string evt, object obj)
        {
            CheckCarTips();
        }

        private void OnUpdateAchieveTips(string evt, object obj)
        {
            CheckAchieveTips();
        }
    }
}
