namespace HotFix_Project
{
    public enum TypeJump
    {
        MaintainWs = 1,//车间维修,预约维修
        AccessWs,//配件车间,m1
        Flow,//客流量
        WashWs,//洗车
        RestWs,//休息
        Racing,//赛车
        Shopping,//商场
        Diamond,//钻石
        SecCard,//二手车
        SprayWs,//涂装
        GasStation,//加油站
        PerformationWs,//改装
        CarBook,//赛车图鉴
    }

    public enum ROAD_TYPE
    {
        TOP,
        BOTTOM
    }
    public enum QTEType
    {
        BadOne, //超乎离谱
        Perfect, //完美
        Nice,    //漂亮
        Just,    //刚刚好
        Bad      //失误
    }
    // 收益类型
    public enum PROFIT_TYPE
    {
        GASSTATION,
        MARKET,
        PASSENGER,
        TEST_WORK,
        NONE,
    }

    public enum AWARD_TYPE
    {
        MONEY,
        DIAMOND,
        POPULARITY,
        PART_1,
        PART_2,
        PART_3,
        HONOR,
        TROPHY,
    }

    public enum ChangeType
    {
        Linear,
        Easein,
        Easeout
    }
}
