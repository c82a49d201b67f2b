/*
 * Saved player profile grouping guide, login, ad timers, racing, special buildings, achievements
 * and workshop progress. The constructor sets only guideData and isSound, so the other references
 * start null until something assigns them.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerData
{
    public bool isChallengeRacing;
    public DateTime lastOffTime;
    public GuideData guideData;
    public int gameTimeNum;
    public string playerName;
    public int passengerFlowIndex;
    public int testWorkIndex;
    public bool isNoCarStateTips;
    public bool isSound;
    public bool isRacingSkill;
    public LoginData loginData;
    public RacingType currentRacing;
    public DateTime adDoubleTime;
    public DateTime adTestworkTime;
    public DateTime adTeamTime;
    public DateTime adSelfdrivingTime;
    public bool isAchievementID8;
    public bool isUnlockGroupRacing;
    public SpecialBuidData restData;
    public SpecialBuidData gasStationData;
    public LuckyData luckyData;
    public int racingFailNum;
    /// <summary>
    /// Indices into carHandbookConfigs for cars the player owns. SetCarInfoComponent checks this
    /// list and appends to it on unlock.
    /// </summary>
    public List<int> racingCarUnlockIndex;
    public DateTime huntTime;
    public DateTime LastCityTime;
    public SpecialBuidData autoPartsMarketData;
    public SpecialBuidData usedCarMarketData;

    /// <summary>
    /// Indexed by carIndex in SetCarInfoComponent, which reads each entry's stateValue as a value
    /// out of 100.
    /// </summary>
    public List<CarData> carLevelUpDatas;
    public List<int> diamondLevelIndex;
    public Dictionary<string, HonorData> achievementDatas;
    public List<VehicleData> autoguideDatas;
    public MissionData missionData;
    public AssistantData assistantData;
    public DailyData dailyData;
    public SpaceParking spaceParking;

    public PlayerData()
    {
        guideData = new GuideData();
        // Sound starts on, while every other bool defaults to false.
        isSound = true;
    }

    public bool HasAchieveTips()
    {
        // An empty dictionary gives false. The loop returns at the first entry that is unlocked
        // but not yet shown.
        foreach (var item in achievementDatas.Values)
        {
            if (item.isUnlock && !item.isShow)
            {
                return true;
            }
        }
        return false;
    }
}
