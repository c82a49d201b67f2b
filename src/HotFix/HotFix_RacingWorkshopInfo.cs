/*
 * Builds car stat snapshots by parsing string values from the handbook config table and adding the
 * upgrade amounts from the level-up config table. Each constructor reads base values for one car.
 * It then applies three upgrade rows: element 0 cuts acceleration time, element 1 raises top speed
 * and element 2 raises QTE. decTime is derived last. TeamerCarData reuses the second RacingCarData
 * constructor and stores its results as strings. MaxCarData runs the same formula on the last
 * handbook row. All of them read GameDataMgr.Instance, so the config tables and player data must
 * be loaded before any of them is constructed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LitJson;
using DG.Tweening;
using HotFix_Project;

/// <summary>
/// Float stats plus display and unlock fields for one car, filled in by one of the constructors
/// below.
/// </summary>
public class RacingCarData
{
    public float topSpeed;//最大速度
    /// <summary>
    /// Read directly from the handbook row; nothing here clamps topSpeed to this value.
    /// </summary>
    public float maxTopspeed;
    public float acceTime;//加速时间
    public float maxAcceTime;//最大加速时间
    public float decAcceTime;//缩减时间
    public float upTopspeed;//最大速度增加的值
    public float speedRatio;//碳素轮胎减少值的比例
    public float decTime;//漂移时间
    public float maxQte;//最大QTE
    public float qte;//QTE时间

    public int stateValue;//车况

    /// <summary>
    /// Set only by the player-car constructor, which assigns the player data list itself, so it
    /// shares that list rather than copying it.
    /// </summary>
    public List<int> itemLevelIndex;

    public string carName;
    public string carIconName;
    public string carModelName;
    public bool isUnlock;//是否解锁

    /// <summary>
    /// Leaves every field at its default: zeros, null strings and list, and isUnlock false.
    /// </summary>
    public RacingCarData()
    {

    }

    /// <summary>
    /// Builds the player's own car. carIndex indexes carHandbookConfigs and
    /// playerData.carLevelUpDatas alike, so both lists must use the same order.
    /// </summary>
    public RacingCarData(int carIndex)
    {
        //从配置表获取
        {
            // Parses with InvariantCulture, so a value like "1.5" reads the same on any device
            // locale. A malformed string throws FormatException.
            topSpeed = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].Topspeed, CultureInfo.InvariantCulture);
            acceTime = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].AcceTime, CultureInfo.InvariantCulture);
            qte = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].Qte, CultureInfo.InvariantCulture);
            itemLevelIndex = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].itemLevelIndex;
            // The player's list must hold at least three level-up row indices, used in the order
            // acceleration, top speed, QTE.
            decAcceTime = float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemLevelIndex[0]].UpAcceTime, CultureInfo.InvariantCulture);
            upTopspeed = float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemLevelIndex[1]].UpTopspeed, CultureInfo.InvariantCulture);
            // Example: AcceTime "5.0" with UpAcceTime "0.8" gives acceTime 4.2.
            acceTime -= decAcceTime;
            topSpeed += upTopspeed;
            qte += float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemLevelIndex[2]].UpQte, CultureInfo.InvariantCulture);
            maxQte = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].MaxQte, CultureInfo.InvariantCulture);
            maxTopspeed = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].MaxTopspeed, CultureInfo.InvariantCulture);
            maxAcceTime = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].MaxAcceTime, CultureInfo.InvariantCulture);
            speedRatio = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].SpeedRatio, CultureInfo.InvariantCulture);
            // Example: decAcceTime 0.8 and speedRatio 0.5 give decTime 1.6. A zero speedRatio
            // yields infinity, or NaN if decAcceTime is also zero, rather than an exception.
            decTime = decAcceTime / speedRatio;
            stateValue = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue;
            carIconName = GameDataMgr.Instance.carHandbookConfigs[carIndex].PicName;
            carModelName = GameDataMgr.Instance.carHandbookConfigs[carIndex].ModelName;
            // The handbook stores a language key, which LanMgr resolves to the displayed name.
            carName = LanMgr.Instance.GetStr(GameDataMgr.Instance.carHandbookConfigs[carIndex].CarName);
            // True only when carIndex appears in the player's unlocked list.
            isUnlock = GameDataMgr.Instance.playerData.racingCarUnlockIndex.Contains(carIndex);
        }

    }

    //自己车队员的车 从敌方属性中获取
    public RacingCarData(int carIndex, List<int> itemIndex)
    {
        //从配置表获取
        {
            // Uses the same formula as the player-car constructor, but takes the upgrade rows from
            // the caller's itemIndex. stateValue, itemLevelIndex, carName and isUnlock keep their
            // defaults.
            topSpeed = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].Topspeed, CultureInfo.InvariantCulture);
            acceTime = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].AcceTime, CultureInfo.InvariantCulture);
            qte = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].Qte, CultureInfo.InvariantCulture);
            decAcceTime = float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemIndex[0]].UpAcceTime, CultureInfo.InvariantCulture);
            acceTime -= decAcceTime;
            upTopspeed = float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemIndex[1]].UpTopspeed, CultureInfo.InvariantCulture);
            topSpeed += upTopspeed;
            qte += float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemIndex[2]].UpQte, CultureInfo.InvariantCulture);
            maxQte = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].MaxQte, CultureInfo.InvariantCulture);
            maxTopspeed = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].MaxTopspeed, CultureInfo.InvariantCulture);
            maxAcceTime = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].MaxAcceTime, CultureInfo.InvariantCulture);
            speedRatio = float.Parse(GameDataMgr.Instance.carHandbookConfigs[carIndex].SpeedRatio, CultureInfo.InvariantCulture);
            decTime = decAcceTime / speedRatio;

            carIconName = GameDataMgr.Instance.carHandbookConfigs[carIndex].PicName;
            carModelName = GameDataMgr.Instance.carHandbookConfigs[carIndex].ModelName;
        }
    }
}

/// <summary>
/// String copy of a teammate car's computed stats.
/// </summary>
public class TeamerCarData
{
    public string topSpeed;
    public string maxTopspeed;
    public string acceTime;
    public string maxAcceTime;
    public string decAcceTime;
    public string upTopspeed;
    public string speedRatio;
    public string decTime;
    public string maxQte;
    public string qte;

    public TeamerCarData(int carIndex, List<int> itemIndex)
    {
        // Each float is formatted with ToString(), which uses the current culture, unlike the
        // invariant parse. For example, 4.2 becomes "4,2" under a comma-decimal locale.
        RacingCarData tempData = new RacingCarData(carIndex, itemIndex);
        topSpeed = tempData.topSpeed.ToString();
        maxTopspeed = tempData.maxTopspeed.ToString();
        acceTime = tempData.acceTime.ToString();
        maxAcceTime = tempData.maxAcceTime.ToString();
        decAcceTime = tempData.decAcceTime.ToString();
        upTopspeed = tempData.upTopspeed.ToString();
        speedRatio = tempData.speedRatio.ToString();
        decTime = tempData.decTime.ToString();
        maxQte = tempData.maxQte.ToString();
        qte = tempData.qte.ToString();
    }

}
/// <summary>
/// Stats of the last handbook car with upgrade rows picked from its CarId, computed once at
/// construction.
/// </summary>
public class MaxCarData
{
    public float topSpeed;//最大速度
    public float maxTopspeed;
    public float acceTime;//加速时间
    public float maxAcceTime;//最大加速时间
    public float decAcceTime;//缩减时间
    public float upTopspeed;//最大速度增加的值
    public float speedRatio;//碳素轮胎减少值的比例
    public float decTime;//漂移时间
    public float maxQte;//最大QTE
    public float qte;//QTE时间

    public int stateValue;//车况
    /// <summary>
    /// Example: if the last handbook row has CarId 4, num is 3 and the upgrade rows are 270, 300
    /// and 330. carLevelUpConfigs must have at least 90 * num + 61 rows.
    /// </summary>
    public MaxCarData()
    {
        ///获取最大id数目 得到四个等级
        int num = GameDataMgr.Instance.carHandbookConfigs[GameDataMgr.Instance.carHandbookConfigs.Count - 1].CarId - 1;
        //得到当前的等级
        List<int> itemLevelIndex = new List<int> { 90 * num, 90 * num + 30, 90 * num + 60 };
        //获取总数
        int count = GameDataMgr.Instance.carHandbookConfigs.Count - 1;
        //从配置表获取
        {
            // count is the last handbook index. An empty handbook makes it -1, and the earlier
            // Count - 1 lookup then throws.
            topSpeed = float.Parse(GameDataMgr.Instance.carHandbookConfigs[count].Topspeed, CultureInfo.InvariantCulture);

            acceTime = float.Parse(GameDataMgr.Instance.carHandbookConfigs[count].AcceTime, CultureInfo.InvariantCulture);
            qte = float.Parse(GameDataMgr.Instance.carHandbookConfigs[count].Qte, CultureInfo.InvariantCulture);
            decAcceTime = float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemLevelIndex[0]].UpAcceTime, CultureInfo.InvariantCulture);
            acceTime -= decAcceTime;
            upTopspeed = float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemLevelIndex[1]].UpTopspeed, CultureInfo.InvariantCulture);
            topSpeed += upTopspeed;
            qte += float.Parse(GameDataMgr.Instance.carLevelUpConfigs[itemLevelIndex[2]].UpQte, CultureInfo.InvariantCulture);
            maxQte = float.Parse(GameDataMgr.Instance.carHandbookConfigs[count].MaxQte, CultureInfo.InvariantCulture);
            maxTopspeed = float.Parse(GameDataMgr.Instance.carHandbookConfigs[count].MaxTopspeed, CultureInfo.InvariantCulture);
            maxAcceTime = float.Parse(GameDataMgr.Instance.carHandbookConfigs[count].MaxAcceTime, CultureInfo.InvariantCulture);
            speedRatio = float.Parse(GameDataMgr.Instance.carHandbookConfigs[count].SpeedRatio, CultureInfo.InvariantCulture);
            decTime = decAcceTime / speedRatio;
            // Reads player data at the handbook's last index, so carLevelUpDatas must be at least
            // as long as the handbook.
            stateValue = GameDataMgr.Instance.playerData.carLevelUpDatas[count].stateValue;

        }
    }

}
