/*
 * Holds tournament state for the racing mode. RacingData keeps the knockout bracket lists,
 * placement matches, per-stage animation flags and the player's Teamer, and KnockoutData fills its
 * first round from a list of sixteen teamers. GroupMatchData runs a group stage of four
 * eight-member groups: the player (headIndex 0) meets opponents in headIndex order 1, 2, 3 and so
 * on, while the other groups gain random points each round. GroupMatchData.InitTeamers must run
 * before SetTeamerCar, SetTeamerScore or ResetPlayerScore, because all three read groupA and its
 * player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LuckyData
{
    public int chanceNum;
    public DateTime updateTime;
}
public class RacingData
{
    public List<RacingTeamData> racing8;//位置0-7
    public List<RacingTeamData> racing4;//位置0,1
    public List<RacingTeamData> racing2;

    public List<RacingTeamData> racing1;

    //5-6名
    //5-6 
    public List<RacingTeamData> racing_5_6_1;
    public List<RacingTeamData> racing_5_6_2;
    public Teamer winer5_6;
    //3-4

    public List<RacingTeamData> racing_3_4_1;

    public Teamer winer3_4;
    public Teamer winer;
    public int useCarIndex;//玩家使用的车
    public bool isGetReward;//是否领取了奖励
    public List<Teamer> nextRacingTeamers;//下轮比赛的队员
    public PlayerRacingState playerRacingState;                  // 当玩家等待比赛的状态

    public bool anim_16_8;
    public bool anim_8_4;
    public bool anim_4_2;
    public bool anim_2_1;
    public bool anim_win;

    public bool anim_5_6_1;
    public bool anim_5_6_win;
    public bool anim_3_4;

    public Teamer player;
    public bool isWin;// 玩家是否获胜

    public RacingData()
    {
        racing8 = new List<RacingTeamData>();
        racing4 = new List<RacingTeamData>();
        racing2 = new List<RacingTeamData>();
        racing1 = new List<RacingTeamData>();
        racing_5_6_1 = new List<RacingTeamData>();
        racing_5_6_2 = new List<RacingTeamData>();
        racing_3_4_1 = new List<RacingTeamData>();

        playerRacingState = PlayerRacingState.NONE;
        isWin = true;


        // This is a placeholder player with headIndex 0 and carIndex -1. KnockoutData.InitTeamers
        // replaces it with the matching entry from its list, and OnSelectCar writes into whichever
        // object is current at the time.
        player = new Teamer(0, "You");
    }

    /// <summary>
    /// 检测当前是重玩状态
    /// </summary>
    public bool IsReplay()
    {
        // 重玩状态要增加的部分
        if (playerRacingState == PlayerRacingState.REPLAY_16_8
            || playerRacingState == PlayerRacingState.REPLAY_2_1
            || playerRacingState == PlayerRacingState.REPLAY_4_2
            || playerRacingState == PlayerRacingState.REPLAY_8_4
            || playerRacingState == PlayerRacingState.RACING_3_4_REPLAY
            || playerRacingState == PlayerRacingState.RACING_5_6_REPLAY_1
            || playerRacingState == PlayerRacingState.RACING_5_6_REPLAY_2)
        {
            return true;
        }
        return false;
    }

    public void OnSelectCar(int carIndex)
    {
        player.carIndex = carIndex;
    }
}

public class RacingTeamData
{
    public List<Teamer> teamers;

    /// <summary>
    /// winIndex stays -1 until a winner is set. isPlayer is -1 when neither side is the player, and
    /// otherwise 0 or 1, which is the player's position in teamers.
    /// </summary>
    public int winIndex;
    public int isPlayer;

    public RacingTeamData(int isPlayer = -1)
    {
        teamers = new List<Teamer>();
        winIndex = -1;
        this.isPlayer = isPlayer;
    }
}

public class Teamer
{
    public int headIndex;//头像
    public string name;//名字
    public int score;
    public int ranking;
    public int carIndex;

    public TeamerCarData carData;
    public Teamer(int headindex, string name)
    {
        headIndex = headindex;
        this.name = name;
        carIndex = -1;
    }

    /// <summary>
    /// Clears only score and ranking; name, head index and car data are kept.
    /// </summary>
    public void Reset()
    {
        score = 0;
        ranking = 0;
    }
}
public class GroupMatchData
{
    #region Field
    public List<Teamer> groupA;
    public List<Teamer> groupB;
    public List<Teamer> groupC;
    public List<Teamer> groupD;
    public int currentOpponent;     // 当前对手
    public int newPlerCount;        // 玩家超越对手的次数
    #endregion

    #region Accessor
    /// <summary>
    /// Looks the opponent up by headIndex rather than position, because SetTeamerScore re-sorts
    /// groupA by score. It returns null once currentOpponent passes 7, the highest head index in
    /// groupA.
    /// </summary>
    public Teamer opponent
    {
        get
        {
            for (int i = 0; i < groupA.Count; i++)
            {
                if (groupA[i].headIndex == currentOpponent)
                {
                    return groupA[i];
                }
            }
            return null;
        }
    }

    public Teamer player
    {
        get
        {
            for (int i = 0; i < groupA.Count; i++)
            {
                if (groupA[i].headIndex == 0)
                {
                    return groupA[i];
                }
            }
            return null;
        }
        set
        {
            // This check is needed because the constructor assigns player before groupA exists,
            // and with a null list the assignment is simply dropped.
            if (groupA == null)
            { return; }
            for (int i = 0; i < groupA.Count; i++)
            {
                if (groupA[i].headIndex == 0)
                {
                    groupA[i] = value;
                    return;
                }
            }
        }
    }

    // 上一轮对比赛的对手
    public Teamer lastOpponent
    {
        // Finds headIndex currentOpponent - 1, which is the teamer played in the last
        // SetTeamerScore call. While currentOpponent is still 1, this finds headIndex 0, the
        // player itself.
        get
        {
            for (int i = 0; i < groupA.Count; i++)
            {
                if (groupA[i].headIndex == currentOpponent - 1)
                {
                    return groupA[i];
                }
            }
            return null;
        }
    }
    #endregion

    #region Initialization
    public GroupMatchData()
    {
        player = null;
        groupA = new List<Teamer>();
        groupB = new List<Teamer>();
        groupC = new List<Teamer>();
        groupD = new List<Teamer>();
    }

    public void InitTeamers()
    {
        // This runs the player setter against the previous groupA, writing null into its headIndex
        // 0 slot, before that list is replaced below.
        player = null;
        currentOpponent = 1;
        groupA = new List<Teamer>();
        groupB = new List<Teamer>();
        groupC = new List<Teamer>();
        groupD = new List<Teamer>();

        // 创建8个队员
        for (int i = 0; i < 8; i++)
        {
            if (i == 0)
            {
                groupA.Add(new Teamer(i, "You"));
            }
            else
            {
                groupA.Add(new Teamer(i, GameUtils.TeamerName()));
            }
            // Groups B to D use headIndex i + 1, so their members run from 1 to 8, never equal 0,
            // and never match the player lookup.
            groupB.Add(new Teamer(i + 1, GameUtils.TeamerName()));
            groupC.Add(new Teamer(i + 1, GameUtils.TeamerName()));
            groupD.Add(new Teamer(i + 1, GameUtils.TeamerName()));
        }
    }

    public void SetTeamerCar()
    {
        // Requires player to be non-null, so InitTeamers must have run. Each call below passes the
        // player's car index and fills carIndex and carData through out parameters.
        int playveCarIndex = player.carIndex;
        for (int i = 0; i < 8; i++)
        {
            // Skips position 0, which holds the player only while groupA is still in InitTeamers
            // order, that is, before SetTeamerScore sorts it.
            if (i != 0)           //groupa是玩家预选赛队员  只是没有取到属性，只有groupa是取到属性的
            {
                //赋值我方队员属性  通过玩家选择的队车
                GameDataMgr.Instance.GetTeamerCarInfo(out groupA[i].carIndex, out groupA[i].carData, playveCarIndex);
            }
            //赋值对手属性
            GameDataMgr.Instance.GetTeamerCarInfo(out groupB[i].carIndex, out groupB[i].carData, playveCarIndex);
            GameDataMgr.Instance.GetTeamerCarInfo(out groupC[i].carIndex, out groupC[i].carData, playveCarIndex);
            GameDataMgr.Instance.GetTeamerCarInfo(out groupD[i].carIndex, out groupD[i].carData, playveCarIndex);

        }
    }


    #endregion
    #region Method
    /// <summary>
    /// 进行填充
    /// </summary>
    /// <param name="iswin"></param>
    public void SetTeamerScore(bool iswin)
    {
        // Player and opponent are fetched before currentOpponent is incremented, so this round is
        // scored against the current opponent and the next call moves on. The opponent must be
        // found, because a loss adds to its score.
        Teamer player = this.player;            // 玩家
        Teamer opponent = this.opponent;        // 对手
        currentOpponent++;
        if (iswin)
        {
            player.score++;
            if (newPlerCount < 3)
            {
                newPlerCount++;
            }
        }
        else
        {
            opponent.score++;
        }

        int indexOpponet = groupA.IndexOf(opponent);
        int indexPlayer = groupA.IndexOf(player);
        // The positions of both racers go into tempIndex, so the random picks below never give
        // either of them a second point this round.
        List<int> tempIndex = new List<int>();
        tempIndex.Add(indexOpponet);
        tempIndex.Add(indexPlayer);

        List<int> tempIndexB = new List<int>();
        List<int> tempIndexC = new List<int>();
        List<int> tempIndexD = new List<int>();
        // 随机几个确定他们的得分
        for (int i = 0; i < 4; i++)
        {
            int randomA = UnityEngine.Random.Range(0, 8);
            if (i < 3)
            {
                // Redraws until an unused position comes up. This always ends, because at most
                // four of the eight positions are taken when any draw is made.
                while (tempIndex.Contains(randomA))
                {
                    randomA = UnityEngine.Random.Range(0, 8);
                }
                tempIndex.Add(randomA);
                groupA[randomA].score++;
            }
            int randomB = UnityEngine.Random.Range(0, 8);
            while (tempIndexB.Contains(randomB))
            {
                randomB = UnityEngine.Random.Range(0, 8);
            }
            tempIndexB.Add(randomB);
            groupB[randomB].score++;

            int randomC = UnityEngine.Random.Range(0, 8);
            while (tempIndexC.Contains(randomC))
            {
                randomC = UnityEngine.Random.Range(0, 8);
            }
            tempIndexC.Add(randomC);
            groupC[randomC].score++;

            int randomD = UnityEngine.Random.Range(0, 8);
            while (tempIndexD.Contains(randomD))
            {
                randomD = UnityEngine.Random.Range(0, 8);
            }
            tempIndexD.Add(randomD);
            groupD[randomD].score++;


        }

        groupA.Sort((Teamer lhs, Teamer rhs) =>
         {
             // Sorts by score descending and breaks ties by headIndex ascending, so on equal
             // scores headIndex 0, the player, comes first.
             return rhs.score != lhs.score ? rhs.score.CompareTo(lhs.score) : lhs.headIndex.CompareTo(rhs.headIndex);
         });

        groupA.Sort(delegate (Teamer left, Teamer right)
        {
            return right.score.CompareTo(left.score);
        });

        // List<T>.Sort is not stable, so teamers with equal scores in groups B to D may come out
        // in any order, and their rankings below follow that order.
        groupB.Sort(delegate (Teamer left, Teamer right)
        {
            return right.score.CompareTo(left.score);
        });

        groupC.Sort(delegate (Teamer left, Teamer right)
        {
            return right.score.CompareTo(left.score);
        });

        groupD.Sort(delegate (Teamer left, Teamer right)
        {
            return right.score.CompareTo(left.score);
        });


        for (int i = 0; i < 8; i++)
        {
            groupA[i].ranking = i + 1;
            groupB[i].ranking = i + 1;
            groupC[i].ranking = i + 1;
            groupD[i].ranking = i + 1;
        }
    }

    /// <summary>
    /// 玩家取消报名
    /// </summary>
    public void ResetPlayerScore()
    {
        // Moves one point from the last opponent to the player. For example, losing to headIndex 3
        // gave it a point and set currentOpponent to 4; here headIndex 3 loses that point and the
        // player gains one.
        player.score++;
        lastOpponent.score--;

        // Only groupA is re-sorted and re-ranked here, and the random points given to the other
        // groups last round are kept.
        groupA.Sort((Teamer lhs, Teamer rhs) =>
        {
            return rhs.score != lhs.score ? rhs.score.CompareTo(lhs.score) : lhs.headIndex.CompareTo(rhs.headIndex);
        });

        for (int i = 0; i < 8; i++)
        {
            groupA[i].ranking = i + 1;
        }

        if (newPlerCount < 3)
        {
            newPlerCount++;
        }
    }
    #endregion
}


public class KnockoutData : RacingData
{
    public KnockoutData()
    {
        // The base RacingData constructor runs first, so the bracket lists and the placeholder
        // player already exist before this call.
        GameUtils.ClearUsedName();
    }

    public void InitTeamers(List<Teamer> teamers)
    {
        // Pairs teamers[2i] with teamers[2i+1] for i from 0 to 7, so the list needs at least
        // sixteen entries. For example, i = 3 pairs entries 6 and 7 into the fourth match.
        for (int i = 0; i < 8; i++)
        {
            RacingTeamData racingTeamData = new RacingTeamData(isPlayer: -1);
            int index = i * 2;
            racingTeamData.teamers.Add(teamers[index]);
            racingTeamData.teamers.Add(teamers[index + 1]);
            // Records which side holds headIndex 0 and points player at that object. If no entry
            // has headIndex 0, isPlayer stays -1 and the placeholder player is kept.
            if (teamers[index].headIndex == 0)
            {
                racingTeamData.isPlayer = 0;
                player = teamers[index];
            }
            else if (teamers[index + 1].headIndex == 0)
            {
                player = teamers[index + 1];
                racingTeamData.isPlayer = 1;
            }
            // Appends rather than replaces, so a second call leaves sixteen matches in racing8.
            racing8.Add(racingTeamData);
        }
    }
}
