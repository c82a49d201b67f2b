using System.Collections.Generic;

// Made for this build: only the ids whose text the code states; LanMgr.GetStr gives any other id back as it is.
public class MultConfig_List
{
    public static List<MultConfig> multconfig_list = new List<MultConfig>()
    {
        new MultConfig() { id = "4000000002", ChineseSimplified = "金额不足", English = "Not enough money", ChineseTraditional = "金額不足" },
        new MultConfig() { id = "1010101031", ChineseSimplified = "快去开始比赛吧", English = "Go and start the race!", ChineseTraditional = "快去開始比賽吧" },
    };
}
