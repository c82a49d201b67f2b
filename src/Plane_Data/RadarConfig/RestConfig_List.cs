using System.Collections.Generic;

// Values made for this build (the first commit ships no rows for this table).
// Row n - 1: what a resting car pays when n cars of AutoGuideConfig_List are shown in the handbook.
public class RestConfig_List
{
    public static List<RestConfig> restconfig_list = new List<RestConfig>()
    {
        new RestConfig() {id = "1",GetMoney = "60"},
        new RestConfig() {id = "2",GetMoney = "90"},
        new RestConfig() {id = "3",GetMoney = "135"},
        new RestConfig() {id = "4",GetMoney = "202"},
        new RestConfig() {id = "5",GetMoney = "304"},
        new RestConfig() {id = "6",GetMoney = "456"},
        new RestConfig() {id = "7",GetMoney = "683"},
        new RestConfig() {id = "8",GetMoney = "1020"},
        new RestConfig() {id = "9",GetMoney = "1540"},
        new RestConfig() {id = "10",GetMoney = "2310"},
        new RestConfig() {id = "11",GetMoney = "3460"},
        new RestConfig() {id = "12",GetMoney = "5190"},
        new RestConfig() {id = "13",GetMoney = "7780"},
        new RestConfig() {id = "14",GetMoney = "11700"},
        new RestConfig() {id = "15",GetMoney = "17500"},
        new RestConfig() {id = "16",GetMoney = "26300"},
        new RestConfig() {id = "17",GetMoney = "39400"},
    };
}
