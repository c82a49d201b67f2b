public struct IndexMoney
{
    public int index;
    public int money;
}

public enum ExpressionType
{
    LEAVE,      //赛车表情
    UNREPAIR,   //赛车表情
    PERFECT,    //赛车表情
    INSTOP,     //客户气泡表情/
}

public struct UnlockUsedcarParkingData
{
    public int unlockNeed;
    public long needMoney;
}

public struct IdMoney
{
    public int id;
    public int money;
}

namespace HotFix_Project
{
    /// <summary>
    /// 转盘卡片类型
    /// </summary> 
    public enum CardType
    {
        DIAMOND,    //钻石
        MONEY,      //金钱
        PART,       //零配件
        BOMB        //爆炸
    }
}

public enum GUIDE_NEED_POPULARITY
{
    ITEM,//item
    PASSENGERFLOW,//客流量
    LUCKY,//幸运转盘
    RACING,//mainui上出现racingbutton
    MARKET,//mainui上出现市场
    USEDCAR_MARKET,//mainui上出现二手车市场
    GASSTATION,//mainui上出现加油站
    AD,//广告
    WORKER,//助手
}
