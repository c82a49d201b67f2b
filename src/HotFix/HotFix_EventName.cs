/// <summary>
/// Defines the string names of events, grouped roughly by feature: economy and unlocks, service
/// bays, ads, guides, training, racing, the used-car market and missions. Each member is a
/// compile-time constant, so any comparison sees only the string value, and a changed value reaches
/// callers only once they are rebuilt. Every value in the class is distinct, and two members given
/// the same text could no longer be told apart. Several values are worded differently from their
/// field names, which matters when searching other code or logs by text.
/// </summary>
public class EventName
{
    public const string SET_PLAYERNAME = "SET_PLAYERNAME";
    public const string CAR_LEAVE = "CAR_LEAVE";
    public const string UPDATE_LAYOUT = "UPDATE_LAYOUT";
    public const string UPDATE_MONEY = "UPDATE_MONEY";
    public const string UPDATE_POPULARITY = "UPDATE_POPULARITY";
    public const string UPDATE_TROPHY = "UPDATE_TROPHY";
    public const string UPDATE_HONOR = "UPDATE_HONOR";
    /// <summary>
    /// 钻石
    /// </summary>
    public const string UPDATE_DIAMOND = "UPDATE_DIAMOND";
    /// <summary>
    /// 车位解锁
    /// </summary>
    public const string NEW_CARSTOP = "NEW_CARSTOP";
    /// <summary>
    /// 维修车位解锁
    /// </summary>
    public const string NEW_REPAIR = "NEW_REPAIR";
    /// <summary>
    /// 有车到达车位
    /// </summary>
    public const string CAR_ARRIVED_STOP = "CAR_ARRIVED_STOP";
    /// <summary>
    /// 某辆车停车类型的试车完成
    /// </summary>
    public const string TEST_COMPLETE = "TEST_COMPLETE";
    /// <summary>
    /// 停车类型的员工完成某辆试车
    /// </summary>
    public const string WORKER_TEST_COMPLETE = "WORKER_TEST_COMPLETE";
    public const string UNLOCK_NEW_SERVICE = "UNLOCK_NEW_SERVICE";
    /// <summary>
    /// 清洗车位解锁
    /// </summary>
    public const string NEW_WASH = "NEW_WASH";
    public const string REPAIR_COMPLETE = "REPAIR_COMPLETE";
    public const string PAINT_COMPLETE = "PAINT_COMPLETE";
    public const string PERFORMANCE_COMPLETE = "PERFORMANCE_COMPLETE";
    public const string WASH_COMPLETE = "WASH_COMPLETE";
    public const string NEW_CHECKOUT = "NEW_CHECKOUT";
    public const string CUSTOMER_ARRIVED = "CUSTOMER_ARRIVED";
    /// <summary>
    /// 车辆移动到某个地点，人也要跟着移动
    /// </summary>
    public const string MOVE_TO_CHECKOUT = "MOVE_TO_CHECKOUT";
    /// <summary>
    /// 涂漆车位解锁
    /// </summary>
    public const string NEW_PAINT = "NEW_PAINT";
    public const string SHOW_WORKER_INFO = "SHOW_WORKER_INFO";
    public const string UPDATE_WORKER_INFO = "UPDATE_WORKER_INFO";
    public const string ADD_REST_MONEY = "ADD_REST_MONEY";
    /// <summary>
    /// 性能车位解锁
    /// </summary>
    public const string NEW_PERFORMANCE = "NEW_PERFORMANCE";
    public const string ON_CHECKOUT_UNLOCK = "ON_CHECKOUT_UNLOCK";
    public const string WORKER_STAGE_CHANGE = "WORKER_STAGE_CHANGE";
    public const string UNLOCK_WORKSPACE = "UNLOCK_WORKSPACE";
    public const string UPDATE_CHECKOUT_AVERAGE = "UPDATE_CHECKOUT_AVERAGE";
    public const string CAR_ARRIVED_REPAIR = "CAR_ARRIVED_REPAIR";
    public const string CAR_ARRIVED_PAINT = "CAR_ARRIVED_PAINT";
    public const string CAR_ARRIVED_PERFORMANCE = "CAR_ARRIVED_PERFORMANCE";
    public const string CAR_ARRIVED_WASH = "CAR_ARRIVED_WASH";

