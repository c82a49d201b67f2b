// 车位类型
public enum WORK_SPACE
{
    STOP,
    REPAIR,
    WASH,
    PAINT,
    PERFORMANCE,
    CHECKOUT,
    GASSTATION,
    MARKET,
    RACING,
    USEDCARMARKET,
    /// <summary>
    /// NONE comes after the ten real spaces, so its implicit value is 10.
    /// </summary>
    NONE,
}

// 服务类型
public enum SERVICE_TYPE
{
    REPAIR,
    PAINT,
    PERFORMANCE,
    WASH,
    TEST,
    /// <summary>
    /// NONE follows the five services, so its implicit value is 5.
    /// </summary>
    NONE,
}

// 服务状态
public enum SERVICE_STATE
{
    /// <summary>
    /// UNCHECK is first, so its value 0 is also the default of an unassigned field.
    /// </summary>
    UNCHECK,
    NOMAL,
    SUCCESS,
    FAIL
}

// 场景
public enum GameState
{
    LOADING,
    MAIN,
    RACING
}

// 比赛类型
public enum RacingType
{
    GROUP_RACING,
    KNOCKOUT,
    SUPER_CITY_RACING,
}

// 选手比赛状态
public enum PlayerRacingState
{
    FAIL_16_8,
    REPLAY_16_8,
    FAIL_8_4,
    REPLAY_8_4,
    FAIL_4_2,
    REPLAY_4_2,
    FAIL_2_1,
    REPLAY_2_1,
    WINER,
    RACING_5_6_1,
    RACING_5_6_REPLAY_1,
    RACING_5_6_2,
    RACING_5_6_WIN,
    RACING_5_6_FAIL_2,
    RACING_5_6_REPLAY_2,
    RACING_5_6_FAIL_1,
    RACING_3_4,
    RACING_3_4_WIN,
    RACING_3_4_FAIL,
    RACING_3_4_REPLAY,
    WINER_2_1,
    NONE,
    /// <summary>
    /// Added after NONE, so it takes value 22 while NONE stays 21 and every earlier member keeps
    /// its number.
    /// </summary>
    RACING_8_4,
}

/// <summary>
/// 【成就或者奖杯】
/// </summary>
public enum HONOR_TYPE
{
    ACHIEVEMENT,
    CUP
}

namespace HotFix_Project
{
    // 界面元素等级
    public enum FUNCTION_ITEM_LEVEL
    {
        HIGH,
        MIDDLE,
        LOW,
    }

    public enum WORKER_STATE
    {
        /// <summary>
        /// Values are explicit, 0 to 6, so member order does not affect them.
        /// </summary>
        IDLE = 0,
        WORK = 1,
        MOVE = 2,
        RUN = 3,
        WASH = 4,
        WATERING = 5,
        STAND = 6,
    }
}
