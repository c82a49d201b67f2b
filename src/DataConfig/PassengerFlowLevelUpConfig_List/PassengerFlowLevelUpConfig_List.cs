/*
 * Holds the passenger-flow level table as one static list of 40 PassengerFlowLevelUpConfig
 * entries, one per level, built when the class is first used. Each entry gives a money requirement
 * (NeedMoney) and a popularity requirement (NeedPopularity), plus the values for that level:
 * WaitTime drops by 0.5 per level from 22 to 2.5, and WaitNumber rises in steps from 2 to 9.
 * Levels are grouped as Stage 1 (Lv 1–10), Stage 2 (Lv 11–30) and Stage 3 (Lv 31–40). Money,
 * popularity and wait time are stored as strings, so readers have to parse them.
 */
using System.Collections.Generic;

/// <summary>
/// The class only wraps the static list. Its data is reached through the class name without an
/// instance, and an edit to an entry here changes it for every reader from the first access on.
/// </summary>
public class PassengerFlowLevelUpConfig_List
{
    /// <summary>
    /// The empty constructor sets up nothing; every instance shares the one static list, and
    /// creating one does not rebuild or copy it.
    /// </summary>
    public PassengerFlowLevelUpConfig_List()
    {
    }
    /// <summary>
    /// Entries are in Lv order and each id is its Lv written as text, so in this data the entry for
    /// level n sits at index n − 1. There is no entry past Lv 40, so indexing position 40 of the
    /// list throws ArgumentOutOfRangeException. The field is public and not readonly, so any code
    /// can replace or edit the table for the whole run.
    /// </summary>
    public static List<PassengerFlowLevelUpConfig> passengerflowlevelupconfig_list = new List<PassengerFlowLevelUpConfig>()
        {
        new PassengerFlowLevelUpConfig(){
        // NeedMoney matches floor(700 × 1.3^(Lv − 1)): Lv 2 gives 910, Lv 4 gives 1537.9 cut to
        // 1537, Lv 10 gives 7423, and Lv 40 reaches 19448619, which still fits in a 32-bit int.
        // NeedPopularity is "0" at every level. WaitTime is 22 − 0.5 × (Lv − 1), so Lv 40 gives
        // 2.5, and values like "21.5" need a parse that reads a period as the decimal separator.
        // WaitNumber is 2 for Lv 1–5, 4 for 6–10, 5 for 11–15, 6 for 16–22, 7 for 23–30, 8 for
        // 31–36 and 9 for 37–40.
        id = "1",
        Stage = 1,
        Lv = 1,
        NeedPopularity = "0",
        NeedMoney = "700",
        WaitTime = "22",
        WaitNumber = 2
        },
        new PassengerFlowLevelUpConfig(){
        id = "2",
        Stage = 1,
        Lv = 2,
        NeedPopularity = "0",
        NeedMoney = "910",
        WaitTime = "21.5",
        WaitNumber = 2
        },
        new PassengerFlowLevelUpConfig(){
        id = "3",
        Stage = 1,
        Lv = 3,
        NeedPopularity = "0",
        NeedMoney = "1183",
        WaitTime = "21",
        WaitNumber = 2
        },
        new PassengerFlowLevelUpConfig(){
        id = "4",
        Stage = 1,
        Lv = 4,
        NeedPopularity = "0",
        NeedMoney = "1537",
        WaitTime = "20.5",
        WaitNumber = 2
        },
        new PassengerFlowLevelUpConfig(){
        id = "5",
        Stage = 1,
        Lv = 5,
        NeedPopularity = "0",
        NeedMoney = "1999",
        WaitTime = "20",
        WaitNumber = 2
        },
        new PassengerFlowLevelUpConfig(){
        id = "6",
        Stage = 1,
        Lv = 6,
        NeedPopularity = "0",
        NeedMoney = "2599",
        WaitTime = "19.5",
        WaitNumber = 4
        },
        new PassengerFlowLevelUpConfig(){
        id = "7",
        Stage = 1,
        Lv = 7,
        NeedPopularity = "0",
        NeedMoney = "3378",
        WaitTime = "19",
        WaitNumber = 4
        },
        new PassengerFlowLevelUpConfig(){
        id = "8",
        Stage = 1,
        Lv = 8,
        NeedPopularity = "0",
        NeedMoney = "4392",
        WaitTime = "18.5",
        WaitNumber = 4
        },
        new PassengerFlowLevelUpConfig(){
        id = "9",
        Stage = 1,
        Lv = 9,
        NeedPopularity = "0",
        NeedMoney = "5710",
        WaitTime = "18",
        WaitNumber = 4
        },
        new PassengerFlowLevelUpConfig(){
        id = "10",
        Stage = 1,
        Lv = 10,
        NeedPopularity = "0",
        NeedMoney = "7423",
        WaitTime = "17.5",
        WaitNumber = 4
        },
        new PassengerFlowLevelUpConfig(){
        id = "11",
        Stage = 2,
        Lv = 11,
        NeedPopularity = "0",
        NeedMoney = "9650",
        WaitTime = "17",
        WaitNumber = 5
        },
        new PassengerFlowLevelUpConfig(){
        id = "12",
        Stage = 2,
        Lv = 12,
        NeedPopularity = "0",
        NeedMoney = "12545",
        WaitTime = "16.5",
        WaitNumber = 5
        },
        new PassengerFlowLevelUpConfig(){
        id = "13",
        Stage = 2,
        Lv = 13,
        NeedPopularity = "0",
        NeedMoney = "16308",
        WaitTime = "16",
        WaitNumber = 5
        },
        new PassengerFlowLevelUpConfig(){
        id = "14",
        Stage = 2,
        Lv = 14,
        NeedPopularity = "0",
        NeedMoney = "21201",
        WaitTime = "15.5",
        WaitNumber = 5
        },
        new PassengerFlowLevelUpConfig(){
        id = "15",
        Stage = 2,
        Lv = 15,
        NeedPopularity = "0",
        NeedMoney = "27561",
        WaitTime = "15",
        WaitNumber = 5
        },
        new PassengerFlowLevelUpConfig(){
        id = "16",
        Stage = 2,
        Lv = 16,
        NeedPopularity = "0",
        NeedMoney = "35830",
        WaitTime = "14.5",
        WaitNumber = 6
        },
        new PassengerFlowLevelUpConfig(){
        id = "17",
        Stage = 2,
        Lv = 17,
        NeedPopularity = "0",
        NeedMoney = "46579",
        WaitTime = "14",
        WaitNumber = 6
        },
        new PassengerFlowLevelUpConfig(){
        id = "18",
        Stage = 2,
        Lv = 18,
        NeedPopularity = "0",
        NeedMoney = "60552",
        WaitTime = "13.5",
        WaitNumber = 6
        },
        new PassengerFlowLevelUpConfig(){
        id = "19",
        Stage = 2,
        Lv = 19,
        NeedPopularity = "0",
        NeedMoney = "78718",
        WaitTime = "13",
        WaitNumber = 6
        },
        new PassengerFlowLevelUpConfig(){
        id = "20",
        Stage = 2,
        Lv = 20,
        NeedPopularity = "0",
        NeedMoney = "102334",
        WaitTime = "12.5",
        WaitNumber = 6
        },
        new PassengerFlowLevelUpConfig(){
        id = "21",
        Stage = 2,
        Lv = 21,
        NeedPopularity = "0",
        NeedMoney = "133034",
        WaitTime = "12",
        WaitNumber = 6
        },
        new PassengerFlowLevelUpConfig(){
        id = "22",
        Stage = 2,
        Lv = 22,
        NeedPopularity = "0",
        NeedMoney = "172945",
        WaitTime = "11.5",
        WaitNumber = 6
        },
        new PassengerFlowLevelUpConfig(){
        id = "23",
        Stage = 2,
        Lv = 23,
        NeedPopularity = "0",
        NeedMoney = "224828",
        WaitTime = "11",
        WaitNumber = 7
        },
        new PassengerFlowLevelUpConfig(){
        id = "24",
        Stage = 2,
        Lv = 24,
        NeedPopularity = "0",
        NeedMoney = "292277",
        WaitTime = "10.5",
        WaitNumber = 7
        },
        new PassengerFlowLevelUpConfig(){
        id = "25",
        Stage = 2,
        Lv = 25,
        NeedPopularity = "0",
        NeedMoney = "379960",
        WaitTime = "10",
        WaitNumber = 7
        },
        new PassengerFlowLevelUpConfig(){
        id = "26",
        Stage = 2,
        Lv = 26,
        NeedPopularity = "0",
        NeedMoney = "493948",
        WaitTime = "9.5",
        WaitNumber = 7
        },
        new PassengerFlowLevelUpConfig(){
        id = "27",
        Stage = 2,
        Lv = 27,
        NeedPopularity = "0",
        NeedMoney = "642133",
        WaitTime = "9",
        WaitNumber = 7
        },
        new PassengerFlowLevelUpConfig(){
        id = "28",
        Stage = 2,
        Lv = 28,
        NeedPopularity = "0",
        NeedMoney = "834773",
        WaitTime = "8.5",
        WaitNumber = 7
        },
        new PassengerFlowLevelUpConfig(){
        id = "29",
        Stage = 2,
        Lv = 29,
        NeedPopularity = "0",
        NeedMoney = "1085205",
        WaitTime = "8",
        WaitNumber = 7
        },
        new PassengerFlowLevelUpConfig(){
        id = "30",
        Stage = 2,
        Lv = 30,
        NeedPopularity = "0",
        NeedMoney = "1410766",
        WaitTime = "7.5",
        WaitNumber = 7
        },
        new PassengerFlowLevelUpConfig(){
        id = "31",
        Stage = 3,
        Lv = 31,
        NeedPopularity = "0",
        NeedMoney = "1833996",
        WaitTime = "7",
        WaitNumber = 8
        },
        new PassengerFlowLevelUpConfig(){
        id = "32",
        Stage = 3,
        Lv = 32,
        NeedPopularity = "0",
        NeedMoney = "2384196",
        WaitTime = "6.5",
        WaitNumber = 8
        },
        new PassengerFlowLevelUpConfig(){
        id = "33",
        Stage = 3,
        Lv = 33,
        NeedPopularity = "0",
        NeedMoney = "3099454",
        WaitTime = "6",
        WaitNumber = 8
        },
        new PassengerFlowLevelUpConfig(){
        id = "34",
        Stage = 3,
        Lv = 34,
        NeedPopularity = "0",
        NeedMoney = "4029291",
        WaitTime = "5.5",
        WaitNumber = 8
        },
        new PassengerFlowLevelUpConfig(){
        id = "35",
        Stage = 3,
        Lv = 35,
        NeedPopularity = "0",
        NeedMoney = "5238078",
        WaitTime = "5",
        WaitNumber = 8
        },
        new PassengerFlowLevelUpConfig(){
        id = "36",
        Stage = 3,
        Lv = 36,
        NeedPopularity = "0",
        NeedMoney = "6809502",
        WaitTime = "4.5",
        WaitNumber = 8
        },
        new PassengerFlowLevelUpConfig(){
        id = "37",
        Stage = 3,
        Lv = 37,
        NeedPopularity = "0",
        NeedMoney = "8852352",
        WaitTime = "4",
        WaitNumber = 9
        },
        new PassengerFlowLevelUpConfig(){
        id = "38",
        Stage = 3,
        Lv = 38,
        NeedPopularity = "0",
        NeedMoney = "11508058",
        WaitTime = "3.5",
        WaitNumber = 9
        },
        new PassengerFlowLevelUpConfig(){
        id = "39",
        Stage = 3,
        Lv = 39,
        NeedPopularity = "0",
        NeedMoney = "14960476",
        WaitTime = "3",
        WaitNumber = 9
        },
        new PassengerFlowLevelUpConfig(){
        id = "40",
        Stage = 3,
        Lv = 40,
        NeedPopularity = "0",
        NeedMoney = "19448619",
        WaitTime = "2.5",
        WaitNumber = 9
        },
        };
}
