/*
 * Keeps two kinds of race state. For the city race, InitTeamers() makes 16 teamers, names slot 0
 * "You", and pairs them into eight two-member teams in racing8. SetTeamerCar then gives every
 * non-player teamer a car based on player.carIndex, so it needs the player's car to be set first.
 * For the challenge race, CreatAI picks an opponent car near the player's highest unlocked car and
 * three random part IDs. ClearData wipes one event's values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SuperCityRacingData : RacingData
{
    //当前城市赛挑战城市
    public int cityIndex;

    public SuperCityRacingData()
    {
        cityIndex = 0;
        nextRacingTeamers = new List<Teamer>();
    }

    /// <summary>
    /// Empties every bracket list and sets player.carIndex to -1, so a car must be chosen again
    /// before SetTeamerCar. cityIndex and nextRacingTeamers are left as they are.
    /// </summary>
    public void ResetData()
    {
        player.carIndex = -1;
        racing1.Clear();
        racing2.Clear();
        racing4.Clear();
        racing8.Clear();
        racing_5_6_1.Clear();
        racing_5_6_2.Clear();
        racing_3_4_1.Clear();
        playerRacingState = PlayerRacingState.NONE;
        isWin = true;
        winer = null;
    }

    /// <summary>
    /// Needs at least 16 teamers: team i takes teamers 2i and 2i+1, so team 3 gets teamers 6 and 7.
    /// The teamer whose headIndex is 0 counts as the player, and isPlayer records its seat. It
    /// appends without clearing, so racing8 ends with exactly eight teams only if it started empty.
    /// </summary>
    private void InitTeamers(List<Teamer> teamers)
    {
        for (int i = 0; i < 8; i++)
        {
            RacingTeamData team = new RacingTeamData(-1);
            int index = i * 2;
            team.teamers.Add(teamers[index]);
            team.teamers.Add(teamers[index + 1]);
            if (teamers[index].headIndex == 0)
                team.isPlayer = 0;
            else if (teamers[index + 1].headIndex == 0)
                team.isPlayer = 1;
            racing8.Add(team);
        }
    }

    /// <summary>
    /// 随机生成16个车队
    /// </summary>
    public void InitTeamers()
    {
        GameUtils.ClearUsedName();
        List<Teamer> teamers = new List<Teamer>();
        for (int i = 0; i < 16; i++)
        {
            string name = i == 0 ? "You" : GameUtils.TeamerName();
            teamers.Add(new Teamer(i, name));
        }
        InitTeamers(teamers);
    }

    /// <summary>
    /// 根据玩家赛车随机抽取赛车
    /// </summary>
    public void SetTeamerCar()
    {
        int carindex = player.carIndex;
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < racing8[i].teamers.Count; j++)
            {
                // Only teamers with a nonzero headIndex get a car. GameDataMgr writes carIndex and
                // carData straight into the teamer through the out parameters, choosing from the
                // player's car index.
                if (racing8[i].teamers[j].headIndex != 0)
                {
                    GameDataMgr.Instance.GetTeamerCarInfo(out racing8[i].teamers[j].carIndex, out racing8[i].teamers[j].carData, carindex);
                }
            }
        }
    }
}

#region 庆功挑战赛赛事数据

/// <summary>
/// 庆功挑战赛赛事数据
/// </summary>
public class ChallengeRacingData : RacingData
{
    public bool isEntry;    //是否参赛

    public int carIndex;    //当前的汽车Index
    public TeamerCarData challengeCarData;      //挑战汽车数据

    public Teamer challengeCarTeamer;           //挑战的虚拟对手
    public int challengeCarIndex;               //挑战的汽车Index

    public List<int> itemIndex = new List<int>();    //挑战对手汽车部件ID

    /// <summary>
    /// The weights add up to 100 and are read as cumulative bands by RandomAICarRacingCarData:
    /// rolls 0-19, 20-54, 55-82, 83-92 and 93-99 pick the five part groups.
    /// </summary>
    public List<int> partsWeidget = new List<int> { 20, 35, 28, 10, 7 };   //汽车配件碰撞类型权重，晋级出现次数

    public int winCount;            //连胜次数

    public ChallengeRacingData()
    {
        ClearData();
    }

    /// <summary>
    /// 获取一个随机的AI
    /// </summary>
    public void CreatAI()
    {
        // Starts at 1 and keeps the largest unlocked index, so with nothing unlocked the base
        // passed on is 0.
        int tempCarIndex = 1;

        foreach (var item in GameDataMgr.Instance.playerData.racingCarUnlockIndex)
        {
            tempCarIndex = tempCarIndex < item ? item : tempCarIndex;
        }
        
        // challengeCarIndex must be set before RandomAICarRacingCarData runs, because that method
        // builds challengeCarData from this field rather than from its argument. Example: highest
        // unlocked car 5 gives base 4, and the result is 5, 4, 3 or 2.
        challengeCarIndex = RandomAICarIndex(tempCarIndex - 1);
        RandomAICarRacingCarData(challengeCarIndex);
        challengeCarTeamer = new Teamer(challengeCarIndex, GameUtils.TeamerName());
        challengeCarTeamer.carIndex = challengeCarIndex;
        challengeCarTeamer.carData = challengeCarData;
    }

    /// <summary>
    /// 获取玩家挑战汽车的汽车数据
    /// </summary>
    public RacingCarData ChallengeRacingCar()
    {
        return new RacingCarData(challengeCarIndex, itemIndex);
    }
    

    /// <summary>
    /// 获取AI车辆Index
    /// </summary>
    /// <returns></returns>
    public int RandomAICarIndex(int carindex)
    {
        int  num = 0;
        // Range(0, 100) yields 0-99, so the offset is +1 at 20%, 0 at 35%, -1 at 16% and -2 at
        // 29%. The sum is clamped to 0-9, so base 9 plus 1 gives 9.
        int randonum = UnityEngine.Random.Range(0, 100);
        if (randonum < 20)//取20
        {
            num = 1;
        }
        else if (randonum < 55)//取35
        {
            num = 0;
        }
        else if (randonum < 71)
        {
            num = -1;
        }
        else
        {
            num = -2;
        }

        if (carindex + num < 0)
        {
            return 0;
        }
        else if (carindex + num > 9)
        {
            return 9;
        }
        else
        {
            return carindex + num;
        }
    }

    /// <summary>
    /// 获取挑战赛的报名费
    /// </summary>
    /// <returns></returns>
    public long ChallengeEntryMoney()
    {
        long money = 0;
        // Below 2000 popularity the fee is a flat 2000. From 2000 up it is 20 times popularity:
        // 5000 gives 100000, and exactly 2000 gives 40000.
        if (GameDataMgr.Instance.popularity < 2000)
        {
            money = 2000;
        }
        else
        {
            money = 2000 * GameDataMgr.Instance.popularity / 100;
        }

        return money;
    }
    
    /// <summary>
    /// 获取一辆AI赛车确定的配件碰撞类型
    /// </summary>
    /// <returns></returns>
    public void RandomAICarRacingCarData(int carIndex)
    {
        
        int weinum = UnityEngine.Random.Range(0, 100);
        int minRand = 0;
        int maxRand = 0;
        //发动机
        if (weinum < partsWeidget[0])
        {
            minRand = 1;
            maxRand = 5;
        }
        //轮胎
        else if (weinum < (partsWeidget[0] + partsWeidget[1]))
        {
            minRand = 8;
            maxRand = 16;
        }
        //底盘
        else if (weinum < (partsWeidget[0] + partsWeidget[1] + partsWeidget[2]))
        {
            minRand = 17;
            maxRand = 24;
        }
        //变速箱
        else if(weinum < (partsWeidget[0] + partsWeidget[1] + partsWeidget[2] + partsWeidget[3]))
        {
            minRand = 25;
            maxRand = 29;
        }
        //改装
        else
        {
            minRand = 30;
            maxRand = 30;
        }

        if(itemIndex == null)
        {
            itemIndex = new List<int>();
        }
        itemIndex.Clear();
        for (var i = 0; i < 3; i++)
        {
            // Int Range excludes its maximum, so the rolls are 1-4, 8-15, 17-23 and 25-28 for the
            // first four groups. The last group has equal bounds and always gives 30.
            int rand = UnityEngine.Random.Range(minRand, maxRand);
            // Each car owns 90 IDs, split into one block of 30 per part. For example, car 2, part
            // i=1, roll 10 gives 90+30+10 = 130. IDs outside 1-900 become 1, so car index 0, whose
            // IDs are all zero or negative, always gets 1.
            int itemId = (carIndex-1)*30*3+i*30+rand;
            if (itemId > 900 || itemId < 1)
            {
                itemId = 1;
            }
            itemIndex.Add(itemId);
        }
        challengeCarData = new TeamerCarData(challengeCarIndex,itemIndex);
    }

    /// <summary>
    /// 清理关于挑战赛的一次赛事数据
    /// </summary>
    public void ClearData()
    {
        carIndex = -1;
        isEntry = false;
        challengeCarData = null;
        challengeCarTeamer = null;
        challengeCarIndex = -1;
        itemIndex.Clear();
    }
}
#endregion