    /// <summary>
    /// 有车移动出废品站
    /// </summary>
    public const string CAR_MOVE_OUT = "CAR_MOVE_OUT";
    public const string GOTO_WORKSHOP = "GOTO_WORKSHOP";
    public const string UPDATE_SCENE = "UPDATE_SCENE";

    //汽车广告
    /// <summary>
    /// 汽车广告对应的注资
    /// </summary>
    public const string AD_MONEY = "AD_INVEST";                     // 注射资金           5s广告
    public const string AD_TEAM = "AD_TEAM";                        // 赛车广告
    /// <summary>
    /// The value AD_CHECKOUTSPEED does not match the field name AD_TESTWORK.
    /// </summary>
    public const string AD_TESTWORK = "AD_CHECKOUTSPEED";           // 提升试车速度        5s广告
    /// <summary>
    /// The value drops the AD_ prefix that the other ad entries carry.
    /// </summary>
    public const string AD_DOUBLECHECKOUT = "DOUBLECHECKOUT";       // 双倍收费和服务准备       看广告
    //item
    public const string ITEM_LEVELUP = "ITEM_LEVELUP";

    /// <summary>
    /// 技能按钮点击处理
    /// </summary>
    public const string SKILLITEM_CLICKED = "SKILLITEM_CLICKED";

    /// <summary>
    /// 剪彩机夹具trigger碰撞
    /// </summary>
    public const string LIFTINGLERVERTIGGER_IN = "LIFTINGLERVERTIGGER_IN";
    public const string LIFTINGLERVERTIGGER_OUT = "LIFTINGLERVERTIGGER_OUT";

    /// <summary>
    /// 获取钻石翻牌的奖励
    /// </summary>
    public const string GET_HUNT_REWARDS = "GET_DIAMONDFLIP_REWARDS";

    //车辆管理
    public const string VEHICLE_ITEM_SELECT = "VEHICLE_ITEM_SELECT";
    public const string VEHICLE_UNLOCK = "VEHICLE_UNLOCK";

    /// <summary>
    /// 轮次卡被点击了
    /// </summary>
    public const string HUNT_CARD_CLICK = "HUNT_CARD_CLICK";
    /// <summary>
    /// 物品上传后隐藏
    /// </summary>
    public const string TYPEITEM_HIDE = "TYPEITEM_HIDE";
    /// <summary>
    /// 分类相应的type物品展开
    /// </summary>
    public const string TYPEITEM_OPENING = "TYPEITEM_OPENING";
    /// <summary>
    /// 分类相应的type物品隐藏状态
    /// </summary>
    public const string TYPEITEM_HIDING = "TYPEITEM_HIDING";

    //二手车和配件市场引导
    public const string GUIDE_USEDMARKET_SELLING = "GUIDE_USEDMARKET_SELL";
    public const string GUIDE_USEDMARKET_ORDER = "GUIDE_USEDMARKET_ORDER";

    public const string UPDATE_DAILY_ID_5 = "UPDATE_DAILY_ID_5";
    public const string ACHIEVEMENT_COMPLETE = "ACHIEVEMENT_COMPLETE";

    public const string CAR_MOVE_TRAINING = "CAR_MOVE_TRAINING";            // 车开走开始培训

    /// <summary>
    /// The value is spelled CAR_ARIVED_TRAINING with one R, so a search for the field name's text
    /// will not find it.
    /// </summary>
    public const string CAR_ARRIVED_TRAINING = "CAR_ARIVED_TRAINING";       // 车到站

    public const string CAR_MOVEOUT = "CAR_MOVEOUT";                        // 车驶出培训完成


    public const string CAR_MOVE_IN_REFIT = "CAR_MOVE_IN_REFIT";            // 让车开进来升级引导

    public const string WORKER_ARRIVED_REFIT = "WORKER_ARRIVED_REFIT";      // 工作人员到达升级引导


    //赛车

