/*
 * Holds the MultConfig rows in one static list that GameConfigDataBase.GetTable finds by
 * reflection. GetTable builds the class name MultConfig_List from the row type and reads the
 * public static field whose name is that class name in lower case, so renaming either the class or
 * the field breaks the lookup. Rows are indexed by id when first asked for, and LanMgr.GetStr
 * resolves UI text through them.
 */
using System.Collections.Generic;

// Made for this build: only the ids whose text the code states, and those whose text carries the figures the code fills in; LanMgr.GetStr gives any other id back as it is.
public class MultConfig_List
{
    /// <summary>
    /// Each id should appear once, because ReadConfigData keeps only the last row stored under a
    /// repeated id.
    /// </summary>
    public static List<MultConfig> multconfig_list = new List<MultConfig>()
    {
        new MultConfig() { id = "4000000002", ChineseSimplified = "金额不足", English = "Not enough money", ChineseTraditional = "金額不足" },
        new MultConfig() { id = "1010101031", ChineseSimplified = "快去开始比赛吧", English = "Go and start the race!", ChineseTraditional = "快去開始比賽吧" },
        new MultConfig() { id = "1090101007", ChineseSimplified = "{0}/分钟", English = "{0}/min", ChineseTraditional = "{0}/分鐘" },
        new MultConfig() { id = "1090101006", ChineseSimplified = "{0}辆/分钟", English = "{0} cars/min", ChineseTraditional = "{0}輛/分鐘" },
        new MultConfig() { id = "4000000068", ChineseSimplified = "离线{0}分钟", English = "Offline {0} min", ChineseTraditional = "離線{0}分鐘" },
        new MultConfig() { id = "1040401002", ChineseSimplified = "团队加速{0}秒", English = "Team boost for {0} s", ChineseTraditional = "團隊加速{0}秒" },
        new MultConfig() { id = "1040101002", ChineseSimplified = "试驾加速{0}秒", English = "Test-drive boost for {0} s", ChineseTraditional = "試駕加速{0}秒" },
        new MultConfig() { id = "1040301002", ChineseSimplified = "双倍收银{0}秒", English = "Double checkout for {0} s", ChineseTraditional = "雙倍收銀{0}秒" },
        new MultConfig() { id = "4000000028", ChineseSimplified = "停车位{0}", English = "Parking space {0}", ChineseTraditional = "停車位{0}" },
        new MultConfig() { id = "4000000030", ChineseSimplified = "维修位{0}", English = "Repair space {0}", ChineseTraditional = "維修位{0}" },
        new MultConfig() { id = "4000000032", ChineseSimplified = "洗车位{0}", English = "Wash space {0}", ChineseTraditional = "洗車位{0}" },
        new MultConfig() { id = "4000000033", ChineseSimplified = "喷漆位{0}", English = "Paint space {0}", ChineseTraditional = "噴漆位{0}" },
        new MultConfig() { id = "4000000035", ChineseSimplified = "改装位{0}", English = "Performance space {0}", ChineseTraditional = "改裝位{0}" },
        new MultConfig() { id = "4000000065", ChineseSimplified = "等级{1}", English = "Level {1}", ChineseTraditional = "等級{1}" },
    };
}
