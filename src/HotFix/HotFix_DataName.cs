/// <summary>
/// Defines string constants, mostly one per stored item, and nearly every value repeats its field
/// name exactly. REST_DATA, GASSTAION_DATA and LUCKYTURNTABLE_DATA are the exceptions, since their
/// values are worded differently. Each member is const, so its value is compiled into every
/// assembly that reads it. A changed value therefore reaches a caller only after that caller is
/// rebuilt, and any text already keyed by the old value will not be found by the new one.
/// </summary>
public class DataName
{
    public const string PLAYER_DATA = "PLAYER_DATA";
    public const string PLAYER_NAME = "PLAYER_NAME";
    public const string PLAYER_NOMEY_DATA = "PLAYER_NOMEY_DATA";
    public const string PLAYER_POPULARITY_DATA = "PLAYER_POPULARITY_DATA";
    public const string PLAYER_TROPHT_DATA = "PLAYER_TROPHT_DATA";
    public const string PLAYER_HONOR_DATA = "PLAYER_HONOR_DATA";
    public const string PLAYER_DIAMOND_DATA = "PLAYER_DIAMOND_DATA";

    public const string PASSENGERFLOW_DATA = "PASSENGERFLOW_DATA";

    public const string CARSTOP_UNLOCK_INDEX_DATA = "CARSTOP_UNLOCK_INDEX_DATA";
    public const string TESTWORK_INDEX_DATA = "TESTWORK_INDEX_DATA";
    public const string REPAIR_SPACE_UNLOCK_INDEX_DATA = "REPAIR_SPACE_UNLOCK_INDEX_DATA";
    public const string REPAIR_ITEM_UNLOCK_INDEX_DATA = "REPAIR_ITEM_UNLOCK_INDEX_DATA";
    public const string WASH_ITEM_UNLOCK_INDEX_DATA = "WASH_ITEM_UNLOCK_INDEX_DATA";
    public const string PAINT_ITEM_UNLOCK_INDEX_DATA = "PAINT_ITEM_UNLOCK_INDEX_DATA";
    public const string PERFORMANCE_ITEM_UNLOCK_INDEX_DATA = "PERFORMANCE_ITEM_UNLOCK_INDEX_DATA";
    public const string WASH_SPACE_UNLOCK_INDEX_DATA = "WASH_SPACE_UNLOCK_INDEX_DATA";

    /// <summary>
    ///  钻石等级
    /// </summary>
    public const string DIAMOND_LEVEL_DATA = "DIAMOND_LEVEL_DATA";
    public const string CHECKOUT_UNLOCK_INDEX_DATA = "CHECKOUT_UNLOCK_INDEX_DATA";
    public const string PAINT_SPACE_UNLOCK_INDEX_DATA = "PAINT_SPACE_UNLOCK_INDEX_DATA";
    public const string PERFORMANCE_SPACE_UNLOCK_INDEX_DATA = "PERFORMANCE_SPACE_UNLOCK_INDEX_DATA";
    public const string REPAIR_LEVELUP_DATA = "REPAIR_LEVELUP_DATA";
    public const string WASH_LEVELUP_DATA = "WASH_LEVELUP_DATA";
    public const string PAINT_LEVELUP_DATA = "PAINT_LEVELUP_DATA";
    public const string CHECKOUT_LEVELUP_DATA = "CHECKOUT_LEVELUP_DATA";
    public const string PERFORMANCE_LEVELUP_DATA = "PERFORMANCE_LEVELUP_DATA";
    public const string WORKER_DATA = "WORKER_DATA";
    public const string WORKER_LEVELUP_DATA = "WORKER_LEVELUP_DATA";
    /// <summary>
    /// The value carries LEVEL_INDEX text that the field name lacks, so any search for the stored
    /// string must use the value and not the name REST_DATA.
    /// </summary>
    public const string REST_DATA = "REST_LEVEL_INDEX_DATA";

    /// <summary>
    /// Like REST_DATA, the value holds LEVEL_INDEX text that is absent from the field name.
    /// </summary>
    public const string GASSTAION_DATA = "GASSTAION_LEVEL_INDEX_DATA";
    public const string MARKET_DATA = "MARKET_DATA";
    /// <summary>
    /// The value ends in _NUM rather than _DATA, so it breaks the pattern of its neighbours and has
    /// to be matched as written.
    /// </summary>
    public const string LUCKYTURNTABLE_DATA = "LUCKYTURNTABLE_NUM";
    public const string VEHICLE_DATA = "VEHICLE_DATA";

    public const string TREASUREHUNT_DATA = "TREASUREHUNT_DATA";

    public const string USEDCARMARKET_DATA = "USEDCARMARKET_DATA";

    public const string GAME_TIME = "GAME_TIME";
    public const string RACING_FAIL_NUM = "RACING_FAIL_NUM";
    public const string CAR_HANDEBOOK_UNLOCK_INDEX = "CAR_HANDEBOOK_UNLOCK_INDEX";
    public const string CITY_RACING_DATA = "CITY_RACING_DATA";
    public const string WORLD_RACING_DATA = "WORLD_RACING_DATA";
    public const string USED_NAMES = "USED_NAMES";
    public const string CAR_LAVELUP_DATA = "CAR_LAVELUP_DATA";
    public const string CAR_PARTS = "CAR_PARTS";
    public const string ACHIEVEMENT_DATA = "ACHIEVEMENT_DATA";
    public const string CUP_DATA = "CUP_DATA";
}
