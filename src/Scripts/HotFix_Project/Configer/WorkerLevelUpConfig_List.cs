/*
 * Builds a fixed table of 150 worker upgrade rows once, inside a static constructor, and exposes
 * it through one public static list. Each row pairs a Stage with a Level inside that stage. It
 * also carries a cost string, a fractional string value that rises with every row, and a Des
 * string that is identical for all rows of one stage. Rows are appended in ascending id order with
 * no gaps, so list index i holds id i+1. Stage n spans 10·n levels: 10, 20, 30, 40 and 50, for 150
 * rows in total. The list is assigned to the field only after every row has been added.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has no instance members. All callers read the same static list object, so any change one caller
/// makes to it, or to a row in it, is visible to every other reader. That includes replacing the
/// field, adding or removing rows, or editing a row.
/// </summary>
public class WorkerLevelUpConfig_List
{
    /// <summary>
    /// Set exactly once by the static constructor, before any code can read it, and it then holds
    /// 150 rows in id order. The row fields id, NeedMoney, Reducetime and Des are given as string
    /// literals, so callers that need numbers must parse them. Stage and Level are given as integer
    /// literals. Level restarts at 1 in each stage, so a row is identified by its id or by the pair
    /// (Stage, Level), not by Level alone.
    /// </summary>
    public static List<WorkerLevelUpConfig> workerlevelupconfig_list;
    /// <summary>
    /// The runtime runs a static constructor at most once, before the first access to a static
    /// member of the class. Concurrent first accesses wait for it to finish instead of seeing a
    /// half-built table. If any statement here throws, every later access to the class throws
    /// TypeInitializationException instead of returning a partial list.
    /// </summary>
    static WorkerLevelUpConfig_List()
    {

        // Rows are collected in a local list first, so the public field never points at a list
        // that is still being filled.
        List<WorkerLevelUpConfig> temp_workerlevelupconfig_list = new List<WorkerLevelUpConfig>();

        // First row: Stage 1, Level 1, id "1". Every NeedMoney string in this table ends with a
        // space, here "137 ". long.Parse and double.Parse under their default number styles accept
        // trailing white space. An exact string comparison against "137" would not match.
        // Reducetime starts at "0.01" and grows by 0.01 per row up to id 35.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "1",
            Stage = 1,
            Level = 1,
            NeedMoney = "137 ",
            Reducetime = "0.01",
            Des = "1030101001",
		});
        // Stage 1 costs grow by a factor of about 1.2 per level: 137 × 1.2 = 164.4, listed as 164.
        // Likewise 164 × 1.2 = 196.8, listed on the next row as 197.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "2",
            Stage = 1,
            Level = 2,
            NeedMoney = "164 ",
            Reducetime = "0.02",
            Des = "1030101001",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "3",
            Stage = 1,
            Level = 3,
            NeedMoney = "197 ",
            Reducetime = "0.03",
            Des = "1030101001",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "4",
            Stage = 1,
            Level = 4,
            NeedMoney = "236 ",
            Reducetime = "0.04",
            Des = "1030101001",
		});
        // Halfway through stage 1, Reducetime is 0.05 = 5 × 0.01, matching the 0.01 step per Level
        // counted from id 1.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "5",
            Stage = 1,
            Level = 5,
            NeedMoney = "284 ",
            Reducetime = "0.05",
            Des = "1030101001",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "6",
            Stage = 1,
            Level = 6,
            NeedMoney = "340 ",
            Reducetime = "0.06",
            Des = "1030101001",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "7",
            Stage = 1,
            Level = 7,
            NeedMoney = "409 ",
            Reducetime = "0.07",
            Des = "1030101001",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "8",
            Stage = 1,
            Level = 8,
            NeedMoney = "490 ",
            Reducetime = "0.08",
            Des = "1030101001",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "9",
            Stage = 1,
            Level = 9,
            NeedMoney = "589 ",
            Reducetime = "0.09",
            Des = "1030101001",
		});
        // Last row of stage 1, which has 10 levels. Reducetime is written "0.1", not "0.10", so
        // values should be compared after parsing rather than as strings. Likewise "0.2" and "0.3"
        // at ids 20 and 30.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "10",
            Stage = 1,
            Level = 10,
            NeedMoney = "706 ",
            Reducetime = "0.1",
            Des = "1030101001",
		});
        // Stage 2 begins. Level restarts at 1 while id continues at 11 = 10 + 1. Des changes here
        // and stays the same for all 20 rows of this stage. The cost jumps by the stage 2 growth
        // factor of about 1.3: 706 × 1.3 = 917.8, listed as 918.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "11",
            Stage = 2,
            Level = 1,
            NeedMoney = "918 ",
            Reducetime = "0.11",
            Des = "1030101002",
		});
        // Stage 2 keeps the 1.3 growth: 918 × 1.3 = 1193.4, listed as 1194.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "12",
            Stage = 2,
            Level = 2,
            NeedMoney = "1194 ",
            Reducetime = "0.12",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "13",
            Stage = 2,
            Level = 3,
            NeedMoney = "1553 ",
            Reducetime = "0.13",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "14",
            Stage = 2,
            Level = 4,
            NeedMoney = "2018 ",
            Reducetime = "0.14",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "15",
            Stage = 2,
            Level = 5,
            NeedMoney = "2624 ",
            Reducetime = "0.15",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "16",
            Stage = 2,
            Level = 6,
            NeedMoney = "3412 ",
            Reducetime = "0.16",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "17",
            Stage = 2,
            Level = 7,
            NeedMoney = "4435 ",
            Reducetime = "0.17",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "18",
            Stage = 2,
            Level = 8,
            NeedMoney = "5766 ",
            Reducetime = "0.18",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "19",
            Stage = 2,
            Level = 9,
            NeedMoney = "7496 ",
            Reducetime = "0.19",
            Des = "1030101002",
		});
        // Level 10 is not the end of stage 2, unlike stage 1. This stage runs to Level 20, so code
        // must not assume a fixed number of levels per stage.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "20",
            Stage = 2,
            Level = 10,
            NeedMoney = "9745 ",
            Reducetime = "0.2",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "21",
            Stage = 2,
            Level = 11,
            NeedMoney = "12668 ",
            Reducetime = "0.21",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "22",
            Stage = 2,
            Level = 12,
            NeedMoney = "16469 ",
            Reducetime = "0.22",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "23",
            Stage = 2,
            Level = 13,
            NeedMoney = "21409 ",
            Reducetime = "0.23",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "24",
            Stage = 2,
            Level = 14,
            NeedMoney = "27832 ",
            Reducetime = "0.24",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "25",
            Stage = 2,
            Level = 15,
            NeedMoney = "36182 ",
            Reducetime = "0.25",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "26",
            Stage = 2,
            Level = 16,
            NeedMoney = "47037 ",
            Reducetime = "0.26",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "27",
            Stage = 2,
            Level = 17,
            NeedMoney = "61148 ",
            Reducetime = "0.27",
            Des = "1030101002",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "28",
            Stage = 2,
            Level = 18,
            NeedMoney = "79493 ",
            Reducetime = "0.28",
            Des = "1030101002",
		});
        // First six-digit cost, 103341. Costs rise by roughly 30 percent per row through the rest
        // of this stage.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "29",
            Stage = 2,
            Level = 19,
            NeedMoney = "103341 ",
            Reducetime = "0.29",
            Des = "1030101002",
		});
        // Last row of stage 2. id 30 = 10 + 20, and Reducetime is 0.3, still 0.01 × id.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "30",
            Stage = 2,
            Level = 20,
            NeedMoney = "134344 ",
            Reducetime = "0.3",
            Des = "1030101002",
		});
        // Stage 3 begins with a new Des value shared by its 30 rows. The cost uses the stage 3
        // factor of 1.35: 134344 × 1.35 = 181364.4, listed as 181364. The next row follows the
        // same factor: 181364 × 1.35 ≈ 244841.4, listed as 244842.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "31",
            Stage = 3,
            Level = 1,
            NeedMoney = "181364 ",
            Reducetime = "0.31",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "32",
            Stage = 3,
            Level = 2,
            NeedMoney = "244842 ",
            Reducetime = "0.32",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "33",
            Stage = 3,
            Level = 3,
            NeedMoney = "330537 ",
            Reducetime = "0.33",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "34",
            Stage = 3,
            Level = 4,
            NeedMoney = "446225 ",
            Reducetime = "0.34",
            Des = "1030101003",
		});
        // id 35 = 10 + 20 + 5, Stage 3 Level 5. Reducetime 0.35 is the last value on the
        // 0.01-per-row step.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "35",
            Stage = 3,
            Level = 5,
            NeedMoney = "602403 ",
            Reducetime = "0.35",
            Des = "1030101003",
		});
        // From here the Reducetime step becomes 0.025 per row (0.35 → 0.375), so values now need
        // three decimals. This step holds through id 50.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "36",
            Stage = 3,
            Level = 6,
            NeedMoney = "813245 ",
            Reducetime = "0.375",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "37",
            Stage = 3,
            Level = 7,
            NeedMoney = "1097880 ",
            Reducetime = "0.4",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "38",
            Stage = 3,
            Level = 8,
            NeedMoney = "1482139 ",
            Reducetime = "0.425",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "39",
            Stage = 3,
            Level = 9,
            NeedMoney = "2000887 ",
            Reducetime = "0.45",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "40",
            Stage = 3,
            Level = 10,
            NeedMoney = "2701198 ",
            Reducetime = "0.475",
            Des = "1030101003",
		});
        // Reducetime reaches 0.5 at id 41: 0.375 + 5 × 0.025 = 0.5.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "41",
            Stage = 3,
            Level = 11,
            NeedMoney = "3646618 ",
            Reducetime = "0.5",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "42",
            Stage = 3,
            Level = 12,
            NeedMoney = "4922934 ",
            Reducetime = "0.525",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "43",
            Stage = 3,
            Level = 13,
            NeedMoney = "6645961 ",
            Reducetime = "0.55",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "44",
            Stage = 3,
            Level = 14,
            NeedMoney = "8972047 ",
            Reducetime = "0.575",
            Des = "1030101003",
		});
        // First eight-digit cost, 12112264. This is still far below the 2147483647 limit of a
        // 32-bit int.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "45",
            Stage = 3,
            Level = 15,
            NeedMoney = "12112264 ",
            Reducetime = "0.6",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "46",
            Stage = 3,
            Level = 16,
            NeedMoney = "16351557 ",
            Reducetime = "0.625",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "47",
            Stage = 3,
            Level = 17,
            NeedMoney = "22074602 ",
            Reducetime = "0.65",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "48",
            Stage = 3,
            Level = 18,
            NeedMoney = "29800713 ",
            Reducetime = "0.675",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "49",
            Stage = 3,
            Level = 19,
            NeedMoney = "40230963 ",
            Reducetime = "0.7",
            Des = "1030101003",
		});
        // Reducetime 0.725 closes the 0.025 step: 0.375 + 14 × 0.025 = 0.725. From the next row
        // the step drops to 0.005.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "50",
            Stage = 3,
            Level = 20,
            NeedMoney = "54311800 ",
            Reducetime = "0.725",
            Des = "1030101003",
		});
        // 0.725 + 0.005 = 0.73. The 0.005 step continues through id 70.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "51",
            Stage = 3,
            Level = 21,
            NeedMoney = "73320930 ",
            Reducetime = "0.73",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "52",
            Stage = 3,
            Level = 22,
            NeedMoney = "98983255 ",
            Reducetime = "0.735",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "53",
            Stage = 3,
            Level = 23,
            NeedMoney = "133627395 ",
            Reducetime = "0.74",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "54",
            Stage = 3,
            Level = 24,
            NeedMoney = "180396983 ",
            Reducetime = "0.745",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "55",
            Stage = 3,
            Level = 25,
            NeedMoney = "243535927 ",
            Reducetime = "0.75",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "56",
            Stage = 3,
            Level = 26,
            NeedMoney = "328773502 ",
            Reducetime = "0.755",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "57",
            Stage = 3,
            Level = 27,
            NeedMoney = "443844228 ",
            Reducetime = "0.76",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "58",
            Stage = 3,
            Level = 28,
            NeedMoney = "599189708 ",
            Reducetime = "0.765",
            Des = "1030101003",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "59",
            Stage = 3,
            Level = 29,
            NeedMoney = "808906106 ",
            Reducetime = "0.77",
            Des = "1030101003",
		});
        // Last row of stage 3: id 60 = 10 + 20 + 30. Its cost 1092023244 is still below
        // int.MaxValue (2147483647), so a 32-bit parse succeeds up to this point.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "60",
            Stage = 3,
            Level = 30,
            NeedMoney = "1092023244 ",
            Reducetime = "0.775",
            Des = "1030101003",
		});
        // Stage 4 begins with its own Des value for 40 rows. The growth factor falls to 1.2:
        // 1092023244 × 1.2 = 1310427892.8, listed as 1310427892. Reducetime continues the 0.005
        // step: 0.775 + 0.005 = 0.78.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "61",
            Stage = 4,
            Level = 1,
            NeedMoney = "1310427892 ",
            Reducetime = "0.78",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "62",
            Stage = 4,
            Level = 2,
            NeedMoney = "1572513471 ",
            Reducetime = "0.785",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "63",
            Stage = 4,
            Level = 3,
            NeedMoney = "1887016165 ",
            Reducetime = "0.79",
            Des = "1030101004",
		});
        // First cost above int.MaxValue: 2264419398 > 2147483647. int.Parse throws
        // OverflowException on this string. long, whose limit is about 9.22 × 10^18, holds every
        // cost in the table. 1887016165 × 1.2 ≈ 2264419398.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "64",
            Stage = 4,
            Level = 4,
            NeedMoney = "2264419398 ",
            Reducetime = "0.795",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "65",
            Stage = 4,
            Level = 5,
            NeedMoney = "2717303278 ",
            Reducetime = "0.8",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "66",
            Stage = 4,
            Level = 6,
            NeedMoney = "3260763934 ",
            Reducetime = "0.805",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "67",
            Stage = 4,
            Level = 7,
            NeedMoney = "3912916721 ",
            Reducetime = "0.81",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "68",
            Stage = 4,
            Level = 8,
            NeedMoney = "4695500065 ",
            Reducetime = "0.815",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "69",
            Stage = 4,
            Level = 9,
            NeedMoney = "5634600078 ",
            Reducetime = "0.82",
            Des = "1030101004",
		});
        // Reducetime 0.825 ends the 0.005 step: 0.725 + 20 × 0.005. The following rows use 0.0025.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "70",
            Stage = 4,
            Level = 10,
            NeedMoney = "6761520094 ",
            Reducetime = "0.825",
            Des = "1030101004",
		});
        // 0.825 + 0.0025 = 0.8275, the first four-decimal Reducetime. The 0.0025 step continues
        // through id 90.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "71",
            Stage = 4,
            Level = 11,
            NeedMoney = "8113824113 ",
            Reducetime = "0.8275",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "72",
            Stage = 4,
            Level = 12,
            NeedMoney = "9736588936 ",
            Reducetime = "0.83",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "73",
            Stage = 4,
            Level = 13,
            NeedMoney = "11683906723 ",
            Reducetime = "0.8325",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "74",
            Stage = 4,
            Level = 14,
            NeedMoney = "14020688067 ",
            Reducetime = "0.835",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "75",
            Stage = 4,
            Level = 15,
            NeedMoney = "16824825681 ",
            Reducetime = "0.8375",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "76",
            Stage = 4,
            Level = 16,
            NeedMoney = "20189790817 ",
            Reducetime = "0.84",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "77",
            Stage = 4,
            Level = 17,
            NeedMoney = "24227748981 ",
            Reducetime = "0.8425",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "78",
            Stage = 4,
            Level = 18,
            NeedMoney = "29073298777 ",
            Reducetime = "0.845",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "79",
            Stage = 4,
            Level = 19,
            NeedMoney = "34887958533 ",
            Reducetime = "0.8475",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "80",
            Stage = 4,
            Level = 20,
            NeedMoney = "41865550239 ",
            Reducetime = "0.85",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "81",
            Stage = 4,
            Level = 21,
            NeedMoney = "50238660287 ",
            Reducetime = "0.8525",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "82",
            Stage = 4,
            Level = 22,
            NeedMoney = "60286392345 ",
            Reducetime = "0.855",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "83",
            Stage = 4,
            Level = 23,
            NeedMoney = "72343670814 ",
            Reducetime = "0.8575",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "84",
            Stage = 4,
            Level = 24,
            NeedMoney = "86812404977 ",
            Reducetime = "0.86",
            Des = "1030101004",
		});
        // From this row on, costs appear rounded to six significant figures. 86812404977 × 1.2 ≈
        // 104174885972, which is listed as 104175000000. Recomputing a cost from the previous row
        // by the growth factor therefore gives only an approximate match.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "85",
            Stage = 4,
            Level = 25,
            NeedMoney = "104175000000 ",
            Reducetime = "0.8625",
            Des = "1030101004",
		});
        // 104175000000 × 1.2 = 125010000000 exactly, since the rounded value is carried forward.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "86",
            Stage = 4,
            Level = 26,
            NeedMoney = "125010000000 ",
            Reducetime = "0.865",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "87",
            Stage = 4,
            Level = 27,
            NeedMoney = "150012000000 ",
            Reducetime = "0.8675",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "88",
            Stage = 4,
            Level = 28,
            NeedMoney = "180014000000 ",
            Reducetime = "0.87",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "89",
            Stage = 4,
            Level = 29,
            NeedMoney = "216017000000 ",
            Reducetime = "0.8725",
            Des = "1030101004",
		});
        // Reducetime 0.875 closes the 0.0025 step: 0.825 + 20 × 0.0025. From the next row the step
        // is 0.0005.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "90",
            Stage = 4,
            Level = 30,
            NeedMoney = "259220000000 ",
            Reducetime = "0.875",
            Des = "1030101004",
		});
        // 0.875 + 0.0005 = 0.8755. This 0.0005 step runs unchanged through the final row: 0.875 +
        // 60 × 0.0005 = 0.905 at id 150.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "91",
            Stage = 4,
            Level = 31,
            NeedMoney = "311065000000 ",
            Reducetime = "0.8755",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "92",
            Stage = 4,
            Level = 32,
            NeedMoney = "373277000000 ",
            Reducetime = "0.876",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "93",
            Stage = 4,
            Level = 33,
            NeedMoney = "447933000000 ",
            Reducetime = "0.8765",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "94",
            Stage = 4,
            Level = 34,
            NeedMoney = "537520000000 ",
            Reducetime = "0.877",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "95",
            Stage = 4,
            Level = 35,
            NeedMoney = "645023000000 ",
            Reducetime = "0.8775",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "96",
            Stage = 4,
            Level = 36,
            NeedMoney = "774028000000 ",
            Reducetime = "0.878",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "97",
            Stage = 4,
            Level = 37,
            NeedMoney = "928834000000 ",
            Reducetime = "0.8785",
            Des = "1030101004",
		});
        // First 13-digit cost. A float, with a 24-bit significand, cannot represent this value
        // exactly, while a double can.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "98",
            Stage = 4,
            Level = 38,
            NeedMoney = "1114600000000 ",
            Reducetime = "0.879",
            Des = "1030101004",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "99",
            Stage = 4,
            Level = 39,
            NeedMoney = "1337520000000 ",
            Reducetime = "0.8795",
            Des = "1030101004",
		});
        // Last row of stage 4: id 100 = 10 + 20 + 30 + 40, Level 40. Reducetime is 0.88 = 0.875 +
        // 10 × 0.0005.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "100",
            Stage = 4,
            Level = 40,
            NeedMoney = "1605020000000 ",
            Reducetime = "0.88",
            Des = "1030101004",
		});
        // Stage 5 begins with a new Des value for its 50 rows. The growth factor is about 1.1, but
        // not exactly: 1605020000000 × 1.1 = 1765522000000, while the listed cost is
        // 1765530000000.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "101",
            Stage = 5,
            Level = 1,
            NeedMoney = "1765530000000 ",
            Reducetime = "0.8805",
            Des = "1030101005",
		});
        // Within stage 5 the 1.1 factor holds to six significant figures: 1765530000000 × 1.1 =
        // 1942083000000, listed as 1942080000000.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "102",
            Stage = 5,
            Level = 2,
            NeedMoney = "1942080000000 ",
            Reducetime = "0.881",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "103",
            Stage = 5,
            Level = 3,
            NeedMoney = "2136290000000 ",
            Reducetime = "0.8815",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "104",
            Stage = 5,
            Level = 4,
            NeedMoney = "2349920000000 ",
            Reducetime = "0.882",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "105",
            Stage = 5,
            Level = 5,
            NeedMoney = "2584910000000 ",
            Reducetime = "0.8825",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "106",
            Stage = 5,
            Level = 6,
            NeedMoney = "2843400000000 ",
            Reducetime = "0.883",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "107",
            Stage = 5,
            Level = 7,
            NeedMoney = "3127740000000 ",
            Reducetime = "0.8835",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "108",
            Stage = 5,
            Level = 8,
            NeedMoney = "3440510000000 ",
            Reducetime = "0.884",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "109",
            Stage = 5,
            Level = 9,
            NeedMoney = "3784560000000 ",
            Reducetime = "0.8845",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "110",
            Stage = 5,
            Level = 10,
            NeedMoney = "4163020000000 ",
            Reducetime = "0.885",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "111",
            Stage = 5,
            Level = 11,
            NeedMoney = "4579320000000 ",
            Reducetime = "0.8855",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "112",
            Stage = 5,
            Level = 12,
            NeedMoney = "5037260000000 ",
            Reducetime = "0.886",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "113",
            Stage = 5,
            Level = 13,
            NeedMoney = "5540980000000 ",
            Reducetime = "0.8865",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "114",
            Stage = 5,
            Level = 14,
            NeedMoney = "6095080000000 ",
            Reducetime = "0.887",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "115",
            Stage = 5,
            Level = 15,
            NeedMoney = "6704590000000 ",
            Reducetime = "0.8875",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "116",
            Stage = 5,
            Level = 16,
            NeedMoney = "7375050000000 ",
            Reducetime = "0.888",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "117",
            Stage = 5,
            Level = 17,
            NeedMoney = "8112550000000 ",
            Reducetime = "0.8885",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "118",
            Stage = 5,
            Level = 18,
            NeedMoney = "8923800000000 ",
            Reducetime = "0.889",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "119",
            Stage = 5,
            Level = 19,
            NeedMoney = "9816190000000 ",
            Reducetime = "0.8895",
            Des = "1030101005",
		});
        // Stage 5 Level 20 of 50. Reducetime 0.89 = 0.88 + 20 × 0.0005, counted from the end of
        // stage 4.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "120",
            Stage = 5,
            Level = 20,
            NeedMoney = "10797800000000 ",
            Reducetime = "0.89",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "121",
            Stage = 5,
            Level = 21,
            NeedMoney = "11877600000000 ",
            Reducetime = "0.8905",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "122",
            Stage = 5,
            Level = 22,
            NeedMoney = "13065300000000 ",
            Reducetime = "0.891",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "123",
            Stage = 5,
            Level = 23,
            NeedMoney = "14371900000000 ",
            Reducetime = "0.8915",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "124",
            Stage = 5,
            Level = 24,
            NeedMoney = "15809100000000 ",
            Reducetime = "0.892",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "125",
            Stage = 5,
            Level = 25,
            NeedMoney = "17390000000000 ",
            Reducetime = "0.8925",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "126",
            Stage = 5,
            Level = 26,
            NeedMoney = "19129000000000 ",
            Reducetime = "0.893",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "127",
            Stage = 5,
            Level = 27,
            NeedMoney = "21041900000000 ",
            Reducetime = "0.8935",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "128",
            Stage = 5,
            Level = 28,
            NeedMoney = "23146100000000 ",
            Reducetime = "0.894",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "129",
            Stage = 5,
            Level = 29,
            NeedMoney = "25460700000000 ",
            Reducetime = "0.8945",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "130",
            Stage = 5,
            Level = 30,
            NeedMoney = "28006700000000 ",
            Reducetime = "0.895",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "131",
            Stage = 5,
            Level = 31,
            NeedMoney = "30807400000000 ",
            Reducetime = "0.8955",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "132",
            Stage = 5,
            Level = 32,
            NeedMoney = "33888100000000 ",
            Reducetime = "0.896",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "133",
            Stage = 5,
            Level = 33,
            NeedMoney = "37276900000000 ",
            Reducetime = "0.8965",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "134",
            Stage = 5,
            Level = 34,
            NeedMoney = "41004600000000 ",
            Reducetime = "0.897",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "135",
            Stage = 5,
            Level = 35,
            NeedMoney = "45105100000000 ",
            Reducetime = "0.8975",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "136",
            Stage = 5,
            Level = 36,
            NeedMoney = "49615600000000 ",
            Reducetime = "0.898",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "137",
            Stage = 5,
            Level = 37,
            NeedMoney = "54577200000000 ",
            Reducetime = "0.8985",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "138",
            Stage = 5,
            Level = 38,
            NeedMoney = "60034900000000 ",
            Reducetime = "0.899",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "139",
            Stage = 5,
            Level = 39,
            NeedMoney = "66038400000000 ",
            Reducetime = "0.8995",
            Des = "1030101005",
		});
        // Reducetime reaches 0.9 at id 140: 0.875 + 50 × 0.0005.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "140",
            Stage = 5,
            Level = 40,
            NeedMoney = "72642200000000 ",
            Reducetime = "0.9",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "141",
            Stage = 5,
            Level = 41,
            NeedMoney = "79906400000000 ",
            Reducetime = "0.9005",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "142",
            Stage = 5,
            Level = 42,
            NeedMoney = "87897100000000 ",
            Reducetime = "0.901",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "143",
            Stage = 5,
            Level = 43,
            NeedMoney = "96686800000000 ",
            Reducetime = "0.9015",
            Des = "1030101005",
		});
        // First 15-digit cost, 106355000000000, rounded from 96686800000000 × 1.1 ≈
        // 106355480000000.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "144",
            Stage = 5,
            Level = 44,
            NeedMoney = "106355000000000 ",
            Reducetime = "0.902",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "145",
            Stage = 5,
            Level = 45,
            NeedMoney = "116991000000000 ",
            Reducetime = "0.9025",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "146",
            Stage = 5,
            Level = 46,
            NeedMoney = "128690000000000 ",
            Reducetime = "0.903",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "147",
            Stage = 5,
            Level = 47,
            NeedMoney = "141559000000000 ",
            Reducetime = "0.9035",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "148",
            Stage = 5,
            Level = 48,
            NeedMoney = "155715000000000 ",
            Reducetime = "0.904",
            Des = "1030101005",
		});
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "149",
            Stage = 5,
            Level = 49,
            NeedMoney = "171287000000000 ",
            Reducetime = "0.9045",
            Des = "1030101005",
		});
        // Final row: id 150 = 10 + 20 + 30 + 40 + 50, Stage 5 Level 50. It has the highest cost,
        // 188415000000000, and the highest Reducetime, 0.905. That cost is below 2^53 ≈ 9.007 ×
        // 10^15, so a double represents every cost in the table exactly. No row lies past this
        // one, so index 150 in the list indexer throws ArgumentOutOfRangeException.
        temp_workerlevelupconfig_list.Add(new WorkerLevelUpConfig
        {
            id = "150",
            Stage = 5,
            Level = 50,
            NeedMoney = "188415000000000 ",
            Reducetime = "0.905",
            Des = "1030101005",
		});
		// Publishes the finished 150-row list. Because this is the constructor's last statement,
		// the field is never seen holding fewer rows.
		workerlevelupconfig_list = temp_workerlevelupconfig_list;
    }
}