    // 引导结束
    public const string RACE_START = "RACE_START";

    // 车到达
    public const string PLAYER_CAR_ARRIVED = "PLAYER_CAR_ARRIVED";

    // 比赛结束
    public const string RACE_END = "RACE_END";

    /// <summary>
    /// 敌对目标UI的赛车隐藏
    /// </summary>
    public const string HIDE_UIITEMCONTENT = "HIDE_UIITEMCONTENT";

    /// <summary>
    /// 敌对目标UI的赛车展示
    /// </summary>
    public const string SHOW_UIITEMCONTENT = "SHOW_UIITEMCONTENT";

    public const string RETRY_RACE = "RETRY_RACE";
    public const string SELECT_RACING_CAR = "SELECT_RACING_CAR";
    public const string UPDATE_HANDEBOOKITEM = "UPDATE_HANDEBOOKITEM";
    public const string UPDATE_CAR_PARTS = "UPDATE_CAR_PARTS";
    public const string RACE_HANDLE = "RACE_HANDLE";

    public const string LEVEUP_CAR = "LEVEUP_CAR";
    /// <summary>
    /// The value REPAIR_MAXUSE shares only the word REPAIR with the field name.
    /// </summary>
    public const string RACINGCAR_STATE_REPAIR = "REPAIR_MAXUSE";

    /// <summary>
    /// The value ACHIEVEMENT_FIRST is worded unlike the field name HONOR_ITEM_SELECT.
    /// </summary>
    public const string HONOR_ITEM_SELECT = "ACHIEVEMENT_FIRST";
    public const string UPDATE_HOME_HONOR_TIPS = "UPDATE_HOME_HONOR_TIPS";

    /// <summary>
    /// SELECT_CAR, SELECT_RACING_CAR and CHOOSE_RACING_CAR are three separate strings, so a match
    /// on one never matches another.
    /// </summary>
    public const string SELECT_CAR = "SELECT_CAR";
    public const string CHOOSE_RACING_CAR = "CHOOSE_RACING_CAR";

    //二手车市场
    // 继续/关闭出售
    public const string CONTIUE_SELL = "CONTIUE_SELL";
    /// <summary>
    /// The value is REFUSE_SELL, not END_SELL.
    /// </summary>
    public const string END_SELL = "REFUSE_SELL";

    public const string CLOSE_SELL = "CLOSE_SELL";
    // 关闭交易
    public const string CHECK_OK_SELL = "CHECK_OK_SELL";
    public const string CHECK_NO_SELL = "CHECK_NO_SELL";

    // 新订单
    public const string NEW_ORDER = "NEW_ORDER";
    // 修改报价
    public const string MODIFY_SELL_PRICE = "MODIFY_SELL_PRICE";



    // 添加聊天
    public const string ADD_SELL_CHAT = "ADD_SELL_CHAT";
    // 买家同意购买
    public const string SUCC_SELL = "SUCC_SELL";
    // 买家拒绝购买
    public const string FAIL_SELL = "FAIL_SELL";
    // 没有车可以售卖时
    public const string NO_CAR_SELL = "NO_CAR_SELL";
    // 对话
    public const string CHANGE_CHAT = "CHANGE_CHAT";

    // 售出至库存
    public const string ADD_SELLED_CAR = "ADD_SELLED_CAR";

    //玩家出售
    //玩家该表售价以后
    public const string PLAYER_SELL = "PLAYER_SELL";

    public const string UPDATE_DIALOG_SCROLL = "UPDATE_DIALOG_SCROLL";

    //玩家买车
    public const string ON_BUY = "ON_BUY";
    //买车成功
    public const string SUCC_BUY = "SUCC_BUY";
    //更新可购买汽车
    public const string SELLED_CARS = "SELLED_CARS";

    //更新领取奖励事件
    public const string UPDATE_MISSION = "GET_MISSION_REWARD";
    public const string UPDATE_MISSION_DATA = "UPDATE_MISSION_DATA";

    //根据赛车任务
    public const string UPDATE_ASSISTANT = "UPDATE_ASSISTANT";
}
