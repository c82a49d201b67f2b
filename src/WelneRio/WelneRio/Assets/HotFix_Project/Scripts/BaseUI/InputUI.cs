/*
 * Lets the player's saved values be edited directly from a panel. Each input field's handler only
 * stores its raw text in a matching string field, and GameDataMgr is not touched until OK
 * overwrites each non-empty value or Add adds it to the current one; both then close the panel.
 * The other controls act at once: the level-up button maxes the workshop and workers, the task and
 * mission buttons push listed ids to their targets, and the sound, language, racing-skill and
 * game-time controls write their setting as they change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class InputUI_UICtrl : UICtrl
    {
        /// <summary>
        /// Raw text from the input fields, held until OK or Add. A field stays null until its input
        /// is edited, so untouched fields are skipped.
        /// </summary>
        string money;
        string popularity;
        string part1;
        string part2;
        string part3;
        string diamond;
        string honor;
        string cup;

        InputField moneyIp;
        InputField populerityIp;
        InputField partIp1;
        InputField partIp2;
        InputField partIp3;
        InputField cupIp4;
        InputField diamondIp;
        InputField honorIp;
        InputField taskIp;
        InputField missionIp;
        Button allLevelupBtn;
        Toggle soundToggle;
        Button taskBtn;
        Button missionBtn;
        Dropdown changeLanguage;
        Toggle racingToggle;
        Toggle showGameTimeToggle;

        /// <summary>
        /// Comma-separated ids typed into the task and mission fields, used when their buttons are
        /// pressed.
        /// </summary>
        string taskStr;
        string missionStr;
        public override void Awake()
        {
            // Maps the current language to a dropdown option: CN is 0, HK is 1 and EN is 2, and
            // any other language falls back to 0. OnChangeLanguage does the reverse mapping.
            int LanIndex()
            {
                int index = 0;
                switch (GameLaunch.Instance.lanType)
                {
                    case LanType.CN:
                        index = 0;
                        break;
                    case LanType.HK:
                        index = 1;
                        break;
                    case LanType.EN:
                        index = 2;
                        break;
                }
                return index;
            }

            base.Awake();
            AddButtonListener("OKButton", OnOKButton);
            AddButtonListener("CloseButton", Close);
            AddButtonListener("AddButton", OnAdd);
            moneyIp = view["moneyInputField"].GetComponent<InputField>();
            populerityIp = view["popularityInputField"].GetComponent<InputField>();
            partIp1 = view["partInputField1"].GetComponent<InputField>();
            partIp2 = view["partInputField2"].GetComponent<InputField>();
            partIp3 = view["partInputField3"].GetComponent<InputField>();
            // The fields named partInputField4 and partInputField5 feed the trophy and honor
            // values, not car parts.
            cupIp4 = view["partInputField4"].GetComponent<InputField>();
            honorIp = view["partInputField5"].GetComponent<InputField>();
            diamondIp = view["diamondInputField"].GetComponent<InputField>();
            soundToggle = view["SoundToggle"].GetComponent<Toggle>();
            taskIp = view["Task/InputField"].GetComponent<InputField>();
            missionIp = view["Mission/InputField"].GetComponent<InputField>();
            taskBtn = view["Task/Button"].GetComponent<Button>();
            missionBtn = view["Mission/Button"].GetComponent<Button>();
            changeLanguage = view["ChooseLan/Dropdown"].GetComponent<Dropdown>();
            racingToggle = view["Racing"].GetComponent<Toggle>();
            showGameTimeToggle = view["GameTime"].GetComponent<Toggle>();


            moneyIp.onValueChanged.AddListener(OnMoneyChanged);
            populerityIp.onValueChanged.AddListener(OnPopulerityChanged);
            partIp1.onValueChanged.AddListener(OnPart1);
            partIp2.onValueChanged.AddListener(OnPart2);
            partIp3.onValueChanged.AddListener(OnPart3);
            cupIp4.onValueChanged.AddListener(OnCup);
            honorIp.onValueChanged.AddListener(OnHonor);
            taskIp.onValueChanged.AddListener(OnTaskChanged);
            missionIp.onValueChanged.AddListener(OnMissionChanged);
            taskBtn.onClick.AddListener(OnTask);
            missionBtn.onClick.AddListener(OnMisson);
            changeLanguage.onValueChanged.AddListener(OnChangeLanguage);
            diamondIp.onValueChanged.AddListener(OnDiamond);
            allLevelupBtn = view["AllLevelUpButton"].GetComponent<Button>();
            allLevelupBtn.onClick.AddListener(AllLevelUp);
            // The toggle is set before its listener is attached, so loading the saved state does
            // not start or stop any music.
            soundToggle.isOn = GameDataMgr.Instance.playerData.isSound;
            soundToggle.onValueChanged.AddListener(OnSoundChaged);

            // The dropdown listener is already attached here, so if this index differs from the
            // dropdown's starting value, OnChangeLanguage runs and writes back the same language.
            changeLanguage.value = LanIndex();
            racingToggle.isOn = GameDataMgr.Instance.playerData.isRacingSkill;
            racingToggle.onValueChanged.AddListener(OnRacingSkill);
            // Here the listener is attached first. A Toggle only fires when its value changes, so
            // if the prefab starts with this toggle on, OnShowGameTime(false) runs and hides the
            // home screen's game time.
            showGameTimeToggle.onValueChanged.AddListener(OnShowGameTime);
            showGameTimeToggle.isOn = false;
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
            allLevelupBtn.onClick.RemoveAllListeners();            
            partIp1.onValueChanged.RemoveAllListeners();
            partIp2.onValueChanged.RemoveAllListeners();
            partIp3.onValueChanged.RemoveAllListeners();
            cupIp4.onValueChanged.RemoveAllListeners();
            honorIp.onValueChanged.RemoveAllListeners();
            moneyIp.onValueChanged.RemoveAllListeners();
            populerityIp.onValueChanged.RemoveAllListeners();
            diamondIp.onValueChanged.RemoveAllListeners();
            soundToggle.onValueChanged.RemoveAllListeners();
            taskIp.onValueChanged.RemoveAllListeners();
            missionIp.onValueChanged.RemoveAllListeners();
            taskBtn.onClick.RemoveAllListeners();
            missionBtn.onClick.RemoveAllListeners();
            changeLanguage.onValueChanged.RemoveAllListeners();
            racingToggle.onValueChanged.RemoveAllListeners();
        }
        /// <summary>
        /// Overwrites each stored value whose field has text. For example, typing 500 in the
        /// popularity field sets popularity to 500. Money is converted with GameUtils.StrToList
        /// rather than parsed as a number. A parse throws on non-numeric text, which stops the
        /// later fields from being applied and the panel from closing.
        /// </summary>
        private void OnOKButton()
        {
            if (!string.IsNullOrEmpty(money))
            {
                GameDataMgr.Instance.myMoney = GameUtils.StrToList(money);
            }
            if (!string.IsNullOrEmpty(popularity))
            {
                GameDataMgr.Instance.popularity = long.Parse(popularity);
            }
            if (!string.IsNullOrEmpty(diamond))
            {
                GameDataMgr.Instance.diamond = long.Parse(diamond);
            }
            if (!string.IsNullOrEmpty(part1))
            {
                GameDataMgr.Instance.carPart1 = int.Parse(part1);
            }
            if (!string.IsNullOrEmpty(part2))
            {
                GameDataMgr.Instance.carPart2 = int.Parse(part2);
            }
            if (!string.IsNullOrEmpty(part3))
            {
                GameDataMgr.Instance.carPart3 = int.Parse(part3);
            }
            if (!string.IsNullOrEmpty(honor))
            {
                GameDataMgr.Instance.honor = long.Parse(honor);
            }
            if (!string.IsNullOrEmpty(cup))
            {
                GameDataMgr.Instance.trophy = long.Parse(cup);
            }
            Close();
        }

        /// <summary>
        /// Same fields as OnOKButton, but each value is added to the current one. For example,
        /// popularity 1200 plus a typed 300 gives 1500. Money is combined in its list form through
        /// GameUtils.Add.
        /// </summary>
        private void OnAdd()
        {
            if (!string.IsNullOrEmpty(money))
            {
                GameDataMgr.Instance.myMoney = GameUtils.Add(GameDataMgr.Instance.myMoney, GameUtils.StrToList(money));
            }
            if (!string.IsNullOrEmpty(popularity))
            {
                GameDataMgr.Instance.popularity += long.Parse(popularity);
            }
            if (!string.IsNullOrEmpty(diamond))
            {
                GameDataMgr.Instance.diamond += long.Parse(diamond);
            }
            if (!string.IsNullOrEmpty(part1))
            {
                GameDataMgr.Instance.carPart1 += int.Parse(part1);
            }
            if (!string.IsNullOrEmpty(part2))
            {
                GameDataMgr.Instance.carPart2 += int.Parse(part2);
            }
            if (!string.IsNullOrEmpty(part3))
            {
                GameDataMgr.Instance.carPart3 += int.Parse(part3);
            }
            if (!string.IsNullOrEmpty(honor))
            {
                GameDataMgr.Instance.honor += long.Parse(honor);
            }
            if (!string.IsNullOrEmpty(cup))
            {
                GameDataMgr.Instance.trophy += long.Parse(cup);
            }
            Close();
        }

        private void OnMoneyChanged(string inp)
        {
            money = inp;
        }



        private void OnPopulerityChanged(string inp)
        {
            popularity = inp;
        }


        /// <summary>
        /// Sets the workshop unlock indexes to fixed values (8 for parking, 6 for the others) and
        /// moves test work and passenger flow to the last entry of their config lists. It then
        /// fills every unlock list with all config indexes. The panel stays open afterwards.
        /// </summary>
        private void AllLevelUp()
        {
            GameDataMgr.Instance.workshopData.unlockCarStopIndex = 8;
            GameDataMgr.Instance.workshopData.unlockCarWashIndex = 6;
            GameDataMgr.Instance.workshopData.unlockCarRepairIndex = 6;
            GameDataMgr.Instance.workshopData.unlockCarPaintIndex = 6;
            GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex = 6;
            GameDataMgr.Instance.playerData.testWorkIndex = GameDataMgr.Instance.testWorkLevelUpConfiges.Count - 1;
            GameDataMgr.Instance.playerData.passengerFlowIndex = GameDataMgr.Instance.passengerLevelUpConfigs.Count - 1;
            // Replaces the whole worker list with 24 new workers, ids 0 to 23, each built with
            // 149.
            List<WorkerData> workerData = new List<WorkerData>();
            for (int i = 0; i < 24; i++)
            {
                WorkerData wData = new WorkerData(i, 149);
                workerData.Add(wData);
            }
            GameDataMgr.Instance.workshopData.workerDatas = workerData;

            // The Contains check means indexes already unlocked are not added twice, so each list
            // ends up holding 0 to Count-1 exactly once plus any earlier entries.
            for (int i = 0; i < GameDataMgr.Instance.repairConfigs.Count; i++)
            {
                if (!GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Contains(i))
                {
                    GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Add(i);
                }
            }
            for (int i = 0; i < GameDataMgr.Instance.washConfigs.Count; i++)
            {
                if (!GameDataMgr.Instance.workshopData.washItemUnlockIndex.Contains(i))
                {
                    GameDataMgr.Instance.workshopData.washItemUnlockIndex.Add(i);
                }
            }

            for (int i = 0; i < GameDataMgr.Instance.paintConfigs.Count; i++)
            {
                if (!GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Contains(i))
                {
                    GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Add(i);
                }
            }

            for (int i = 0; i < GameDataMgr.Instance.performanceConfigs.Count; i++)
            {
                if (!GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Contains(i))
                {
                    GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Add(i);
                }
            }
        }

        private void OnPart1(string str)
        {
            part1 = str;
        }
        private void OnPart2(string str)
        {
            part2 = str;
        }
        private void OnPart3(string str)
        {
            part3 = str;
        }
        private void OnCup(string str)
        {
            cup = str;
        }
        private void OnDiamond(string str)
        {
            diamond = str;
        }
        private void OnHonor(string str)
        {
            honor = str;
        }

        /// <summary>
        /// Saves the sound flag. Turning it on starts looping background music, and turning it off
        /// stops both sound effects and music.
        /// </summary>
        void OnSoundChaged(bool b)
        {
            GameDataMgr.Instance.playerData.isSound = b;
            if (b == true)
            {
                UnitySingleton<SoundManager>.Instance.PlayMusic("Sounds/Music01.mp3", true);
            }
            else
            {
                UnitySingleton<SoundManager>.Instance.StopAllSounds();
                UnitySingleton<SoundManager>.Instance.StopMusic();
            }
        }

        private void OnTaskChanged(string str)
        {
            taskStr = str;
        }

        private void OnMissionChanged(string str)
        {
            missionStr = str;
        }
        /// <summary>
        /// Splits the text on commas, so "3,7" gives "3" and "7", and gives progress equal to each
        /// config's Target. Only ids already present in missionCurrent are touched. Spaces are not
        /// trimmed, so "3, 7" yields " 7", which will not match.
        /// </summary>
        private void OnTask()
        {
            if (string.IsNullOrEmpty(taskStr))
                return;
            string[] tasks = taskStr.Split(',');
            for (int i = 0; i < tasks.Length; i++)
            {
                if (GameDataMgr.Instance.playerData.assistantData.missionCurrent.ContainsKey(tasks[i]))
                {
                    GameDataMgr.Instance.AddAssistant(tasks[i], GameConfigDataBase.GetConfigData<TaskAssistantConfig>(tasks[i]).Target, true);
                }
            }
        }

        /// <summary>
        /// Same as OnTask, but uses the mission data, MissionConfig and AddMission.
        /// </summary>
        private void OnMisson()
        {
            if (string.IsNullOrEmpty(missionStr))
                return;
            string[] tasks = missionStr.Split(',');
            for (int i = 0; i < tasks.Length; i++)
            {
                if (GameDataMgr.Instance.playerData.missionData.missionCurrent.ContainsKey(tasks[i]))
                {
                    GameDataMgr.Instance.AddMission(tasks[i], GameConfigDataBase.GetConfigData<MissionConfig>(tasks[i]).Target, true);
                }
            }
        }

        /// <summary>
        /// Option values outside 0 to 2 leave the language unchanged.
        /// </summary>
        private void OnChangeLanguage(int value)
        {
            switch (value)
            {
                case 0:
                    GameLaunch.Instance.lanType = LanType.CN;
                    break;
                case 1:
                    GameLaunch.Instance.lanType = LanType.HK;
                    break;
                case 2:
                    GameLaunch.Instance.lanType = LanType.EN;
                    break;
            }
        }

        private void OnRacingSkill(bool isOn)
        {
            GameDataMgr.Instance.playerData.isRacingSkill = isOn;
        }

        private void OnShowGameTime(bool isOn)
        {
            // homeUI may be null, in which case nothing happens.
            UIMgr.Instance.homeUI?.ShowGameTime(isOn);
        }
    }
}
