/*
 * Holds the daily task table as one static list of five DailyConfig entries, built once by the
 * static field initializer when the class is first used, so instances carry no data.
 */
using System.Collections.Generic;

public class DailyConfig_List
{
    /// <summary>
    /// Ids run "1" to "5" as strings, and each entry sets exactly one nonzero reward, either
    /// RewardDemoend or RewardMoney.
    /// </summary>
    public static List<DailyConfig> dailyconfig_list = new List<DailyConfig>
    { 
        new DailyConfig
        { 
            id = "1", Name = "1110101006", Des = "1110101011", RewardDemoend = 3, RewardMoney = 0, Target = 7, PicName = ""
        }, 
        new DailyConfig
        { 
            id = "2", Name = "1110101007", Des = "1110101012", RewardDemoend = 0, RewardMoney = 30000, Target = 3, PicName = ""
        }, 
        new DailyConfig
        { 
            id = "3", Name = "1110101008", Des = "1110101013", RewardDemoend = 5, RewardMoney = 0, Target = 5, PicName = ""
        }, 
        new DailyConfig
        { 
            id = "4", Name = "1110101009", Des = "1110101014", RewardDemoend = 0, RewardMoney = 10000, Target = 10, PicName = ""
        }, 
        new DailyConfig
        { 
            id = "5", Name = "1110101010", Des = "1110101015", RewardDemoend = 7, RewardMoney = 0, Target = 4, PicName = ""
        }, 
    };
    public DailyConfig_List()
    {
    }
}
