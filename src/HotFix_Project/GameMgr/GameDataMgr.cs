/*
 * Holds the game's shared runtime state in one lazily created instance: it loads every config
 * table in a coroutine, restores the player's saved JSON blobs from PlayerPrefs, builds lookup
 * tables and bonus multipliers, and writes the blobs back. Startup order matters: LoadConfigs runs
 * IE_LoadConfigs, which fills the config lists, then calls GetPlayerData, which pads the saves to
 * the config sizes and sets isInitData, then InitDatas, which reads playerData. Resource
 * properties wrap PlayerRes fields, so each change dispatches an EventMgr event, feeds mission or
 * achievement progress and usually saves. The remaining methods answer per-service, per-level
 * questions (costs, income, times, names) by indexing the config lists with ServiceItemData.level
 * and index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using LitJson;
using HotFix_Project;

/// <summary>
/// Every list and save object below stays null until IE_LoadConfigs, GetPlayerData and InitDatas
/// have run, so callers must wait for configCount to reach configTotal before using them.
/// </summary>
public class GameDataMgr
{
    public const float clickTime = 0.1f;
    public const float initTime = 1f;

    /// <summary>
    /// Filled in InitDatas by parsing the hex string #E84C3D; until then it holds the default
    /// Color.
    /// </summary>
    public Color redColor;

    /// <summary>
    /// Created on first access to Instance and never replaced afterwards, so all callers share one
    /// set of loaded configs and save data.
    /// </summary>
    private static GameDataMgr _Instance;
    public static GameDataMgr Instance
    {
        get
        {
            // There is no lock here; the instance is simply built on the first read of Instance.
            if(_Instance ==null)
            {
                _Instance = new GameDataMgr();
            }
            return _Instance;
        }
    }
    public GameState gameState;
    /// <summary>
    /// Rebuilt from the saved PLAYER_DATA JSON by GetPlayerData; most methods below dereference it
    /// without a null check, so they need loading to have finished.
    /// </summary>
    public PlayerData playerData;
    /// <summary>
    /// Money is stored as a List&lt;int&gt; converted with GameUtils.NumToList and ListToNum, so it
    /// can hold amounts larger than one int; the getter returns the list object held in PlayerRes
    /// itself.
    /// </summary>
    public List<int> myMoney
    {
        get
        {
            return playerRes.money;
        }
        set
        {
            // Only the last element's sign is checked; a negative value there replaces the whole
            // amount with a single zero, so overspending leaves { 0 }. An empty list throws at
            // this index.
            if (value[value.Count -1] < 0)
            {
                value = new List<int>() { 0 };
            }
            // MoneyMission runs before the assignment because it measures the gain as the new list
            // minus the still-old playerRes.money; after the next line that difference would be
            // zero.
            MoneyMission(value);
            playerRes.money = value;
            // Listeners receive the new list itself; the save that follows does nothing until
            // GetPlayerData has set isInitData.
            EventMgr.Instance.DispatchEvent("UPDATE_MONEY", value);
            SavePlayerResData();
        }
    }

    /// <summary>
    /// Unlike the other resource setters, this one does not call SavePlayerResData; the new value
    /// is persisted by the next resource save or SaveGame.
    /// </summary>
    public long popularity
    {
        get
        {
            return playerRes.popularity;
        }

        set
        {
            playerRes.popularity = value;
            EventMgr.Instance.DispatchEvent("UPDATE_POPULARITY", value);
            // Progress is set to the absolute popularity in set mode, not increased by a delta, so
            // lowering popularity also lowers those missions' progress unless they are already
            // claimed or at their target.
            PopularityMission(value);
        }
    }

    /// <summary>
    /// Only notifies and saves; no mission or achievement progress is tied to trophies here.
    /// </summary>
    public long trophy
    {
        get
        {
            return playerRes.trophy;
        }

        set
        {
            playerRes.trophy = value;
            EventMgr.Instance.DispatchEvent("UPDATE_TROPHY", value);
            SavePlayerResData();
        }
    }

    public long honor
    {
        get
        {
            return playerRes.honor;
        }

        set
        {
            playerRes.honor = value;
            EventMgr.Instance.DispatchEvent("UPDATE_HONOR", value);
            // Writes the new total into achievements 18 to 22 and assistant task 33; those calls
            // save PlayerData, and the next line then saves PlayerRes.
            UpdateHonorMission(value);
            SavePlayerResData();
        }
    }

    public long diamond
    {
        get
        {
            return playerRes.diamond;

        }
        set
        {
            // DiamondMission reads the old balance from playerRes.diamond to compute the gain, so
            // it must run before the assignment; spending is ignored there.
            DiamondMission(value);
            playerRes.diamond = value;
            EventMgr.Instance.DispatchEvent("UPDATE_DIAMOND", value);
            SavePlayerResData();
        }
    }

    /// <summary>
    /// The three part setters share one event name and pass the part number 1, 2 or 3 rather than
    /// the new amount, so listeners read the count back from the property.
    /// </summary>
    public long carPart1
    {
        get
        {
            return playerRes.carPart1;
        }

        set
        {
            playerRes.carPart1 = value;
            EventMgr.Instance.DispatchEvent("UPDATE_CAR_PARTS", 1);
            SavePlayerResData();
        }
    }

    public long carPart2
    {
        get
        {
            return playerRes.carPart2;
        }

        set
        {
            playerRes.carPart2 = value;
            EventMgr.Instance.DispatchEvent("UPDATE_CAR_PARTS", 2);
            SavePlayerResData();
        }
    }

    public long carPart3
    {
        get
        {
            return playerRes.carPart3;
        }

        set
        {
            playerRes.carPart3 = value;
            EventMgr.Instance.DispatchEvent("UPDATE_CAR_PARTS", 3);
            SavePlayerResData();
        }
    }
    /// <summary>
    /// Config tables filled by IE_LoadConfigs; a row's position in its list is the index used by
    /// ServiceItemData.index, worker skillIndex and the saved progress lists, so reordering a table
    /// shifts all saved references into it.
    /// </summary>
    public List<PassengerFlowLevelUpConfig> passengerLevelUpConfigs;
    public List<RepairConfig> repairConfigs;
    public List<WashConfig> washConfigs;
    public List<PaintConfig> paintConfigs;
    public List<PerformanceConfig> performanceConfigs;
    /// <summary>
    /// Built from the service configs as (parsed id, base GetMoeny) pairs and sorted by money
    /// ascending, so the first entry is the cheapest base payout.
    /// </summary>
    public List<IdMoney> repairIdMoney;
    public List<IdMoney> washIdMoney;
    public List<IdMoney> paintIdMoney;
    public List<IdMoney> performanceIdMoney;
    public List<WorkerConfig> workerConfigs;
    public List<RestConfig> restConfigs;
    public List<GasStationConfig> gasStationConfigs;
    public List<AutoPartsMarketConfig> autoPartsMarketConfigs;
    public List<TestWorkLevelUpConfige> testWorkLevelUpConfiges;
    public List<WorkerLevelUpConfig> workerLevelUpConfigs;
    public List<DiamondConfig> diamondConfigs;
    public List<AutoGuideConfig> autoGuideConfigs;
    public List<WorkersSkillLevelConfig> workersSkillLevelConfigs;
    public List<DailyConfig> dailyConfigs;
    public List<MissionConfig> missionConfigs;
    public List<TaskAssistantConfig> taskAssistantConfigs;
    public List<int> leaveExpressionIndex;
    public List<int> unrepairExpressionIndex;
    public List<int> perfectExpressionIndex;
    public List<int> inExpressionIndex;

    /// <summary>
    /// Taken from GameLaunch in InitDatas; these fields refer to the same list objects GameLaunch
    /// holds, so editing one edits both.
    /// </summary>
    public List<long> unlockStopNeedMoney;
    public List<long> unlockRepairNeedMoney;
    public List<long> unlockWashNeedMoney;
    public List<long> unlockPaintNeedMoney;
    public List<long> unlockPerformanceNeedMoney;
    public List<long> unlockCheckoutNeedMoney;
    public List<string> carNames;
    /// <summary>
    /// Keyed by service; repair and wash need no popularity, while paint and performance read their
    /// thresholds from GameLaunch.
    /// </summary>
    public Dictionary<SERVICE_TYPE, long> unlockSpaceNeedPopularity;
    public Dictionary<SERVICE_TYPE, long> unlockSpaceNeedMoney;
    public Dictionary<GUIDE_NEED_POPULARITY, int> unlockSpecialNeedPopularity;
    public List<RaceCarConfig> raceCarConfigs;
    public List<CarHandbookConfig> carHandbookConfigs;
    public List<CarLevelUpConfig> carLevelUpConfigs;
    public List<AchievementConfig> achievementConfigs;
    public List<string> racingCarNames;
    public List<DialogueConfig> dialogueConfigs;
    public List<UsedCarMarketConfig> usedCarMarketConfigs;
    /// <summary>
    /// All four are set to the same value in InitDatas; nothing in this class changes them
    /// afterwards.
    /// </summary>
    public int AdDoubleCheckoutTimeNum;
    public int AdTeamTimeNum;
    public int AdCheckoutSpeedTimeNum;
    public int AdSelfDrivingTimeNum;
    /// <summary>
    /// Each value is the UpValue of the diamond config row currently selected for its tab in
    /// playerData.diamondLevelIndex, parsed in InitDatas; most are divided by 100, but
    /// diamondADTeam, diamondADTestWork and diamondDiamond keep the raw number.
    /// </summary>
    public float diamondMoveSpeed;
    public float diamondRestRevenue;
    public float diamondMarketRevenue;
    public float diamondGasRevenue;
    public float diamondADMoney;
    public float diamondADTeam;
    public float diamondADTestWork;
    public float diamondDiamond;
    public float diamondTestworkEfficiency;
    public float diamondRepairEfficiency;
    public float diamondWashEfficiency;
    public float diamondPaintEfficiency;
    public float diamondPerformanceEfficiency;
    public float diamondTestWorkerLevelup;
    public float diamondRepairWorkerLevelup;
    public float diamondWashWorkerLevelup;
    public float diamondPaintWorkerLevelup;
    public float diamondPerformanceWorkerLevelup;
    public float diamondRepairSkill;
    public float diamondWashSkill;
    public float diamondPerformanceSkill;
    public float diamondPaintSkill;
    public float diamondRestLevelup;
    public float diamondGasLevelup;
    public float diamondMarketLevelup;
    public float diamondPassengerLevelup;
    public float diamondAllRevenue;
    public Dictionary<SERVICE_TYPE, List<string>> effectNames;
    public int unlockDiamodNeedPopularty;
    /// <summary>
    /// Six slots per list, filled in InitDatas; position is the parking slot, and the first two
    /// slots have zero requirement and zero price.
    /// </summary>
    public List<UnlockUsedcarParkingData> unlockBuyParkingDatas;
    public List<UnlockUsedcarParkingData> unlockSellParkingDatas;

    /// <summary>
    /// configCount goes up by one per finished load step until it equals configTotal, which lets a
    /// loading screen show configCount / configTotal as progress.
    /// </summary>
    public int configCount;
    public int configTotal;

    /// <summary>
    /// Backing store for the resource properties above; saved under the PlayerResData key.
    /// </summary>
    public PlayerRes playerRes;

    /// <summary>
    /// Race, market and workshop save blobs, each saved under its own PlayerPrefs key and recreated
    /// empty by GetPlayerData when missing.
    /// </summary>
    public GroupMatchData groupMatchData;
    public KnockoutData knockoutData;
    public SuperCityRacingData superCityRacingData;
    public ChallengeRacingData challengeRacingData;
    public AutomarketData automarketData;
    public WorkshopData workshopData;
    /// <summary>
    /// Shared by all RandomNum calls so draws continue one sequence instead of starting a new
    /// generator on each call.
    /// </summary>
    private static System.Random random = new System.Random();

    /// <summary>
    /// Set only at the end of GetPlayerData; every Save method returns early while it is false, so
    /// nothing is written while the save data is half built.
    /// </summary>
    private bool isInitData = false;

    /// <summary>
    /// The counters are reset first, then the coroutine is started through the ILRuntime wrapper,
    /// because this class does not derive from MonoBehaviour and has no StartCoroutine of its own.
    /// </summary>
    public void LoadConfigs()
    {
        configCount = 0;
        // The steps below add up to 24: 23 config tables plus the final player data step.
        configTotal = 24;//要加载多少，这里就是多少  目前是24
        UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_LoadConfigs());
    }

    /// <summary>
    /// Each step picks a source, GameConfigDataBase.GetConfigDatas when GameLaunch.isDebug is set
    /// and the precompiled *_List tables otherwise, then yields once and bumps configCount. Only
    /// the end depends on order: GetPlayerData needs the service, car level, diamond, achievement,
    /// auto guide, mission, assistant and daily tables, and InitDatas needs playerData.
    /// </summary>
    private IEnumerator IE_LoadConfigs()
    {
        bool isDebug = GameLaunch.Instance.isDebug;

        if (isDebug)
        {
            // In release mode the precompiled list object is assigned directly, so this field and
            // the *_List class share one list.
            passengerLevelUpConfigs = GameConfigDataBase.GetConfigDatas<PassengerFlowLevelUpConfig>();
        }
        else
        {
            passengerLevelUpConfigs = PassengerFlowLevelUpConfig_List.passengerflowlevelupconfig_list;
        }
        
        // Unity's scheduler ignores the yielded value itself; any object that is not a yield
        // instruction simply resumes the coroutine next frame.
        yield return passengerLevelUpConfigs;//等一帧加载
        configCount = configCount + 1;//加载一个加1

        if (isDebug)
        {
            repairConfigs = GameConfigDataBase.GetConfigDatas<RepairConfig>();
        }
        else
        {
            repairConfigs = RepairConfig_List.repairconfig_list;
        }
        
        // Rebuilt from scratch on each load, so calling LoadConfigs again does not append
        // duplicates.
        repairIdMoney = new List<IdMoney>();
        // int.Parse throws on a non-numeric id; an exception inside the coroutine ends it, leaving
        // later tables unloaded and configCount short of configTotal.
        for (int i = 0; i < repairConfigs.Count; i++)
        {
            IdMoney idMoney = new IdMoney
            {
                id = int.Parse(repairConfigs[i].id),
                money = repairConfigs[i].GetMoeny,
            };
            repairIdMoney.Add(idMoney);
        }

        // List.Sort is not stable, so configs with equal base money may come out in any order.
        repairIdMoney.Sort((left, right) =>
        {
            return left.money.CompareTo(right.money);
        });
        yield return repairConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            testWorkLevelUpConfiges = GameConfigDataBase.GetConfigDatas<TestWorkLevelUpConfige>();
        }
        else
        {
            testWorkLevelUpConfiges = TestWorkLevelUpConfige_List.testworklevelupconfige_list;
        }
        yield return testWorkLevelUpConfiges;
        configCount = configCount + 1;

        if (isDebug)
        {
            washConfigs = GameConfigDataBase.GetConfigDatas<WashConfig>();
        }
        else
        {
            washConfigs = WashConfig_List.washconfig_list;
        }
        
        washIdMoney = new List<IdMoney>();
        for (int i = 0; i < washConfigs.Count; i++)
        {
            IdMoney idMoney = new IdMoney
            {
                id = int.Parse(washConfigs[i].id),
                money = washConfigs[i].GetMoeny,
            };
            washIdMoney.Add(idMoney);
        }

        washIdMoney.Sort((left, right) =>
        {
            return left.money.CompareTo(right.money);
        });
        yield return washConfigs;
        configCount = configCount + 1;

       

        if (isDebug)
        {
            paintConfigs = GameConfigDataBase.GetConfigDatas<PaintConfig>();
        }
        else
        {
            paintConfigs = PaintConfig_List.paintconfig_list;
        }
        
        paintIdMoney = new List<IdMoney>();
        for (int i = 0; i < paintConfigs.Count; i++)
        {
            IdMoney idMoney = new IdMoney
            {
                id = int.Parse(paintConfigs[i].id),
                money = paintConfigs[i].GetMoeny,
            };
            paintIdMoney.Add(idMoney);
        }

        paintIdMoney.Sort((left, right) =>
        {
            return left.money.CompareTo(right.money);
        });
        yield return paintConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            performanceConfigs = GameConfigDataBase.GetConfigDatas<PerformanceConfig>();
        }
        else
        {
            performanceConfigs = PerformanceConfig_List.performanceconfig_list;
        }
        
        performanceIdMoney = new List<IdMoney>();
        for (int i = 0; i < performanceConfigs.Count; i++)
        {
            IdMoney idMoney = new IdMoney
            {
                id = int.Parse(performanceConfigs[i].id),
                money = performanceConfigs[i].GetMoeny,
            };
            performanceIdMoney.Add(idMoney);
        }

        performanceIdMoney.Sort((left, right) =>
       {
           return left.money.CompareTo(right.money);
       });
        yield return performanceConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            workerLevelUpConfigs = GameConfigDataBase.GetConfigDatas<WorkerLevelUpConfig>();
        }
        else
        {
            workerLevelUpConfigs = WorkerLevelUpConfig_List.workerlevelupconfig_list;
        }
        
        yield return workerLevelUpConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            workerConfigs = GameConfigDataBase.GetConfigDatas<WorkerConfig>();
        }
        else
        {
            workerConfigs = WorkerConfig_List.workerconfig_list;
        }
        
        yield return workerConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            restConfigs = GameConfigDataBase.GetConfigDatas<RestConfig>();
        }
        else
        {
            restConfigs = RestConfig_List.restconfig_list;
        }
        
        yield return restConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            gasStationConfigs = GameConfigDataBase.GetConfigDatas<GasStationConfig>();
        }
        else
        {
            gasStationConfigs = GasStationConfig_List.gasstationconfig_list;
        }
        
        yield return gasStationConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            autoPartsMarketConfigs = GameConfigDataBase.GetConfigDatas<AutoPartsMarketConfig>();
            
        }
        else
        {
            autoPartsMarketConfigs = AutoPartsMarketConfig_List.autopartsmarketconfig_list;
            
        }
        yield return autoPartsMarketConfigs;
        configCount = configCount + 1;

       
        if (isDebug)
        {
            diamondConfigs = GameConfigDataBase.GetConfigDatas<DiamondConfig>();
        }
        else
        {
            diamondConfigs = DiamondConfig_List.diamondconfig_list;
        }
        yield return diamondConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            autoGuideConfigs = GameConfigDataBase.GetConfigDatas<AutoGuideConfig>();
        }
        else
        {
            autoGuideConfigs = AutoGuideConfig_List.autoguideconfig_list;
        }
        yield return autoGuideConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            usedCarMarketConfigs = GameConfigDataBase.GetConfigDatas<UsedCarMarketConfig>();
        }
        else
        {
            usedCarMarketConfigs = UsedCarMarketConfig_List.usedcarmarketconfig_list;
        }
        
        yield return usedCarMarketConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            dailyConfigs = GameConfigDataBase.GetConfigDatas<DailyConfig>();
        }
        else
        {
            dailyConfigs = DailyConfig_List.dailyconfig_list;
        }
        
        yield return dailyConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            workersSkillLevelConfigs = GameConfigDataBase.GetConfigDatas<WorkersSkillLevelConfig>();
        }
        else
        {
            workersSkillLevelConfigs = WorkersSkillLevelConfig_List.workersskilllevelconfig_list;
        }
        yield return workersSkillLevelConfigs;
        configCount = configCount + 1;
        // Missions and assistant tasks always come from GameConfigDataBase, whichever mode is set.
        missionConfigs = GameConfigDataBase.GetConfigDatas<MissionConfig>();
        yield return missionConfigs;
        configCount = configCount + 1;
        // No yield after this table, so it loads in the same frame as the missions while still
        // counting as its own step.
        taskAssistantConfigs = GameConfigDataBase.GetConfigDatas<TaskAssistantConfig>();
        configCount = configCount + 1;

        if (isDebug)
        {
            raceCarConfigs = GameConfigDataBase.GetConfigDatas<RaceCarConfig>();
        }
        else
        {
            raceCarConfigs = RaceCarConfig_List.racecarconfig_list;
        }
        
        yield return raceCarConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            carHandbookConfigs = GameConfigDataBase.GetConfigDatas<CarHandbookConfig>();
        }
        else
        {
            carHandbookConfigs = CarHandbookConfig_List.carhandbookconfig_list;
        }
        
        yield return carHandbookConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            carLevelUpConfigs = GameConfigDataBase.GetConfigDatas<CarLevelUpConfig>();
        }
        else
        {
            carLevelUpConfigs = CarLevelUpConfig_List.carlevelupconfig_list;
        }
        
        yield return carLevelUpConfigs;
        configCount = configCount + 1;
        if (isDebug)
        {
            achievementConfigs = GameConfigDataBase.GetConfigDatas<AchievementConfig>();
        } else
        {
            achievementConfigs = AchievementConfig_List.achievementconfig_list;
        }
        yield return achievementConfigs;
        configCount = configCount + 1;

        if (isDebug)
        {
            dialogueConfigs = GameConfigDataBase.GetConfigDatas<DialogueConfig>();
        }
        else
        {
            dialogueConfigs = DialogueConfig_List.dialogueconfig_list;
        }
        yield return dialogueConfigs;
        configCount = configCount + 1;


        // Loads MultConfig into GameConfigDataBase without counting a step or keeping a list here.
        GameConfigDataBase.ReadConfigData<MultConfig>();
        // Must run before InitDatas, which reads playerData.diamondLevelIndex to pick the diamond
        // multipliers.
        GetPlayerData();//加载完毕后读取用户数据
        InitDatas();
        // This last increment brings configCount to 24, equal to configTotal, only after player
        // data and the derived tables are ready.
        configCount = configCount + 1;
        UnitySingleton<ResMgr>.Instance.UnloadUnusedAssets();//加载完毕后释放无用的内存
    }

    /// <summary>
    /// If the clock now reads earlier than the last saved exit time, all four ad timers are reset
    /// to DateTime's default value; e.g. a save at 10:00 reopened with the clock at 09:00 clears
    /// them.
    /// </summary>
    public void CheckTimeIsCheat()
    {
        if (DateTime.Now < playerData.lastOffTime)
        {
            playerData.adDoubleTime = new DateTime();
            playerData.adTestworkTime = new DateTime();
            playerData.adTeamTime = new DateTime();
            playerData.adSelfdrivingTime = new DateTime();
        }
    }

    /// <summary>
    /// Copies each slot's state from the live station controllers into playerData.spaceParking,
    /// slot by slot; the saved stop, wash, repair, paint and performance arrays must be at least as
    /// long as the controllers' spaceDatas or indexing throws. Nothing is copied when either
    /// manager instance is missing.
    /// </summary>
    private void SaveWorkspaceDatas()
    {
        if (GameMgr.Instance ==null || WorkSpaceMgr.Instance == null)
        {
            return;
        }

        // Each loop runs over the controller's slot count, not the saved array's length.
        for (int i = 0; i < WorkSpaceMgr.Instance.carStopCtrl.spaceDatas.Count; i++)
        {
            playerData.spaceParking.stop[i].isUsed = WorkSpaceMgr.Instance.carStopCtrl.spaceDatas[i].isUsed;
            playerData.spaceParking.stop[i].carName = WorkSpaceMgr.Instance.carStopCtrl.spaceDatas[i].targetCarName;
            playerData.spaceParking.stop[i].serviceDatas = WorkSpaceMgr.Instance.carStopCtrl.spaceDatas[i].serviceDatas;
        }
        for (int i = 0; i < WorkSpaceMgr.Instance.washCtrl.spaceDatas.Count; i++)
        {
            playerData.spaceParking.wash[i].isUsed = WorkSpaceMgr.Instance.washCtrl.spaceDatas[i].isUsed;
            playerData.spaceParking.wash[i].carName = WorkSpaceMgr.Instance.washCtrl.spaceDatas[i].targetCarName;
            playerData.spaceParking.wash[i].serviceDatas = WorkSpaceMgr.Instance.washCtrl.spaceDatas[i].serviceDatas;
        }
        for (int i = 0; i < WorkSpaceMgr.Instance.repairCtrl.spaceDatas.Count; i++)
        {
            playerData.spaceParking.repair[i].isUsed = WorkSpaceMgr.Instance.repairCtrl.spaceDatas[i].isUsed;
            playerData.spaceParking.repair[i].carName = WorkSpaceMgr.Instance.repairCtrl.spaceDatas[i].targetCarName;
            playerData.spaceParking.repair[i].serviceDatas = WorkSpaceMgr.Instance.repairCtrl.spaceDatas[i].serviceDatas;
        }
        for (int i = 0; i < WorkSpaceMgr.Instance.paintCtrl.spaceDatas.Count; i++)
        {
            playerData.spaceParking.paint[i].isUsed = WorkSpaceMgr.Instance.paintCtrl.spaceDatas[i].isUsed;
            playerData.spaceParking.paint[i].carName = WorkSpaceMgr.Instance.paintCtrl.spaceDatas[i].targetCarName;
            playerData.spaceParking.paint[i].serviceDatas = WorkSpaceMgr.Instance.paintCtrl.spaceDatas[i].serviceDatas;
        }
        for (int i = 0; i < WorkSpaceMgr.Instance.performanceCtrl.spaceDatas.Count; i++)
        {
            playerData.spaceParking.performance[i].isUsed = WorkSpaceMgr.Instance.performanceCtrl.spaceDatas[i].isUsed;
            playerData.spaceParking.performance[i].carName = WorkSpaceMgr.Instance.performanceCtrl.spaceDatas[i].targetCarName;
            playerData.spaceParking.performance[i].serviceDatas = WorkSpaceMgr.Instance.performanceCtrl.spaceDatas[i].serviceDatas;
        }
    }

    /// <summary>
    /// Refills the lucky chances to 8 and stamps the refill time once the 4:00 boundary from
    /// IsUpdateLucky has passed; calling it again before the next boundary does nothing.
    /// </summary>
    public void UpdateLuckyData()
    {       
        if (IsUpdateLucky())
        {
            playerData.luckyData.chanceNum = 8;
            playerData.luckyData.updateTime = DateTime.Now;
        }
    }
    /// <summary>
    /// The next reset is 4:00 on the day of the last update if that update happened before 4:00,
    /// otherwise 4:00 on the following day. E.g. last update at 02:30 on day D is due at 04:00 on
    /// D; last update at 10:00 on D is due at 04:00 on D+1.
    /// </summary>
    bool IsUpdateLucky()
    {
        // Only the date part is kept, so the 4 or 28 hours below are counted from midnight of the
        // last update day.
        DateTime updateTime = new DateTime(playerData.luckyData.updateTime.Year, playerData.luckyData.updateTime.Month, playerData.luckyData.updateTime.Day);
        TimeSpan currTime = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0);
        DateTime nextUpdateTime;
        if (playerData.luckyData.updateTime.Hour < 4)
        {
            nextUpdateTime = updateTime.AddHours(4);
        }
        else
        {
            nextUpdateTime = updateTime.AddHours(28);
        }
        // Both times are measured in seconds since the Unix epoch on the same local clock, so this
        // comparison matches comparing the DateTime values directly.
        TimeSpan updateTimeT = nextUpdateTime - new DateTime(1970, 1, 1, 0, 0, 0);
        if (currTime.TotalSeconds >= updateTimeT.TotalSeconds)
        {

            return true;
        }
        return false;
    }
    /// <summary>
    /// 取出几个不同的随机数
    /// </summary>
    /// <param name="wantNum">几个随机数</param>
    /// <param name="dataCount">随机数范围</param>
    /// <returns></returns>
    public static List<int> RandomNum(int wantNum, int dataCount)
    {
       
        // Draws from 0 to dataCount inclusive, because Next's upper bound is exclusive and
        // dataCount + 1 is passed; duplicates are redrawn and values come back in draw order.
        // wantNum must not exceed dataCount + 1 or the loop never ends, e.g. RandomNum(3, 4)
        // returns three distinct values from 0 to 4.
        HashSet<int> hashSet = new HashSet<int>();
        List<int> list = new List<int>();
        while (hashSet.Count < wantNum)
        {
            int hashSetValue = random.Next(0, dataCount + 1);
            if (hashSet.Add(hashSetValue))
            {
                list.Add(hashSetValue);
            }
        }
        return list;

    }
    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    public void InitDatas()
    {
        // Name lists follow config order, so carNames[i] matches autoGuideConfigs[i] and
        // racingCarNames[i] matches carHandbookConfigs[i].
        carNames = new List<string>();
        for (int i = 0; i < autoGuideConfigs.Count; i++)
        {
            carNames.Add(autoGuideConfigs[i].ModelName);
        }

        racingCarNames = new List<string>();
        for (int i = 0; i < carHandbookConfigs.Count; i++)
        {
            racingCarNames.Add(carHandbookConfigs[i].ModelName);
        }

        // The bool result of TryParseHtmlString is ignored.
        ColorUtility.TryParseHtmlString("#E84C3D", out redColor);
        unlockSpaceNeedPopularity = new Dictionary<SERVICE_TYPE, long>()
        {
            {SERVICE_TYPE.REPAIR,0 },
            {SERVICE_TYPE.WASH,0 },
            {SERVICE_TYPE.PAINT,GameLaunch.Instance.unlockPaintStationNeedPopularity },
            {SERVICE_TYPE.PERFORMANCE,GameLaunch.Instance.unlockPerformanceStationNeedPopularity },
        };
        unlockSpaceNeedMoney = new Dictionary<SERVICE_TYPE, long>()
        {
            {SERVICE_TYPE.REPAIR,5000 },
            {SERVICE_TYPE.WASH,2000 },
            {SERVICE_TYPE.PAINT,GameLaunch.Instance.unlockPaintStationNeedMoney },
            {SERVICE_TYPE.PERFORMANCE,GameLaunch.Instance.unlockPerformanceStationNeedMoney },
        };

        // Feature unlock thresholds by popularity; the first five are fixed here and the rest come
        // from GameLaunch.
        unlockSpecialNeedPopularity = new Dictionary<GUIDE_NEED_POPULARITY, int>()
        {
            {GUIDE_NEED_POPULARITY.WORKER,7 },
            {GUIDE_NEED_POPULARITY.ITEM,10},
            {GUIDE_NEED_POPULARITY.AD,15 },
            {GUIDE_NEED_POPULARITY.PASSENGERFLOW,20},
            {GUIDE_NEED_POPULARITY.LUCKY,50 },
            {GUIDE_NEED_POPULARITY.RACING,GameLaunch.Instance.unlockRacingNeedPopularty},
            {GUIDE_NEED_POPULARITY.MARKET,GameLaunch.Instance.unlockMarketNeedPopularty},
            {GUIDE_NEED_POPULARITY.USEDCAR_MARKET,GameLaunch.Instance.unlockUsedCarMarketNeedPopularty },
            {GUIDE_NEED_POPULARITY.GASSTATION,GameLaunch.Instance.unlockGasStationNeedPopularty},

        };

        

        // The buy side requirements rise from 1000 to 6000 while the sell side rise from 6 to 60,
        // with the same money steps of 20000, 60000, 200000 and 600000.
        unlockBuyParkingDatas = new List<UnlockUsedcarParkingData>()
        {
            new UnlockUsedcarParkingData(){unlockNeed=0,needMoney=0 },
            new UnlockUsedcarParkingData(){unlockNeed=0,needMoney=0 },
            new UnlockUsedcarParkingData(){unlockNeed=1000,needMoney=20000},
            new UnlockUsedcarParkingData(){unlockNeed=1500,needMoney=60000 },
            new UnlockUsedcarParkingData(){unlockNeed=3000,needMoney=200000},
            new UnlockUsedcarParkingData(){unlockNeed=6000,needMoney=600000 },
        };
        unlockSellParkingDatas = new List<UnlockUsedcarParkingData>()
        {
            new UnlockUsedcarParkingData(){unlockNeed=0,needMoney=0 },
            new UnlockUsedcarParkingData(){unlockNeed=0,needMoney=0 },
            new UnlockUsedcarParkingData(){unlockNeed=6,needMoney=20000},
            new UnlockUsedcarParkingData(){unlockNeed=15,needMoney=60000 },
            new UnlockUsedcarParkingData(){unlockNeed=30,needMoney=200000},
            new UnlockUsedcarParkingData(){unlockNeed=60,needMoney=600000 },
        };
        unlockDiamodNeedPopularty = GameLaunch.Instance.unlockDiamondNeedPopularty;


        
        unlockStopNeedMoney = GameLaunch.Instance.unlockStopNeedMoney;
        unlockRepairNeedMoney = GameLaunch.Instance.unlockRepairNeedMoney;
        unlockWashNeedMoney = GameLaunch.Instance.unlockWashNeedMoney;
        unlockPaintNeedMoney = GameLaunch.Instance.unlockPaintNeedMoney;
        unlockPerformanceNeedMoney = GameLaunch.Instance.unlockPerformanceNeedMoney;
        unlockCheckoutNeedMoney = GameLaunch.Instance.unlockCheckoutNeedMoney;


        
        leaveExpressionIndex = new List<int>() { 3, 4 };
        perfectExpressionIndex = new List<int>() { 6, 7, 8 };
        unrepairExpressionIndex = new List<int>() { 3, 5, 9 };
        inExpressionIndex = new List<int>() { 2, 4, 5 };



        // Only REPAIR has effect names; the other services map to empty lists, so a lookup by any
        // of the four keys returns a list rather than failing.
        effectNames = new Dictionary<SERVICE_TYPE, List<string>>()
        {
            { SERVICE_TYPE.REPAIR,new List<string>(){    "OilStains",    "Smoke01",    "Smoke02",    "Spark", } },
            { SERVICE_TYPE.WASH,new List<string>(){} },
            { SERVICE_TYPE.PAINT,new List<string>(){} },
             { SERVICE_TYPE.PERFORMANCE,new List<string>() },

        };

        // diamondLevelIndex slots 0 to 26 must all exist; a fresh save gets one slot per block of
        // six configs, so it needs at least 162 diamond rows. E.g. a slot pointing at a row whose
        // UpValue is "15" gives 0.15. InvariantCulture keeps '.' as the decimal separator whatever
        // the device locale.
        diamondMoveSpeed = float.Parse(diamondConfigs[playerData.diamondLevelIndex[0]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondRestRevenue = float.Parse(diamondConfigs[playerData.diamondLevelIndex[1]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondMarketRevenue = float.Parse(diamondConfigs[playerData.diamondLevelIndex[2]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondGasRevenue = float.Parse(diamondConfigs[playerData.diamondLevelIndex[3]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondADMoney = float.Parse(diamondConfigs[playerData.diamondLevelIndex[4]].UpValue, CultureInfo.InvariantCulture) / 100;
        // These three skip the division by 100 and keep UpValue as parsed.
        diamondADTeam = float.Parse(diamondConfigs[playerData.diamondLevelIndex[5]].UpValue, CultureInfo.InvariantCulture);
        diamondADTestWork = float.Parse(diamondConfigs[playerData.diamondLevelIndex[6]].UpValue, CultureInfo.InvariantCulture);
        diamondDiamond = float.Parse(diamondConfigs[playerData.diamondLevelIndex[7]].UpValue, CultureInfo.InvariantCulture);
        diamondTestworkEfficiency = float.Parse(diamondConfigs[playerData.diamondLevelIndex[8]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondRepairEfficiency = float.Parse(diamondConfigs[playerData.diamondLevelIndex[9]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondWashEfficiency = float.Parse(diamondConfigs[playerData.diamondLevelIndex[10]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondPaintEfficiency = float.Parse(diamondConfigs[playerData.diamondLevelIndex[11]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondPerformanceEfficiency = float.Parse(diamondConfigs[playerData.diamondLevelIndex[12]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondTestWorkerLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[13]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondRepairWorkerLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[14]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondWashWorkerLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[15]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondPaintWorkerLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[16]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondPerformanceWorkerLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[17]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondRepairSkill = float.Parse(diamondConfigs[playerData.diamondLevelIndex[18]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondWashSkill = float.Parse(diamondConfigs[playerData.diamondLevelIndex[19]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondPerformanceSkill = float.Parse(diamondConfigs[playerData.diamondLevelIndex[20]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondPaintSkill = float.Parse(diamondConfigs[playerData.diamondLevelIndex[21]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondRestLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[22]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondGasLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[23]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondMarketLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[24]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondPassengerLevelup = float.Parse(diamondConfigs[playerData.diamondLevelIndex[25]].UpValue, CultureInfo.InvariantCulture) / 100;
        diamondAllRevenue = float.Parse(diamondConfigs[playerData.diamondLevelIndex[26]].UpValue, CultureInfo.InvariantCulture) / 100;

        AdDoubleCheckoutTimeNum = 120;
        AdTeamTimeNum = 120;
        AdCheckoutSpeedTimeNum = 120;
        AdSelfDrivingTimeNum = 120;
    }

    /// <summary>
    /// 保存游戏
    /// </summary>
    public void SaveGame()
    {
        // CheckTimeIsCheat must run before lastOffTime is overwritten, since it compares the clock
        // with the previous exit time.
        if (!isInitData || playerData == null)
        {
            return;
        }
        //处理时间作弊的行为
        CheckTimeIsCheat();
        playerData.lastOffTime = DateTime.Now;
        // Workspace slots are copied into playerData before it is serialized by SavePlayerData
        // below.
        SaveWorkspaceDatas();

        SavePlayerData();
        SavePlayerResData();
        // The blobs are written one after another, and each method checks isInitData and its own
        // object again, so a null blob is skipped without stopping the others.
        SaveGroupMatchData();
        SaveKnockoutData();
        SaveCityRacingData();
        SaveChallengeRacingData();
        SaveAutomarketData();
        SaveWorkshopData();

    }
    public void SavePlayerData()
    {
        if (!isInitData || playerData == null)
        {
            return;
        }
        // Serializes the whole playerData with LitJson into one PlayerPrefs string; flushing to
        // disk is left to Unity, which does it on quit or on an explicit PlayerPrefs.Save.
        PlayerPrefs.SetString("PLAYER_DATA", JsonMapper.ToJson(playerData));
    }

    public void SavePlayerResData()
    {
        if (!isInitData || playerRes == null)
        {
            return;
        }
        PlayerPrefs.SetString("PlayerResData", JsonMapper.ToJson(playerRes));
    }
    public void SaveGroupMatchData()
    {
        if (!isInitData || groupMatchData == null)
        {
            return;
        }
        PlayerPrefs.SetString("GroupMatchData", JsonMapper.ToJson(groupMatchData));
    }

    public void SaveKnockoutData()
    {
        if (!isInitData || knockoutData == null)
        {
            return;
        }
        PlayerPrefs.SetString("KnockoutData", JsonMapper.ToJson(knockoutData));
    }
    public void SaveCityRacingData()
    {
        if (!isInitData || superCityRacingData == null)
        {
            return;
        }
        // This key must match the one read in GetPlayerData exactly, including its trailing space.
        PlayerPrefs.SetString("SuperCityRacingData ", JsonMapper.ToJson(superCityRacingData));
    }

    public void SaveChallengeRacingData()
    {
        if (!isInitData || challengeRacingData == null)
        {
            return;
        }
        PlayerPrefs.SetString("ChallengeRacingData", JsonMapper.ToJson(challengeRacingData));
    }

    public void SaveAutomarketData()
    {
        if (!isInitData || automarketData == null)
        {
            return;
        }
        PlayerPrefs.SetString("AutomarketData", JsonMapper.ToJson(automarketData));
    }

    public void SaveWorkshopData()
    {
        if (!isInitData || workshopData == null)
        {
            return;
        }
        PlayerPrefs.SetString("WorkshopData", JsonMapper.ToJson(workshopData));
    }

    /// <summary>
    /// 加载游戏数据
    /// </summary>
    public void GetPlayerData()
    {
        // Each blob is read with an empty default and replaced by a fresh instance whenever
        // deserialization yields null, so a first launch starts from constructor defaults.
        playerRes = JsonMapper.ToObject<PlayerRes>(PlayerPrefs.GetString("PlayerResData", ""));
        if (playerRes == null)
        {
            playerRes = new PlayerRes();
        }

        groupMatchData = JsonMapper.ToObject<GroupMatchData>(PlayerPrefs.GetString("GroupMatchData", ""));
        if (groupMatchData == null)
        {
            groupMatchData = new GroupMatchData();
        }
        knockoutData = JsonMapper.ToObject<KnockoutData>(PlayerPrefs.GetString("KnockoutData", ""));
        if (knockoutData == null)
        {
            knockoutData = new KnockoutData();
        }
        superCityRacingData = JsonMapper.ToObject<SuperCityRacingData>(PlayerPrefs.GetString("SuperCityRacingData ", ""));
        if (superCityRacingData == null)
        {
            superCityRacingData = new SuperCityRacingData();
        }
        challengeRacingData = JsonMapper.ToObject<ChallengeRacingData>(PlayerPrefs.GetString("ChallengeRacingData", ""));
        if (challengeRacingData == null)
        {
            challengeRacingData = new ChallengeRacingData();
        }
        automarketData = JsonMapper.ToObject<AutomarketData>(PlayerPrefs.GetString("AutomarketData", ""));
        if (automarketData == null)
        {
            automarketData = new AutomarketData();
        }
        workshopData = JsonMapper.ToObject<WorkshopData>(PlayerPrefs.GetString("WorkshopData", ""));
        if (workshopData == null)
        {
            workshopData = new WorkshopData();
        }
        // Saved item lists are padded up to the config counts so config rows added after a save
        // get entries; existing entries are kept, and each new ServiceItemData receives its
        // position as index.
        if (workshopData.repairItems.Count < repairConfigs.Count)
        {
            for (int i = workshopData.repairItems.Count; i < repairConfigs.Count; i++)
            {
                workshopData.repairItems.Add(new ServiceItemData(i));
            }
        }
        if (workshopData.washItems.Count < washConfigs.Count)
        {
            for (int i = workshopData.washItems.Count; i < washConfigs.Count; i++)
            {
                workshopData.washItems.Add(new ServiceItemData(i));
                // On a fresh wash list the first item starts at level 1; paint and performance do
                // the same below, while repair keeps the constructor's level.
                if (i == 0)
                {
                    workshopData.washItems[i].level = 1;
                }
            }
        }
        if (workshopData.paintItems.Count < paintConfigs.Count)
        {
            for (int i = workshopData.paintItems.Count; i < paintConfigs.Count; i++)
            {
                workshopData.paintItems.Add(new ServiceItemData(i));
                if (i == 0)
                {
                    workshopData.paintItems[0].level = 1;
                }
            }
        }
        if (workshopData.performanceItems.Count < performanceConfigs.Count)
        {
            for (int i = workshopData.performanceItems.Count; i < performanceConfigs.Count; i++)
            {
                workshopData.performanceItems.Add(new ServiceItemData(i));
                if (i == 0)
                {
                    workshopData.performanceItems[0].level = 1;
                }
            }
        }
        // 17 worker slots cover the WorkerIndex ranges: repair 2 to 7, paint 8 to 10, performance
        // 11 to 13 and wash 14 to 16, leaving indexes 0 and 1 outside those ranges.
        if (workshopData.workerDatas.Count < 17)
        {
            for (int i = workshopData.workerDatas.Count; i < 17; i++)
            {
                workshopData.workerDatas.Add(new WorkerData(i));
            }
        }


        PlayerData data = JsonMapper.ToObject<PlayerData>(PlayerPrefs.GetString("PLAYER_DATA", ""));
        if (data == null)
        {
            data = new PlayerData();
        }
        // A saved exit time later than now drops every stored ad timer to DateTime's default
        // value, mirroring CheckTimeIsCheat.
        bool isAdTimeValidity = data.lastOffTime > DateTime.Now ? false : true;
        // A new PlayerData is built field by field from the loaded one; playerName is always reset
        // to "You", null sub-objects get defaults with 8 lucky chances and a single-zero money
        // list, and the list-valued progress fields are filled afterwards.
        playerData = new PlayerData()
        {
            isChallengeRacing = data.isChallengeRacing,
            lastOffTime = data.lastOffTime,
            guideData = data.guideData,

            gameTimeNum = data.gameTimeNum,
            playerName = "You",
            passengerFlowIndex = data.passengerFlowIndex,
            testWorkIndex = data.testWorkIndex,
            isNoCarStateTips = data.isNoCarStateTips,
            isSound = data.isSound,
            loginData = data.loginData == null ? new LoginData() : data.loginData,
            currentRacing = data.currentRacing,
            adDoubleTime = isAdTimeValidity ? data.adDoubleTime : new DateTime(),
            adTestworkTime = isAdTimeValidity ? data.adTestworkTime : new DateTime(),
            adTeamTime = isAdTimeValidity ? data.adTeamTime : new DateTime(),
            adSelfdrivingTime = isAdTimeValidity ? data.adSelfdrivingTime : new DateTime(),
            isAchievementID8 = data.isAchievementID8,
            isUnlockGroupRacing = data.isUnlockGroupRacing,
            restData = data.restData == null ? new SpecialBuidData() { levelIndex = 0, money = new List<int>() { 0 } } : data.restData,
            gasStationData = data.gasStationData == null ? new SpecialBuidData() { levelIndex = 0, money = new List<int>() { 0 } } : data.gasStationData,
            luckyData = data.luckyData == null ? new LuckyData() { chanceNum = 8, updateTime = DateTime.Now } : data.luckyData,
            racingFailNum = data.racingFailNum,
            racingCarUnlockIndex = data.racingCarUnlockIndex ?? new List<int>() { 0 },
            huntTime = data.huntTime,
            LastCityTime = data.LastCityTime,
            autoPartsMarketData = data.autoPartsMarketData == null ? new SpecialBuidData() { levelIndex = 0, money = new List<int>() { 0 }, isUnlock = false } : data.autoPartsMarketData,
            usedCarMarketData = data.usedCarMarketData == null ? new SpecialBuidData() { levelIndex = 0, money = new List<int>() { 0 } } : data.usedCarMarketData,

        };

        // The saved list is reused as it is, so the padding below also changes
        // data.carLevelUpDatas.
        if (data.carLevelUpDatas == null)
        {
            data.carLevelUpDatas = new List<CarData>();
        }
        playerData.carLevelUpDatas = data.carLevelUpDatas;
        // The Carid of the last car level config is treated as the car count. Each new car i gets
        // item levels 90i, 90i + 30 and 90i + 60, e.g. car 2 gets {180, 210, 240}, the same
        // formula GetTeamerCarInfo uses for a car above the player's.
        if (playerData.carLevelUpDatas.Count < carLevelUpConfigs[carLevelUpConfigs.Count - 1].Carid)
        {
            for (int i = playerData.carLevelUpDatas.Count; i < carLevelUpConfigs[carLevelUpConfigs.Count - 1].Carid; i++)
            {
                CarData carData = new CarData(i);
                carData.itemLevelIndex = new List<int>() { 90 * i, 90 * i + 30, 90 * i + 60 };
                playerData.carLevelUpDatas.Add(carData);
            }
        }
        // One entry per tab of six consecutive diamond configs, holding the absolute row of that
        // tab's current level; a fresh tab i starts at row i * 6, e.g. 162 rows give 27 tabs
        // starting {0, 6, ..., 156}. A saved list keeps its rows and only gains new tabs.
        if (data.diamondLevelIndex == null)
        {
            playerData.diamondLevelIndex = new List<int>();
            int tabCount = diamondConfigs.Count / 6;
            for (int i = 0; i < tabCount; i++)
            {
                playerData.diamondLevelIndex.Add(i * 6);
            }
        }
        else
        {
            playerData.diamondLevelIndex = data.diamondLevelIndex;
            if (data.diamondLevelIndex.Count < diamondConfigs.Count / 6)
            {
                for (int i = data.diamondLevelIndex.Count; i < diamondConfigs.Count / 6; i++)
                {
                    playerData.diamondLevelIndex.Add(i * 6);
                }
            }
        }

        // Achievements, vehicles, assistant and daily progress are discarded while the guide has
        // not started; data.guideData must be non-null here or this line throws.
        if (data.achievementDatas == null || !data.guideData.isStart)
        {
            data.achievementDatas = new Dictionary<string, HonorData>();
        }
        playerData.achievementDatas = data.achievementDatas;
        // Padding by count assumes the saved achievements came from the first Count config rows in
        // order; Dictionary.Add throws if an id in the padded range is already present.
        if (playerData.achievementDatas.Count < achievementConfigs.Count)
        {
            for (int i = playerData.achievementDatas.Count; i < achievementConfigs.Count; i++)
            {
                string key = achievementConfigs[i].id;
                HonorData honorData = new HonorData();
                playerData.achievementDatas.Add(key, honorData);
            }
        }

        if (data.autoguideDatas == null || !data.guideData.isStart)
        {
            data.autoguideDatas = new List<VehicleData>();
        }
        playerData.autoguideDatas = data.autoguideDatas;
        if (playerData.autoguideDatas.Count < autoGuideConfigs.Count)
        {
            for (int i = playerData.autoguideDatas.Count; i < autoGuideConfigs.Count; i++)
            {
                VehicleData vehicleData = new VehicleData(i);
                // New vehicles with no popularity requirement start visible, except position 2,
                // which stays hidden.
                if (autoGuideConfigs[i].NeedPopularity == 0 && i != 2)
                {
                    vehicleData.isShow = true;
                }
                playerData.autoguideDatas.Add(vehicleData);
            }
        }

        // Missions are kept even before the guide starts, unlike achievements, assistant and daily
        // data.
        if (data.missionData == null)
        {
            data.missionData = new MissionData();
        }
        playerData.missionData = data.missionData;

        // Missing missions start at their config's Initial value, looked up by id; a duplicate id
        // in missionConfigs makes Add throw.
        if (playerData.missionData.missionCurrent.Count < missionConfigs.Count)
        {
            for (int i = playerData.missionData.missionCurrent.Count; i < missionConfigs.Count; i++)
            {
                string id = missionConfigs[i].id;

                MissionCurrentData mission = new MissionCurrentData()
                {
                    id = id,
                    currentNum = GameConfigDataBase.GetConfigData<MissionConfig>(id).Initial

                };

                playerData.missionData.missionCurrent.Add(id, mission);
            }
        }

        if (data.assistantData == null || !data.guideData.isStart)
        {
            data.assistantData = new AssistantData();
        }
        playerData.assistantData = data.assistantData;
        if (playerData.assistantData.missionCurrent.Count < taskAssistantConfigs.Count)
        {
            for (int i = playerData.assistantData.missionCurrent.Count; i < taskAssistantConfigs.Count; i++)
            {
                string id = taskAssistantConfigs[i].id;

                MissionCurrentData mission = new MissionCurrentData()
                {
                    id = id,
                    currentNum = GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id).Initial

                };

                playerData.assistantData.missionCurrent.Add(id, mission);
            }
        }

        if (data.dailyData == null || !data.guideData.isStart)
        {
            data.dailyData = new DailyData();
        }
        playerData.dailyData = data.dailyData;
        // New daily tasks are added both to the progress map and to currShowId, at the end of the
        // display order.
        if (playerData.dailyData.dailyCurrent.Count < dailyConfigs.Count)
        {
            for (int i = playerData.dailyData.dailyCurrent.Count; i < dailyConfigs.Count; i++)
            {
                MissionCurrentData mission = new MissionCurrentData()
                {
                    id = dailyConfigs[i].id,
                };
                playerData.dailyData.dailyCurrent.Add(dailyConfigs[i].id, mission);
                playerData.dailyData.currShowId.Add(dailyConfigs[i].id);
            }
        }

        // spaceParking is taken as saved and not padded to any station count here, which
        // SaveWorkspaceDatas relies on being long enough.
        if (data.spaceParking == null)
        {
            data.spaceParking = new SpaceParking();
        }
        playerData.spaceParking = data.spaceParking;

        // Before the guide starts, resources are reset to GameLaunch's starting values and repair
        // is fully locked, on every load until isStart turns true. These writes go straight to
        // playerRes, so no events, missions or saves fire.
        if (!playerData.guideData.isStart)
        {
            playerRes.money = GameUtils.NumToList(GameLaunch.Instance.money);
            playerRes.diamond = GameLaunch.Instance.diamond;
            playerRes.popularity = GameLaunch.Instance.popularity;
            workshopData.unlockCarRepairIndex = 0;//暂时全锁
            workshopData.repairItemUnlockIndex = new List<int>();
            // Needs at least one repair item, which the padding above provides only if
            // repairConfigs is non-empty.
            workshopData.repairItems[0].level = 0;
        }


        // Runs the 4:00 daily reset check once the data is complete; isInitData is raised only
        // after it, which is what enables every Save method.
        UpdateDailyMissionData();//后端逻辑
        isInitData = true;//初始化完毕


    }

    /// <summary>
    /// 检测信息提示
    /// </summary>
    /// <returns></returns>
    public bool IsDailyTips()
    {
        // True as soon as any daily task has reached its Target without being claimed; an empty
        // map gives false.
        foreach (var item in playerData.dailyData.dailyCurrent.Values)
        {
            if (!item.isGet && item.currentNum >= GameConfigDataBase.GetConfigData<DailyConfig>(item.id).Target)//是否已领取
            {
                return true;//提示
            }

        }
        return false;
    }

    public bool IsMissionTips()
    {
        // currShow holds positions in missionConfigs for the visible mission slots, with -1 for a
        // slot that has nothing left; only those positions are checked.
        for (int i = 0; i < playerData.missionData.currShow.Count; i++)
        {
            if (playerData.missionData.currShow[i] != -1)//是否已领取完毕
            {
                // The position is mapped back to a config id, and the mission's progress is
                // compared with that config's Target.
                string id = missionConfigs[playerData.missionData.currShow[i]].id;
                MissionConfig missionConfig = GameConfigDataBase.GetConfigData<MissionConfig>(id);
                if (!playerData.missionData.missionCurrent[id].isGet && playerData.missionData.missionCurrent[id].currentNum >= missionConfig.Target)
                {
                    return true;//提示
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 添加每日任务进度
    /// </summary>
    /// <param name="id">任务Id</param>
    public void AddDaily(string id)
    {
        // Progress stops at Target; once it is reached, further calls return before changing
        // anything. The id must exist in dailyCurrent or the lookup throws.
        if (playerData.dailyData.dailyCurrent[id].currentNum >= GameConfigDataBase.GetConfigData<DailyConfig>(id).Target)
        {
            return;
        }
        playerData.dailyData.dailyCurrent[id].currentNum++; //累加一次进度

        SavePlayerData();
        // Fires only on the step that lands exactly on Target, so the reward event and the move to
        // the front of currShowId happen once per daily reset.
        if (playerData.dailyData.dailyCurrent[id].currentNum == GameConfigDataBase.GetConfigData<DailyConfig>(id).Target)//达到目标进度
        {
            EventMgr.Instance.DispatchEvent("GET_MISSION_REWARD");
            playerData.dailyData.currShowId.Remove(id);
            playerData.dailyData.currShowId.Insert(0, id);
        }

    }
    /// <summary>
    /// 添加主线任务进度
    /// </summary>
    /// <param name="id">任务Id</param>
    /// <param name="isAdd">是否累加</param>
    public void AddMission(string id, long num = 1, bool add = true)
    {
        // Claimed or finished missions are frozen. In add mode num is added and clamped to Target,
        // e.g. 90 + 25 with Target 100 gives 100; in set mode num replaces the value, which may
        // lower it, and an unchanged value returns without saving or events.
        if (playerData.missionData.missionCurrent[id].isGet || playerData.missionData.missionCurrent[id].currentNum >= GameConfigDataBase.GetConfigData<MissionConfig>(id).Target)
        {
            return;
        }
        if (add)
        {
            playerData.missionData.missionCurrent[id].currentNum = playerData.missionData.missionCurrent[id].currentNum + num;
            if (playerData.missionData.missionCurrent[id].currentNum > GameConfigDataBase.GetConfigData<MissionConfig>(id).Target)
            {
                playerData.missionData.missionCurrent[id].currentNum = GameConfigDataBase.GetConfigData<MissionConfig>(id).Target;
            }
            SavePlayerData();
        }
        else
        {
            if (playerData.missionData.missionCurrent[id].currentNum != num)
            {
                playerData.missionData.missionCurrent[id].currentNum = num;
                SavePlayerData();
            }
            else
            {
                return;
            }
        }

        //健壮性判定,

        if (playerData.missionData.missionCurrent[id].currentNum >= GameConfigDataBase.GetConfigData<MissionConfig>(id).Target)
        {
            // -2 remains if the id is not in missionConfigs; it cannot match currShow, which holds
            // positions and -1, so the reward event fires only for missions currently on display.
            int currId = -2;
            for (int i = 0; i < missionConfigs.Count; i++)
            {
                if (id == missionConfigs[i].id)//查找id 下标
                {
                    currId = i;
                    break;
                }
            }
            if (playerData.missionData.currShow.Contains(currId))
            {
                EventMgr.Instance.DispatchEvent("GET_MISSION_REWARD");
            }
            string des = string.Format("主线任务Id：{0}--->{1}", id, GameConfigDataBase.GetConfigData<MissionConfig>(id).Des);
        }
    }
    /// <summary>
    /// 添加小秘书进度
    /// </summary>
    /// <param name="id">任务Id</param>
    /// <param name="isAdd">是否累加</param>
    public void AddAssistant(string id, long num = 1, bool add = true)
    {
        // Unknown ids return early, so callers may pass ids that have no assistant config;
        // otherwise the add, clamp and set rules are the same as in AddMission.
        if (GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id)==null)
        {
            return;
        }
        
        if (playerData.assistantData.missionCurrent[id].isGet || playerData.assistantData.missionCurrent[id].currentNum >= GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id).Target)
        {
            return;
        }
        if (add)
        {
            playerData.assistantData.missionCurrent[id].currentNum = playerData.assistantData.missionCurrent[id].currentNum + num;
            if (playerData.assistantData.missionCurrent[id].currentNum > GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id).Target)
            {
                playerData.assistantData.missionCurrent[id].currentNum = GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id).Target;
            }
            SavePlayerData();
        }
        else
        {
            if (playerData.assistantData.missionCurrent[id].currentNum != num)
            {
                playerData.assistantData.missionCurrent[id].currentNum = num;
                SavePlayerData();
            }
            else
            {
                return;
            }
        }
        //健壮性判定
        if (playerData.assistantData.missionCurrent[id].currentNum >= GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id).Target)
        {
            // Only the task at assistantData.currIndex raises UPDATE_ASSISTANT; completing any
            // other task just stores its progress.
            if (taskAssistantConfigs[playerData.assistantData.currIndex].id == id)
            {
                EventMgr.Instance.DispatchEvent("UPDATE_ASSISTANT");
            }
            string des = string.Format("任务小秘书Id：{0}--->{1}", id, GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id).Des);
        }
    }
    /// <summary>
    /// 添加成就进度
    /// </summary>
    /// <param name="id"></param>
    /// <param name="num"></param>
    /// <param name="isAdd"></param>
    public void AddAchievement(string id, long num = 1L, bool add = true)
    {
        // Skips once isShow is set or Target is reached; the add, clamp and set rules match
        // AddMission.
        if (playerData.achievementDatas[id].isShow || playerData.achievementDatas[id].currentNum >= GameConfigDataBase.GetConfigData<AchievementConfig>(id).Target)
        {
            return;
        }
        if (add)
        {
            playerData.achievementDatas[id].currentNum = playerData.achievementDatas[id].currentNum + num;
            if (playerData.achievementDatas[id].currentNum > GameConfigDataBase.GetConfigData<AchievementConfig>(id).Target)
            {
                playerData.achievementDatas[id].currentNum = GameConfigDataBase.GetConfigData<AchievementConfig>(id).Target;
            }
            SavePlayerData();
        }
        else
        {
            if (playerData.achievementDatas[id].currentNum != num)
            {
                playerData.achievementDatas[id].currentNum = num;
                SavePlayerData();
            }
            else
            {
                return;
            }
        }
        //健壮性判定
        if (playerData.achievementDatas[id].currentNum >= GameConfigDataBase.GetConfigData<AchievementConfig>(id).Target)
        {
            // isUnlock is set in memory after the save above, so it is written only by the next
            // SavePlayerData or SaveGame.
            playerData.achievementDatas[id].isUnlock = true;
            EventMgr.Instance.DispatchEvent("ACHIEVEMENT_COMPLETE", id);
            string des = string.Format("成就 Id：{0}--->{1}", id, GameConfigDataBase.GetConfigData<AchievementConfig>(id).Des);
        }
    }


    /// <summary>
    /// 更新每日任务数据
    /// </summary>
    public bool UpdateDailyMissionData()
    {
        // Uses the same 4:00 boundary as IsUpdateLucky, applied to dailyData.updateTime. When due,
        // it stamps now, zeroes every task's progress and claim flag and rebuilds currShowId; it
        // returns whether a reset happened and does not save.
        DateTime updateTime = new DateTime(Instance.playerData.dailyData.updateTime.Year, Instance.playerData.dailyData.updateTime.Month, Instance.playerData.dailyData.updateTime.Day);
        TimeSpan currTime = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0);
        DateTime nextUpdateTime;
        if (Instance.playerData.dailyData.updateTime.Hour < 4)
        {
            nextUpdateTime = updateTime.AddHours(4);
        }
        else
        {
            nextUpdateTime = updateTime.AddHours(28);
        }
        TimeSpan updateTimeT = nextUpdateTime - new DateTime(1970, 1, 1, 0, 0, 0);

        if (currTime.TotalSeconds >= updateTimeT.TotalSeconds)
        {
            Instance.playerData.dailyData.updateTime = DateTime.Now;
            foreach (var item in playerData.dailyData.dailyCurrent.Values)//重置 每日任务数据
            {
                item.currentNum = 0L;
                item.isGet = false;
            }
            // Cleared and refilled rather than reordered, so tasks moved to the front by AddDaily
            // return to config order.
            playerData.dailyData.currShowId.Clear();//清空展示ID

            for (int i = 0; i < dailyConfigs.Count; i++)
            {
                playerData.dailyData.currShowId.Add(dailyConfigs[i].id);
            }
            return true;
        }
        return false;
    }



    /// <summary>
    /// 根据声望值获取收入比例
    /// </summary>
    /// <returns></returns>
    public float GetMoneyByPopularty()
    {
        // Walks the GameLaunch table in enumeration order and returns the value of the first key
        // above the current popularity, so keys must be entered in ascending order. Popularity at
        // or past every key gets the last value, e.g. keys 100 and 500 with popularity 300 give
        // the 500 entry's value; an empty table throws at Last().
        Dictionary<long, float> getMoneyByPopularty = GameLaunch.Instance.getMoneyByPopularty;
        foreach (var item in getMoneyByPopularty)
        {
            if (popularity < item.Key)
            {
                return item.Value;
            }
        }
        return getMoneyByPopularty.Values.Last();
    }

    /// <summary>
    /// 获取每分钟会车客流量
    /// </summary>
    /// <returns></returns>
    public float GetPassengerFlow()
    {
        // Turns the seconds between arrivals at the current passenger flow level into arrivals per
        // minute, rounded up: a WaitTime of "7" gives 60 / 7 ≈ 8.57, so 9. The count is returned
        // as a float.
        int minuts = Mathf.CeilToInt(60 / float.Parse(Instance.passengerLevelUpConfigs[Instance.playerData.passengerFlowIndex].WaitTime, CultureInfo.InvariantCulture));//一分钟来几次客流
        return minuts;
    }

    /// <summary>
    /// 获取二手车最大车辆ID
    /// </summary>
    /// <returns></returns>
    public float UsedCarByPopularity()
    {
        // Same threshold rule as GetMoneyByPopularty, applied to GameLaunch's used-car table.
        Dictionary<long, float> usedCarByPolularty = GameLaunch.Instance.usedCarByPolularty;
        foreach (var item in usedCarByPolularty)
        {
            if (popularity < item.Key)
            {
                return item.Value;
            }
        }
        return usedCarByPolularty.Values.Last();

    }


    /// <summary>
    /// Both calls set progress to the honor total rather than adding to it.
    /// </summary>
    public void UpdateHonorMission(long value)
    {
        RacingAchievementHonor((int)value);
        HonorMission(value);
    }
    /// <summary>
    /// 比赛的成就
    /// </summary>
    /// <param name="value"></param>
    void RacingAchievementHonor(long value)
    {
        // Skipped while achievements are not yet loaded; ids 18 to 22 all receive the same honor
        // total in set mode.
        if (playerData.achievementDatas == null)
        {
            return;
        }
        AddAchievement("18", value, false);//市级联赛
        AddAchievement("19", value, false);//省级联赛
        AddAchievement("20", value, false);//冠军挑战赛
        AddAchievement("21", value, false);//终极王者赛
        AddAchievement("22", value, false);//最佳营销人
    }

    public void DiamondMission(long value)
    {
        // Only gains count: e.g. a balance going from 50 to 80 adds 30 to missions 19, 33, 47 and
        // 55, while any decrease returns here. The missionData check stops it from running before
        // missions exist.
        if (playerData.missionData == null || value < playerRes.diamond)//新手引导期间不调用/花钻石不接
        {
            return;
        }
        long tempValue = value - playerRes.diamond;
        AddMission("19", tempValue);
        AddMission("33", tempValue);
        AddMission("47", tempValue);
        AddMission("55", tempValue);
    }

    public void MoneyMission(List<int> value)
    {
        // GameUtils.Compare decides whether the change counts; the gain is then taken on the
        // big-number lists with GameUtils.Sub and converted by ListToNum before it feeds missions
        // 4, 15, 36, 44, 45 and 46.
        if (playerData.missionData == null || !GameUtils.Compare(value, playerRes.money))//新手引导期间不调用/花钱不接
        {
            return;
        }
        long tempValue = GameUtils.ListToNum(GameUtils.Sub(value, playerRes.money));
        AddMission("4", tempValue);
        AddMission("15", tempValue);
        AddMission("36", tempValue);
        AddMission("44", tempValue);
        AddMission("45", tempValue);
        AddMission("46", tempValue);
    }

    public void HonorMission(long value)
    {
        if (playerData.missionData == null)
        {
            return;
        }
        // Assistant task 33 is set, not increased, to the honor total.
        Instance.AddAssistant("33", value, false);
    }

    void PopularityMission(long value)
    {
        if (playerData.missionData == null)
        {
            return;
        }

        // All four missions track the absolute popularity in set mode.
        AddMission("6", value, false);
        AddMission("10", value, false);
        AddMission("18", value, false);
        AddMission("27", value, false);
    }

    /// <summary>
    /// Picks the popularity needed for the next level from the config row at itemData.index: level
    /// 0 reads NeedPopularity and levels 1 to 3 read the Two to Four columns. Any other level, such
    /// as 4, or an unmatched service type returns 0.
    /// </summary>
    public int ItemUpNeedPopularity(SERVICE_TYPE _TYPE, ServiceItemData itemData)
    {
        int needPopularity = 0;
        int currLevel = itemData.level;

        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                // E.g. a repair item at level 2 returns UpNeedPopularityThree, the requirement for
                // reaching level 3.
                switch (currLevel)
                {
                    case 0:
                        needPopularity = repairConfigs[itemData.index].NeedPopularity;
                        break;
                    case 1:
                        needPopularity = repairConfigs[itemData.index].UpNeedPopularityTwo;
                        break;
                    case 2:
                        needPopularity = repairConfigs[itemData.index].UpNeedPopularityThree;
                        break;
                    case 3:
                        needPopularity = repairConfigs[itemData.index].UpNeedPopularityFour;
                        break;
                }
                break;
            case SERVICE_TYPE.WASH:
                switch (currLevel)
                {
                    case 0:
                        needPopularity = washConfigs[itemData.index].NeedPopularity;
                        break;
                    case 1:
                        needPopularity = washConfigs[itemData.index].UpNeedPopularityTwo;
                        break;
                    case 2:
                        needPopularity = washConfigs[itemData.index].UpNeedPopularityThree;
                        break;
                    case 3:
                        needPopularity = washConfigs[itemData.index].UpNeedPopularityFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PAINT:
                switch (currLevel)
                {
                    case 0:
                        needPopularity = paintConfigs[itemData.index].NeedPopularity;
                        break;
                    case 1:
                        needPopularity = paintConfigs[itemData.index].UpNeedPopularityTwo;
                        break;
                    case 2:
                        needPopularity = paintConfigs[itemData.index].UpNeedPopularityThree;
                        break;
                    case 3:
                        needPopularity = paintConfigs[itemData.index].UpNeedPopularityFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PERFORMANCE:
                switch (currLevel)
                {
                    case 0:
                        needPopularity = performanceConfigs[itemData.index].NeedPopularity;
                        break;
                    case 1:
                        needPopularity = performanceConfigs[itemData.index].UpNeedPopularityTwo;
                        break;
                    case 2:
                        needPopularity = performanceConfigs[itemData.index].UpNeedPopularityThree;
                        break;
                    case 3:
                        needPopularity = performanceConfigs[itemData.index].UpNeedPopularityFour;
                        break;
                }
                break;

        }
        return needPopularity;
    }

    /// <summary>
    /// Same level mapping as ItemUpNeedPopularity, but for money, returned as the config's string;
    /// levels outside 0 to 3 or an unmatched type return an empty string.
    /// </summary>
    public string ItemUpNeedMoney(SERVICE_TYPE _TYPE, ServiceItemData itemData)
    {
        string needPopularity = "";
        int currLevel = itemData.level;
        // E.g. a paint item at level 0 returns NeedMoney and at level 3 returns UpNeedMoneyFour.
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                switch (currLevel)
                {
                    case 0:
                        needPopularity = repairConfigs[itemData.index].NeedMoney;
                        break;
                    case 1:
                        needPopularity = repairConfigs[itemData.index].UpNeedMoneyTwo;
                        break;
                    case 2:
                        needPopularity = repairConfigs[itemData.index].UpNeedMoneyThree;
                        break;
                    case 3:
                        needPopularity = repairConfigs[itemData.index].UpNeedMoneyFour;
                        break;
                }
                break;
            case SERVICE_TYPE.WASH:
                switch (currLevel)
                {
                    case 0:
                        needPopularity = washConfigs[itemData.index].NeedMoney;
                        break;
                    case 1:
                        needPopularity = washConfigs[itemData.index].UpNeedMoneyTwo;
                        break;
                    case 2:
                        needPopularity = washConfigs[itemData.index].UpNeedMoneyThree;
                        break;
                    case 3:
                        needPopularity = washConfigs[itemData.index].UpNeedMoneyFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PAINT:
                switch (currLevel)
                {
                    case 0:
                        needPopularity = paintConfigs[itemData.index].NeedMoney;
                        break;
                    case 1:
                        needPopularity = paintConfigs[itemData.index].UpNeedMoneyTwo;
                        break;
                    case 2:
                        needPopularity = paintConfigs[itemData.index].UpNeedMoneyThree;
                        break;
                    case 3:
                        needPopularity = paintConfigs[itemData.index].UpNeedMoneyFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PERFORMANCE:
                switch (currLevel)
                {
                    case 0:
                        needPopularity = performanceConfigs[itemData.index].NeedMoney;
                        break;
                    case 1:
                        needPopularity = performanceConfigs[itemData.index].UpNeedMoneyTwo;
                        break;
                    case 2:
                        needPopularity = performanceConfigs[itemData.index].UpNeedMoneyThree;
                        break;
                    case 3:
                        needPopularity = performanceConfigs[itemData.index].UpNeedMoneyFour;
                        break;
                }
                break;

        }
        return needPopularity;
    }
    /// <summary>
    /// Resolves the saved item for the service and position, then defers to the ServiceItemData
    /// overload; an unmatched type passes null there, where reading level throws.
    /// </summary>
    public int ItemGetMoney(SERVICE_TYPE _TYPE, int itemIndex)
    {
        ServiceItemData itemData = null;

        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                itemData = workshopData.repairItems[itemIndex];
                break;
            case SERVICE_TYPE.WASH:
                itemData = workshopData.washItems[itemIndex];
                break;
            case SERVICE_TYPE.PAINT:
                itemData = workshopData.paintItems[itemIndex];
                break;
            case SERVICE_TYPE.PERFORMANCE:
                itemData = workshopData.performanceItems[itemIndex];
                break;

        }
        return ItemGetMoney(_TYPE, itemData);
    }

    /// <summary>
    /// Income per level: levels 0 and 1 share the base GetMoeny column and levels 2 to 4 read the
    /// Two to Four columns, so column Two holds both the price of reaching level 2 in
    /// ItemUpNeedMoney and the income at level 2. Any other level returns 0.
    /// </summary>
    public int ItemGetMoney(SERVICE_TYPE _TYPE, ServiceItemData itemData)
    {
        int needPopularity = 0;
        int currLevel = itemData.level;
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                switch (currLevel)
                {
                    // Cases 0 and 1 fall through to the same base column.
                    case 0:
                    case 1:
                        needPopularity = repairConfigs[itemData.index].GetMoeny;
                        break;
                    case 2:
                        needPopularity = repairConfigs[itemData.index].GetMoenyTwo;
                        break;
                    case 3:
                        needPopularity = repairConfigs[itemData.index].GetMoenyThree;
                        break;
                    case 4:
                        needPopularity = repairConfigs[itemData.index].GetMoenyFour;
                        break;
                }
                break;
            case SERVICE_TYPE.WASH:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needPopularity = washConfigs[itemData.index].GetMoeny;
                        break;
                    case 2:
                        needPopularity = washConfigs[itemData.index].GetMoenyTwo;
                        break;
                    case 3:
                        needPopularity = washConfigs[itemData.index].GetMoenyThree;
                        break;
                    case 4:
                        needPopularity = washConfigs[itemData.index].GetMoenyFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PAINT:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needPopularity = paintConfigs[itemData.index].GetMoeny;
                        break;
                    case 2:
                        needPopularity = paintConfigs[itemData.index].GetMoenyTwo;
                        break;
                    case 3:
                        needPopularity = paintConfigs[itemData.index].GetMoenyThree;
                        break;
                    case 4:
                        needPopularity = paintConfigs[itemData.index].GetMoenyFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PERFORMANCE:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needPopularity = performanceConfigs[itemData.index].GetMoeny;
                        break;
                    case 2:
                        needPopularity = performanceConfigs[itemData.index].GetMoenyTwo;
                        break;
                    case 3:
                        needPopularity = performanceConfigs[itemData.index].GetMoenyThree;
                        break;
                    case 4:
                        needPopularity = performanceConfigs[itemData.index].GetMoenyFour;
                        break;
                }
                break;

        }
        return needPopularity;
    }

    /// <summary>
    /// Same lookup as the int overload of ItemGetMoney, then defers to the ServiceItemData overload
    /// below.
    /// </summary>
    public int ItemGetPopularity(SERVICE_TYPE _TYPE, int itemIndex)
    {
        ServiceItemData itemData = null;

        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                itemData = workshopData.repairItems[itemIndex];
                break;
            case SERVICE_TYPE.WASH:
                itemData = workshopData.washItems[itemIndex];
                break;
            case SERVICE_TYPE.PAINT:
                itemData = workshopData.paintItems[itemIndex];
                break;
            case SERVICE_TYPE.PERFORMANCE:
                itemData = workshopData.performanceItems[itemIndex];
                break;

        }
        return ItemGetPopularity(_TYPE, itemData);
    }

    /// <summary>
    /// Same level mapping as ItemGetMoney, applied to the popularity gained per service; levels
    /// outside 0 to 4 return 0.
    /// </summary>
    public int ItemGetPopularity(SERVICE_TYPE _TYPE, ServiceItemData itemData)
    {
        int needPopularity = 0;
        int currLevel = itemData.level;
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needPopularity = repairConfigs[itemData.index].GetPopularity;
                        break;
                    case 2:
                        needPopularity = repairConfigs[itemData.index].GetPopularityTwo;
                        break;
                    case 3:
                        needPopularity = repairConfigs[itemData.index].GetPopularityThree;
                        break;
                    case 4:
                        needPopularity = repairConfigs[itemData.index].GetPopularityFour;
                        break;
                }
                break;
            case SERVICE_TYPE.WASH:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needPopularity = washConfigs[itemData.index].GetPopularity;
                        break;
                    case 2:
                        needPopularity = washConfigs[itemData.index].GetPopularityTwo;
                        break;
                    case 3:
                        needPopularity = washConfigs[itemData.index].GetPopularityThree;
                        break;
                    case 4:
                        needPopularity = washConfigs[itemData.index].GetPopularityFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PAINT:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needPopularity = paintConfigs[itemData.index].GetPopularity;
                        break;
                    case 2:
                        needPopularity = paintConfigs[itemData.index].GetPopularityTwo;
                        break;
                    case 3:
                        needPopularity = paintConfigs[itemData.index].GetPopularityThree;
                        break;
                    case 4:
                        needPopularity = paintConfigs[itemData.index].GetPopularityFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PERFORMANCE:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needPopularity = performanceConfigs[itemData.index].GetPopularity;
                        break;
                    case 2:
                        needPopularity = performanceConfigs[itemData.index].GetPopularityTwo;
                        break;
                    case 3:
                        needPopularity = performanceConfigs[itemData.index].GetPopularityThree;
                        break;
                    case 4:
                        needPopularity = performanceConfigs[itemData.index].GetPopularityFour;
                        break;
                }
                break;

        }
        return needPopularity;
    }

    /// <summary>
    /// Same lookup as the other int overloads, then defers to the ServiceItemData overload below.
    /// </summary>
    public string ItemTime(SERVICE_TYPE _TYPE, int itemIndex)
    {
        ServiceItemData itemData = null;
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                itemData = workshopData.repairItems[itemIndex];
                break;
            case SERVICE_TYPE.WASH:
                itemData = workshopData.washItems[itemIndex];
                break;
            case SERVICE_TYPE.PAINT:
                itemData = workshopData.paintItems[itemIndex];
                break;
            case SERVICE_TYPE.PERFORMANCE:
                itemData = workshopData.performanceItems[itemIndex];
                break;

        }
        return ItemTime(_TYPE, itemData);
    }

    /// <summary>
    /// Service duration with the same level mapping, levels 0 and 1 reading WaitTime; unmatched
    /// levels or types keep "0".
    /// </summary>
    public string ItemTime(SERVICE_TYPE _TYPE, ServiceItemData itemData)
    {
        string  needTime = "0";
        int currLevel = itemData.level;
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needTime = repairConfigs[itemData.index].WaitTime;
                        break;
                    case 2:
                        needTime = repairConfigs[itemData.index].NeedTimeTwo;
                        break;
                    case 3:
                        needTime = repairConfigs[itemData.index].NeedTimeThree;
                        break;
                    case 4:
                        needTime = repairConfigs[itemData.index].NeedTimeFour;
                        break;
                }
                break;
            case SERVICE_TYPE.WASH:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needTime = washConfigs[itemData.index].WaitTime;
                        break;
                    case 2:
                        needTime = washConfigs[itemData.index].NeedTimeTwo;
                        break;
                    case 3:
                        needTime = washConfigs[itemData.index].NeedTimeThree;
                        break;
                    case 4:
                        needTime = washConfigs[itemData.index].NeedTimeFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PAINT:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needTime = paintConfigs[itemData.index].WaitTime;
                        break;
                    case 2:
                        needTime = paintConfigs[itemData.index].NeedTimeTwo;
                        break;
                    case 3:
                        needTime = paintConfigs[itemData.index].NeedTimeThree;
                        break;
                    case 4:
                        needTime = paintConfigs[itemData.index].NeedTimeFour;
                        break;
                }
                break;
            case SERVICE_TYPE.PERFORMANCE:
                switch (currLevel)
                {
                    case 0:
                    case 1:
                        needTime = performanceConfigs[itemData.index].WaitTime;
                        break;
                    case 2:
                        needTime = performanceConfigs[itemData.index].NeedTimeTwo;
                        break;
                    case 3:
                        needTime = performanceConfigs[itemData.index].NeedTimeThree;
                        break;
                    case 4:
                        needTime = performanceConfigs[itemData.index].NeedTimeFour;
                        break;
                }
                break;

        }
        return needTime;
    }

    /// <summary>
    /// Returns an empty string for a position past the list or an unmatched type; a negative index
    /// throws.
    /// </summary>
    public string ItemName(SERVICE_TYPE _TYPE, int index)
    {
        switch (_TYPE)
        {

            case SERVICE_TYPE.REPAIR:
                if (index < repairConfigs.Count)
                {
                    return repairConfigs[index].Name;
                }
                break;
            case SERVICE_TYPE.WASH:
                if (index < washConfigs.Count)
                {
                    return washConfigs[index].Name;
                }
                break;
            case SERVICE_TYPE.PAINT:
                if (index < paintConfigs.Count)
                {
                    return paintConfigs[index].Name;
                }
                break;
            case SERVICE_TYPE.PERFORMANCE:
                if (index < performanceConfigs.Count)
                {
                    return performanceConfigs[index].Name;
                }
                break;

        }
        return "";
    }

    /// <summary>
    /// Same bounds rule as ItemName, returning the config's Des text.
    /// </summary>
    public string ItemExplain(SERVICE_TYPE _TYPE, int index)
    {
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                if (index < repairConfigs.Count)
                {
                    return repairConfigs[index].Des;
                }
                break;
            case SERVICE_TYPE.WASH:
                if (index < washConfigs.Count)
                {
                    return washConfigs[index].Des;
                }
                break;
            case SERVICE_TYPE.PAINT:
                if (index < paintConfigs.Count)
                {
                    return paintConfigs[index].Des;
                }
                break;
            case SERVICE_TYPE.PERFORMANCE:
                if (index < performanceConfigs.Count)
                {
                    return performanceConfigs[index].Des;
                }
                break;

        }
        return "";
    }
    /// <summary>
    /// Builds the sprite path under Sprite/ItemIcon/ from PictureName; it returns null when the row
    /// has no picture but an empty string when the index is out of range, so callers must handle
    /// both.
    /// </summary>
    public string ItemIconStr(SERVICE_TYPE _TYPE, int index)
    {
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                if (index < repairConfigs.Count)
                {
                    if (string.IsNullOrEmpty(repairConfigs[index].PictureName))
                    {
                        return null;
                    }
                    return "Sprite/ItemIcon/" + repairConfigs[index].PictureName + ".png";
                }
                break;
            case SERVICE_TYPE.WASH:
                if (index < washConfigs.Count)
                {
                    if (string.IsNullOrEmpty(washConfigs[index].PictureName))
                    {
                        return null;
                    }
                    return "Sprite/ItemIcon/" + washConfigs[index].PictureName + ".png";
                }
                break;
            case SERVICE_TYPE.PAINT:
                if (index < paintConfigs.Count)
                {
                    if (string.IsNullOrEmpty(paintConfigs[index].PictureName))
                    {
                        return null;
                    }
                    return "Sprite/ItemIcon/" + paintConfigs[index].PictureName + ".png";
                }
                break;
            case SERVICE_TYPE.PERFORMANCE:
                if (index < performanceConfigs.Count)
                {
                    if (string.IsNullOrEmpty(performanceConfigs[index].PictureName))
                    {
                        return null;
                    }
                    return "Sprite/ItemIcon/" + performanceConfigs[index].PictureName + ".png";
                }
                break;

        }
        return "";
    }
    /// <summary>
    /// Returns the live saved entry, so changes made to it are what SaveWorkshopData writes; other
    /// types give null.
    /// </summary>
    public ServiceItemData GetItemData(SERVICE_TYPE _TYPE, int index)
    {
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                    return workshopData.repairItems[index];
            case SERVICE_TYPE.WASH:
                return workshopData.washItems[index];
            case SERVICE_TYPE.PAINT:
                return workshopData.paintItems[index];
            case SERVICE_TYPE.PERFORMANCE:
                    return workshopData.performanceItems[index];
             default:
                 return null;
        }
    }

    /// <summary>
    /// Always the base WaitTime, ignoring the item's level, unlike ItemTime.
    /// </summary>
    public string ItemServiceTime(SERVICE_TYPE _TYPE, int index)
    {
        switch (_TYPE)
        {
            case SERVICE_TYPE.REPAIR:
                return repairConfigs[index].WaitTime;
            case SERVICE_TYPE.WASH:
                return washConfigs[index].WaitTime;
            case SERVICE_TYPE.PAINT:
                return paintConfigs[index].WaitTime;
            case SERVICE_TYPE.PERFORMANCE:
                return performanceConfigs[index].WaitTime;

        }
        return "";
    }

    /// <summary>
    /// Maps a station position to its slot in workshopData.workerDatas: repair starts at 2, paint
    /// at 8, performance at 11 and wash at 14, e.g. paint station 1 maps to 9. Other types return
    /// the position unchanged.
    /// </summary>
    public int WorkerIndex(SERVICE_TYPE type, int workshopIndex)
    {
        switch (type)
        {
            case SERVICE_TYPE.REPAIR:
                return workshopIndex + 2;
            case SERVICE_TYPE.WASH:
                return workshopIndex + 14;
            case SERVICE_TYPE.PAINT:
                return workshopIndex + 8;
            case SERVICE_TYPE.PERFORMANCE:
                return workshopIndex + 11;
            default:
                return workshopIndex;
        }
    }

    /// <summary>
    /// 获得平均基础收入
    /// </summary>
    /// <returns></returns>
    public long Average()
    {
        // Sums, over the four services, the average base income of the unlocked item types
        // multiplied by each station's worker skill bonus and averaged over the stations. E.g.
        // repair items paying 100 and 200 average 150; two stations with ratios 0.1 and 0.3 give
        // (165 + 195) / 2 = 180. Services with no unlocked station add nothing.
        long all = 0;

        // unlockCarRepairIndex counts unlocked repair stations and bounds the worker bonus loop
        // below.
        if (Instance.workshopData.unlockCarRepairIndex > 0)
        {
            int repairType = Instance.workshopData.repairItemUnlockIndex.Count;
            long repair = 0;
            for (int i = 0; i < repairType; i++)
            {
                int index = Instance.workshopData.repairItemUnlockIndex[i];
                repair += Instance.ItemGetMoney(SERVICE_TYPE.REPAIR, index);
            }
            // The average goes through float and is truncated toward zero by the cast; it expects
            // at least one unlocked item whenever a station is unlocked.
            repair = (long)(repair / (float)repairType);
            float mainRepair = 0;
            for (int i = 0; i < Instance.workshopData.unlockCarRepairIndex; i++)
            {
                // skillIndex is a row of workersSkillLevelConfigs, whose MoneyPromotionRatio is a
                // fraction added to 1 before it multiplies the item average.
                int skillID = Instance.workshopData.workerDatas[Instance.WorkerIndex(SERVICE_TYPE.REPAIR, i)].skillIndex;//2~7是维修
                float ratio = float.Parse(Instance.workersSkillLevelConfigs[skillID].MoneyPromotionRatio, CultureInfo.InvariantCulture);
                mainRepair += repair * (1 + ratio);
            }
            all += (long)(mainRepair / (float)Instance.workshopData.unlockCarRepairIndex);

        }

        if (Instance.workshopData.unlockCarPaintIndex > 0)
        {
            int paintType = Instance.workshopData.paintItemUnlockIndex.Count;
            long paint = 0;
            for (int i = 0; i < paintType; i++)
            {
                int index = Instance.workshopData.paintItemUnlockIndex[i];
                paint += Instance.ItemGetMoney(SERVICE_TYPE.PAINT, index);
            }
            paint = (long)(paint / (float)paintType);

            float mainPaint = 0;
            for (int i = 0; i < Instance.workshopData.unlockCarPaintIndex; i++)
            {
                int skillID = Instance.workshopData.workerDatas[Instance.WorkerIndex(SERVICE_TYPE.PAINT, i)].skillIndex;//8~10 是喷漆
                float ratio = float.Parse(Instance.workersSkillLevelConfigs[skillID].MoneyPromotionRatio, CultureInfo.InvariantCulture);
                mainPaint += paint * (1 + ratio);
            }
            all += (long)(mainPaint / (float)Instance.workshopData.unlockCarPaintIndex);
        }
        if (Instance.workshopData.unlockCarPerformanceIndex > 0)
        {
            int performanceType = Instance.workshopData.performanceItemUnlockIndex.Count;
            long performance = 0;
            for (int i = 0; i < performanceType; i++)
            {
                int index = Instance.workshopData.performanceItemUnlockIndex[i];
                performance += Instance.ItemGetMoney(SERVICE_TYPE.PERFORMANCE, index);
            }
            performance = (long)(performance / (float)performanceType);

            float mainPerformance = 0;
            for (int i = 0; i < Instance.workshopData.unlockCarPerformanceIndex; i++)
            {
                int skillID = Instance.workshopData.workerDatas[Instance.WorkerIndex(SERVICE_TYPE.PERFORMANCE, i)].skillIndex;
                float ratio = float.Parse(Instance.workersSkillLevelConfigs[skillID].MoneyPromotionRatio, CultureInfo.InvariantCulture);
                mainPerformance += performance * (1 + ratio);
            }
            all += (long)(mainPerformance / (float)Instance.workshopData.unlockCarPerformanceIndex);
        }
        if (Instance.workshopData.unlockCarWashIndex > 0)
        {
            int washType = Instance.workshopData.washItemUnlockIndex.Count;
            long wash = 0;
            for (int i = 0; i < washType; i++)
            {
                int index = Instance.workshopData.washItemUnlockIndex[i];
                wash += Instance.ItemGetMoney(SERVICE_TYPE.WASH, index);
            }
            wash = (long)(wash / (float)washType);


            float mainWash = 0;
            for (int i = 0; i < Instance.workshopData.unlockCarWashIndex; i++)
            {
                int skillID = Instance.workshopData.workerDatas[Instance.WorkerIndex(SERVICE_TYPE.WASH, i)].skillIndex;
                float ratio = float.Parse(Instance.workersSkillLevelConfigs[skillID].MoneyPromotionRatio, CultureInfo.InvariantCulture);
                mainWash += wash * (1 + ratio);
            }
            all += (long)(mainWash / (float)Instance.workshopData.unlockCarWashIndex);
        }

        return all;
    }
    public void GetTeamerCarInfo(out int carIndex, out TeamerCarData carData, int playerCarIndex)
    {
        // Random.Range with int bounds excludes the upper bound, so type is 0, 1 or 2 with equal
        // chance: the car one below the player's (clamped at 0), the same car, or the one above.
        int type = UnityEngine.Random.Range(0, 3);
        List<int> mList = new List<int>();
        carIndex = 0;
        switch (type)
        {
            case 0:
                carIndex = playerCarIndex - 1;
                if (carIndex < 0)
                {
                    carIndex = 0;
                }
                // For the lower and the same car, the teammate uses the player's own saved item
                // level list for that car.
                mList = Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex;
                break;
            case 1:
                carIndex = playerCarIndex;
                mList = Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex;

                break;
            case 2:
                carIndex = playerCarIndex + 1;
                // Past the last handbook car it falls back to the player's saved levels for the
                // last car; otherwise the levels are built as 90i, 90i + 30 and 90i + 60, e.g. car
                // 4 gives {360, 390, 420}.
                if (carIndex >= Instance.carHandbookConfigs.Count)
                {
                    carIndex = Instance.carHandbookConfigs.Count - 1;
                    mList = Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex;
                }
                else
                {
                    mList = new List<int>() { 90 * carIndex, 90 * carIndex + 30, 90 * carIndex + 60 };
                }
                break;
        }
        carData = new TeamerCarData(carIndex, mList);

    }

    /// <summary>
    /// Returns the last position before the first car whose NeedPopularity exceeds popularity, so
    /// requirements are expected to rise with position; it returns 0 even when the first car has
    /// not been reached.
    /// </summary>
    public int UsedcarMaxCarIndex()
    {
        int maxIndex = 0;

        for (int i = 0; i < Instance.autoGuideConfigs.Count; i++)
        {
            if (Instance.popularity < Instance.autoGuideConfigs[i].NeedPopularity)
            {
                break;
            }
            maxIndex = i;
        }
        return maxIndex;
    }

    /// <summary>
    /// True when any hidden vehicle's popularity requirement is now met; autoguideDatas and
    /// autoGuideConfigs are indexed in step, as GetPlayerData builds them.
    /// </summary>
    public bool HasCarhandbookTips()
    {
        for (int i = 0; i < playerData.autoguideDatas.Count; i++)
        {
            if (!playerData.autoguideDatas[i].isShow)
            {
                if (popularity >= autoGuideConfigs[i].NeedPopularity)
                {
                    return true;
                }
            }

        }
        return false;
    }

}
