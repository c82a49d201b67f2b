/*
 * Runs a two-tab task panel: a daily tab backed by dailyData.currShowId and a mission tab backed
 * by missionData.currShow, whose entries are indices into missionConfigs, with -1 marking an empty
 * slot. Both tabs build their DailyMissionItem rows lazily, one per frame, through coroutines
 * started by OnDaily and OnMission. On a claim, OnItemGetReward turns the blocking mask on and
 * reorders the player data, possibly filling or creating a row. EndItemGet later turns the mask
 * off and, for mission rows, moves the claimed row to the end of missonItems and hides it. This
 * keeps the active rows at the front of missonItems in currShow order, which the next claim relies
 * on when it maps a row to its currShow slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace HotFix_Project
{
    public class Mission_UICtrl : UICtrl
    {
        public Button closeBtn;
        private Button dailyBtn;
        private Button missionBtn;
        private GameObject dailySelect;
        private GameObject missionSelect;
        private Transform dailyContent;
        private Transform missonContent;
        private GameObject dailyScroll;
        private GameObject missionScroll;
        private List<DailyMissionItem> dailyItems;
        private List<DailyMissionItem> missonItems;
        private GameObject itemPrefab;
        private GameObject dailyTips;
        private GameObject missionTips;
        private GameObject dailyTipsSelect;
        private GameObject missionTipsSeclect;
        private Text missionProgressText;         // 任务进度
        private GameObject completeTips;          // 完成任务进度
        private GameObject mask;                  // 遮罩，防止道具未获得时错位了排序
        /// <summary>
        /// count is the number of daily rows built so far and totalCount the number of daily
        /// configs; OnDaily sets both and IE_CreateDaily advances count.
        /// </summary>
        private int count;
        private int totalCount;
        
        public override void Awake()
        {
            base.Awake();
            // Adding a Button to the backdrop lets a click outside the content close the panel.
            view["BG"].AddComponent<Button>();
            AddButtonListener("BG", Close);
            closeBtn = view["Content/bg/CloseButton"].GetComponent<Button>();
            dailyBtn = view["Content/DailyBtn/Button"].GetComponent<Button>();
            missionBtn = view["Content/MissionBtn/Button"].GetComponent<Button>();
            dailySelect = view["Content/DailyBtn/Select"];
            missionSelect = view["Content/MissionBtn/Select"];
            dailyContent = view["Content/DailyScroll/Viewport/Content"].transform;
            dailyScroll = view["Content/DailyScroll"];
            missonContent = view["Content/MissionScroll/Viewport/Content"].transform;
            missionScroll = view["Content/MissionScroll"];
            completeTips = view["Content/MissionScroll/CompleteTipsText"];
            dailyItems = new List<DailyMissionItem>();
            missonItems = new List<DailyMissionItem>();
            itemPrefab = ResMgr.Instance.GetAssetCache<GameObject>("GUINew/UIItem/MissionItem.prefab");
            dailyTips = view["Content/DailyBtn/Button/Image"];
            missionTips = view["Content/MissionBtn/Button/Image"];
            dailyTipsSelect = view["Content/DailyBtn/Select/Image"];
            missionTipsSeclect = view["Content/MissionBtn/Select/Image"];
            missionProgressText = view["Content/MissionScroll/Progress/Text"].GetComponent<Text>();
            mask = view["Mask"];
            if (mask.gameObject.activeSelf)
            {
                mask.SetActive(false);
            }

            dailyBtn.onClick.AddListener(OnDaily);
            missionBtn.onClick.AddListener(OnMission);
            closeBtn.onClick.AddListener(Close);

            // The event is dispatched only when UpdateDailyMissionData reports true.
            if (GameDataMgr.Instance.UpdateDailyMissionData())
            {
                EventMgr.Instance.DispatchEvent("UPDATE_MISSION_DATA");
            }
            SetDailyTips();
            SetMissionTips();
            // Opens on the daily tab, which also starts building daily rows the first time.
            OnDaily();
            UpdateMissonProgress();
            UIMgr.Instance.homeUI?.HideNomalUI();
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            dailyBtn.onClick.RemoveAllListeners();
            missionBtn.onClick.RemoveAllListeners();
            closeBtn.onClick.RemoveAllListeners();
        }

        public override void Close()
        {
            base.Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        private void OnDaily()
        {
            dailySelect.SetActive(true);
            // The tab that is active swaps its button for its Select graphic, so it cannot be
            // clicked again.
            dailyBtn.gameObject.SetActive(false);
            missionSelect.SetActive(false);
            missionBtn.gameObject.SetActive(true);
            dailyScroll.SetActive(true);
            missionScroll.SetActive(false);
            count = dailyItems.Count;
            totalCount = GameDataMgr.Instance.dailyConfigs.Count;
            // Rows already built are kept, so reopening the tab builds only the missing ones, and
            // none once all configs have rows.
            if (count < totalCount)
            {
                ILRuntimeWrapper.Instance.DoCoroutine(IE_CreateDaily());
            }
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        private void OnMission()
        {
            dailySelect.SetActive(false);
            dailyBtn.gameObject.SetActive(true);
            missionSelect.SetActive(true);
            missionBtn.gameObject.SetActive(false);
            dailyScroll.SetActive(false);
            missionScroll.SetActive(true);
            ShowMission();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        IEnumerator IE_CreateDaily()
        {
            while (count < totalCount)
            {
                // Stops building if the panel's GameObject has been destroyed between frames.
                if (gameObject == null)
                {
                    break;
                }
                var obj = GameObject.Instantiate(itemPrefab, dailyContent).AddComponent<DailyMissionItem>();
                // Row order follows currShowId, which must hold at least totalCount ids.
                MissionItemData _missionData = new MissionItemData { type = 0, id = GameDataMgr.Instance.playerData.dailyData.currShowId[count] };
                obj.Init(_missionData, this);
                dailyItems.Add(obj);
                count++;
                // Yielding after each row spreads instantiation over frames.
                yield return null;
            }
        }

        public void UpdateMissionItems()
        {
        }

        private void ShowMission()
        {
            // Counts the occupied slots, for example 2 for a currShow of [3, -1, 8].
            int currShow = 0;
            for (int i = 0; i < GameDataMgr.Instance.playerData.missionData.currShow.Count; i++)
            {
                if (GameDataMgr.Instance.playerData.missionData.currShow[i] != -1)
                {
                    currShow++;
                }
            }
            if (missonItems.Count < currShow)
            {
                ILRuntimeWrapper.Instance.DoCoroutine(IE_CreateMission());
            }
            // No occupied slot means every mission is done, so the completion tip is shown.
            if (currShow == 0 && !completeTips.activeSelf)
            {
                completeTips.SetActive(true);
            }
        }
        
        IEnumerator IE_CreateMission()
        {
            int tipsCount = 0;
            for (int i = 0; i < GameDataMgr.Instance.playerData.missionData.currShow.Count; i++)
            {
                if (GameDataMgr.Instance.playerData.missionData.currShow[i] != -1)
                {
                    // The id is taken from the config at the index stored in the slot, not from
                    // the slot position.
                    var _missionData = new MissionItemData { type = 1, id = GameDataMgr.Instance.missionConfigs[GameDataMgr.Instance.playerData.missionData.currShow[i]].id };
                    var obj = GameObject.Instantiate(itemPrefab, missonContent).AddComponent<DailyMissionItem>();
                    obj.Init(_missionData, this);
                    missonItems.Add(obj);
                    tipsCount++;
                    yield return null;
                }
            }
            if (tipsCount == 0)
            {
                completeTips.SetActive(true);
            }
        }

        private void UpdateMissonProgress()
        {
            // Formats as label：done/total with the done count in green, e.g. label：3/20 for 3
            // completed of 20 configs.
            missionProgressText.text = string.Format("{2}：<color=#5EDF2D>{0}</color>/{1}", GameDataMgr.Instance.playerData.missionData.completeCount, GameDataMgr.Instance.missionConfigs.Count, LanMgr.Instance.GetStr("1110201002"));
        }

        private void SetDailyTips()
        {
            bool isTips = GameDataMgr.Instance.IsDailyTips();
            // The indicator is set on both the button and the Select image, so it shows whichever
            // of them is active.
            dailyTips.SetActive(isTips);
            dailyTipsSelect.SetActive(isTips);
        }

        private void SetMissionTips()
        {
            bool isTips = GameDataMgr.Instance.IsMissionTips();
            missionTips.SetActive(isTips);
            missionTipsSeclect.SetActive(isTips);
        }

        /// <summary>
        /// 任务领取成功
        /// </summary>
        /// <param name="missionItem"></param>
        public void OnItemGetReward(DailyMissionItem missionItem)
        {
            mask.SetActive(true);

            // Type 0 marks a daily row and type 1 a mission row, as set when rows are built.
            if (missionItem.missionData.type == 0)
            {
                // 将任务置顶，并设上tips
                GameDataMgr.Instance.playerData.dailyData.currShowId.Remove(missionItem.missionData.id);
                GameDataMgr.Instance.playerData.dailyData.currShowId.Add(missionItem.missionData.id);

                // Daily "5" is moved to the front once it reaches its target and has not been
                // claimed yet.
                if (!GameDataMgr.Instance.playerData.dailyData.dailyCurrent["5"].isGet && GameDataMgr.Instance.playerData.dailyData.dailyCurrent["5"].currentNum >= GameConfigDataBase.GetConfigData<DailyConfig>("5").Target)
                {
                    GameDataMgr.Instance.playerData.dailyData.currShowId.Remove("5");
                    GameDataMgr.Instance.playerData.dailyData.currShowId.Insert(0, "5");
                }
                SetDailyTips();
            }
            else
            {
                // Assumes the row's position in missonItems equals its slot in currShow, which
                // EndItemGet's reordering maintains.
                int index = missonItems.IndexOf(missionItem);
                // 找下一个目标
                GameDataMgr.Instance.playerData.missionData.currShow[index] = -1;
                // The slot takes the first config index that is neither claimed nor already shown;
                // if there is none, it stays -1.
                for (int i = 0; i < GameDataMgr.Instance.missionConfigs.Count; i++)
                {
                    string missionId = GameDataMgr.Instance.missionConfigs[i].id;
                    if (!GameDataMgr.Instance.playerData.missionData.missionCurrent[missionId].isGet && !GameDataMgr.Instance.playerData.missionData.currShow.Contains(i))
                    {
                        GameDataMgr.Instance.playerData.missionData.currShow[index] = i;
                        break;
                    }
                }

                // 移除为-1的项并排序
                int lastActiveIndex = GameDataMgr.Instance.playerData.missionData.currShow.Count;
                for (int i = GameDataMgr.Instance.playerData.missionData.currShow.Count - 1; i >= 0; i--)
                {
                    if (GameDataMgr.Instance.playerData.missionData.currShow[i] == -1)
                    {
                        GameDataMgr.Instance.playerData.missionData.currShow.RemoveAt(i);
                        lastActiveIndex--;
                    }
                }
                // Sorting ascending keeps rows in config order; a newly placed index can jump
                // ahead, e.g. [2, 9, 7] becomes [2, 7, 9].
                GameDataMgr.Instance.playerData.missionData.currShow.Sort();

                // 找到下一个显示的
                int nextIndex = -1;
                // All -1 entries were removed above, so this is the last entry, the largest config
                // index, or -1 when the list is empty.
                for (int i = GameDataMgr.Instance.playerData.missionData.currShow.Count - 1; i >= 0; i--)
                {
                    if (GameDataMgr.Instance.playerData.missionData.currShow[i] != -1)
                    {
                        nextIndex = i;
                        break;
                    }
                }

                // Example: with rows for [2, 5, 7] and 5 claimed and replaced by 9, currShow
                // becomes [2, 7, 9]; lastActiveIndex 3 is not less than the 3 rows, so a fourth
                // row for config 9 is created. The claimed row is hidden later by EndItemGet. With
                // no replacement, [2, 7] gives lastActiveIndex 2, and row 2 is still active, so
                // nothing changes.
                if (lastActiveIndex > 0 && lastActiveIndex + 1 > missonItems.Count) // 说明不会到满，生成一个
                {
                    var _missionData = new MissionItemData { type = 1, id = GameDataMgr.Instance.missionConfigs[GameDataMgr.Instance.playerData.missionData.currShow[nextIndex]].id };
                    var obj = GameObject.Instantiate(itemPrefab, missonContent).AddComponent<DailyMissionItem>();
                    obj.Init(_missionData, this);
                    missonItems.Add(obj);
                }
                else if (!missonItems[lastActiveIndex].gameObject.activeSelf)
                {
                    // A hidden row left by an earlier claim is reused for the newest slot instead
                    // of instantiating another.
                    missonItems[lastActiveIndex].gameObject.SetActive(true);
                    var _missionData = new MissionItemData { type = 1, id = GameDataMgr.Instance.missionConfigs[GameDataMgr.Instance.playerData.missionData.currShow[nextIndex]].id };
                    missonItems[lastActiveIndex].Init(_missionData, this);
                }
                // Zero remaining slots means every mission has been shown and claimed.
                if (lastActiveIndex == 0 && !completeTips.gameObject.activeSelf)
                {
                    completeTips.gameObject.SetActive(true);
                }

                SetMissionTips();
                UpdateMissonProgress();
            }
        }

        public void EndItemGet(DailyMissionItem missionItem, System.Action call = null)
        {
            // Ends the block that OnItemGetReward started with mask.SetActive(true).
            mask.SetActive(false);
            if (missionItem.missionData.type == 1)
            {
                // 任务需要隐藏，合并在中间
                if (missonItems.Contains(missionItem))
                {
                    // Moving the claimed row to the end and hiding it keeps the active rows
                    // aligned with currShow and leaves the hidden one for OnItemGetReward to
                    // reuse.
                    missonItems.Remove(missionItem);
                    missonItems.Add(missionItem);
                    missionItem.gameObject.SetActive(false);
                }
            }
            // The callback runs last, after the mask and row order are settled.
            call?.Invoke();
        }
    }
}
