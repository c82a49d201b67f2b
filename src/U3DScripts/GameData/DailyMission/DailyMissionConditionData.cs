/*
 * Plain data classes made only of public fields. They hold used-car buy and sell counts; totals
 * and wins for city, world and challenge races; lists of string IDs for repair shops, slots, tasks
 * and car books; and click and successful-click counters for several ad types. DiamondAD instead
 * holds entry, reward and easter counters.
 */
using System.Collections.Generic;

public class SecCarBuy
{
    public int num;
}

public class SecCarSell
{
    public int num;
}

public class CityRacing
{
    public int num;
    public int win_num;
}

public class WorldRacing
{
    public int num;
    public int win_num;
}

public class ChallengRacing
{
    public int num;
    public int win_num;
}

public class RepairUnLockShop
{
    public List<string> shopid;
}

public class RepairUnLockSpa2
{
    public List<string> unLockSpa;
}

public class RepairUnLockSpa
{
    public int type;    //车位类型 1引擎，
    public int num;    //需要解锁车位数量
}

public class RepairUnLockLvUpNum
{
    public int type;
    public int space;    //需升级个数
    public int lv;
}

public class RepairTask
{
    public List<string> taskID;
}

public class RecordCarBook
{
    public List<string> carbook;
}

public class DoubAD
{
    public int click;
    public int clickSuc;
}

public class QuickAD
{
    public int click;
    public int clickSuc;
}

public class TeamAD
{
    public int click;
    public int clickSuc;
}

public class InvestAD
{
    public int click;
    public int clickSuc;
}

public class TravelAD
{
    public int click;
    public int clickSuc;
}

public class DiamondAD
{
    public int entry;
    public int getReward;
    public int easter;
}
