/*
 * Builds a fixed, in-memory table of 150 GasStationConfig records and exposes it through one
 * public static list. The static constructor fills the list once, before the class is first used,
 * so callers read GasStationConfig_List.gasstationconfig_list directly; the instance constructor
 * adds nothing. Records are ordered by id, which runs from "1" to "150" with no gaps, and are
 * grouped into five Stage values whose Level counters restart at 1. NeedMoney grows by about a
 * factor of 1.2 per record, while GetMoney grows by a fixed step within each stage. Both are
 * stored as decimal strings that callers have to parse.
 */
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Has no instance state, because its only data member is static. Every instance and every caller
/// therefore shares the same list object, and any Add, Remove or field edit made through it is seen
/// by every other reader.
/// </summary>
public class GasStationConfig_List
{
    /// <summary>
    /// Takes no arguments and sets nothing, so an instance is not needed to reach the table.
    /// Creating one still makes the static constructor run first if it has not run yet, because C#
    /// runs a static constructor before the first instance is created.
    /// </summary>
    public GasStationConfig_List()
    {
        
    }

    /// <summary>
    /// Public, static and not readonly, so any code can replace the whole list or change its
    /// contents. After the static constructor runs it holds 150 records, and stage s contributes 10
    /// × s of them: 10 + 20 + 30 + 40 + 50 = 150. Because ids are consecutive and start at "1", the
    /// record with id n sits at index n - 1, as long as nothing reorders, removes or inserts
    /// entries.
    /// </summary>
    public static List<GasStationConfig> gasstationconfig_list;

    /// <summary>
    /// C# runs this once, before the first access to gasstationconfig_list or the first instance is
    /// created. Through normal access the field is therefore already filled with all 150 records
    /// and is never seen as null.
    /// </summary>
    static GasStationConfig_List()
    {
        // Each inner pair of braces is one collection-initializer element and becomes one List.Add
        // call with that record as its single argument, made in source order. That order is what
        // places id n at index n - 1. The extra braces add one Add per record and nothing more.
        gasstationconfig_list = new List<GasStationConfig>
        {
            {
                new GasStationConfig
                {
                	// First record, Stage 1 Level 1. Every record in this table has Type 1, so
                	// Type never tells records apart here; the pair (Stage, Level) does, because
                	// Level restarts at 1 in each stage. Every NeedMoney value ends in a space and
                	// no GetMoney value does. long.Parse and double.Parse with their default
                	// number styles accept trailing white space, but a raw string comparison of
                	// "700 " with "700" is false.
                	id = "1",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 1 ,
                	NeedMoney = "700 ",
                	GetMoney = "212" ,
                }
            },

            {
                new GasStationConfig
                {
                	// NeedMoney rises by about a factor of 1.2 per record: 700 × 1.2 = 840 here,
                	// and 840 × 1.2 = 1008 in the next record. In stage 1, GetMoney rises by a
                	// steady 8 per level: 212, 220, 228 and so on.
                	id = "2",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 2 ,
                	NeedMoney = "840 ",
                	GetMoney = "220" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "3",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 3 ,
                	NeedMoney = "1008 ",
                	GetMoney = "228" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stored values are whole numbers with no fraction. In stage 1 they match the
                	// integer part of 700 × 1.2 raised to (id - 1): 700 × 1.2³ = 1209.6 is stored
                	// as 1209, and 700 × 1.2⁴ = 1451.52 is stored as 1451 in the next record.
                	id = "4",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 4 ,
                	NeedMoney = "1209 ",
                	GetMoney = "236" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "5",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 5 ,
                	NeedMoney = "1451 ",
                	GetMoney = "244" ,
                }
            },

            {
                new GasStationConfig
                {
                	// At Level 6, GetMoney is 212 + 8 × 5 = 252. The rule GetMoney = 212 + 8 ×
                	// (Level - 1) holds for all ten stage 1 records.
                	id = "6",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 6 ,
                	NeedMoney = "1741 ",
                	GetMoney = "252" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "7",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 7 ,
                	NeedMoney = "2090 ",
                	GetMoney = "260" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "8",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 8 ,
                	NeedMoney = "2508 ",
                	GetMoney = "268" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "9",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 9 ,
                	NeedMoney = "3009 ",
                	GetMoney = "276" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Last record of stage 1, its 10th. GetMoney reaches 212 + 8 × 9 = 284, and
                	// NeedMoney is 700 × 1.2⁹ ≈ 3611.85, stored as 3611.
                	id = "10",
                	Type = 1 ,
                	Stage = 1 ,
                	Level = 10 ,
                	NeedMoney = "3611 ",
                	GetMoney = "284" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 2 starts here with Level back at 1. A lookup by Level alone would
                	// match five records with Level 1: ids 1, 11, 31, 61 and 101. NeedMoney keeps
                	// its 1.2 factor across the stage change (700 × 1.2¹⁰ ≈ 4334.2, stored as
                	// 4334). GetMoney's step changes from 8 to 11, so 284 + 11 = 295, and 11 is
                	// added per level for the rest of stage 2.
                	id = "11",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 1 ,
                	NeedMoney = "4334 ",
                	GetMoney = "295" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 2 Level 2. GetMoney is 295 + 11 = 306, and NeedMoney is about 4334 ×
                	// 1.2 = 5200.8, stored as 5201.
                	id = "12",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 2 ,
                	NeedMoney = "5201 ",
                	GetMoney = "306" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "13",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 3 ,
                	NeedMoney = "6241 ",
                	GetMoney = "317" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "14",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 4 ,
                	NeedMoney = "7489 ",
                	GetMoney = "328" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "15",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 5 ,
                	NeedMoney = "8987 ",
                	GetMoney = "339" ,
                }
            },

            {
                new GasStationConfig
                {
                	// NeedMoney reaches five digits here (10784). An ordinal comparison of the raw
                	// strings would sort "10784 " before "8987 " because '1' comes before '8', so
                	// any ordering by NeedMoney has to use the parsed numbers.
                	id = "16",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 6 ,
                	NeedMoney = "10784 ",
                	GetMoney = "350" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "17",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 7 ,
                	NeedMoney = "12941 ",
                	GetMoney = "361" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "18",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 8 ,
                	NeedMoney = "15530 ",
                	GetMoney = "372" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "19",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 9 ,
                	NeedMoney = "18636 ",
                	GetMoney = "383" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 2 Level 10. GetMoney is 295 + 11 × 9 = 394.
                	id = "20",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 10 ,
                	NeedMoney = "22363 ",
                	GetMoney = "394" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Level 11 first appears in stage 2, because stage 1 stops at Level 10. The
                	// highest Level in each stage is 10 × Stage in this table, so the valid Level
                	// range depends on Stage.
                	id = "21",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 11 ,
                	NeedMoney = "26836 ",
                	GetMoney = "405" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "22",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 12 ,
                	NeedMoney = "32203 ",
                	GetMoney = "416" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "23",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 13 ,
                	NeedMoney = "38644 ",
                	GetMoney = "427" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "24",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 14 ,
                	NeedMoney = "46372 ",
                	GetMoney = "438" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 2 Level 15. NeedMoney 55647 is about 46372 × 1.2 = 55646.4, and
                	// GetMoney is 295 + 11 × 14 = 449.
                	id = "25",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 15 ,
                	NeedMoney = "55647 ",
                	GetMoney = "449" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "26",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 16 ,
                	NeedMoney = "66776 ",
                	GetMoney = "460" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "27",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 17 ,
                	NeedMoney = "80132 ",
                	GetMoney = "471" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "28",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 18 ,
                	NeedMoney = "96158 ",
                	GetMoney = "482" ,
                }
            },

            {
                new GasStationConfig
                {
                	// NeedMoney reaches six digits here (115390), about 96158 × 1.2 = 115389.6.
                	id = "29",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 19 ,
                	NeedMoney = "115390 ",
                	GetMoney = "493" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Last record of stage 2, its 20th. GetMoney is 295 + 11 × 19 = 504, and
                	// NeedMoney has grown to 138468, about 198 times the first record's 700.
                	id = "30",
                	Type = 1 ,
                	Stage = 2 ,
                	Level = 20 ,
                	NeedMoney = "138468 ",
                	GetMoney = "504" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 3 begins; ids 31 to 60 hold its 30 levels. GetMoney now steps by 12:
                	// 504 + 12 = 516 here, and 516 + 12 = 528 in the next record.
                	id = "31",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 1 ,
                	NeedMoney = "166162 ",
                	GetMoney = "516" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "32",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 2 ,
                	NeedMoney = "199394 ",
                	GetMoney = "528" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "33",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 3 ,
                	NeedMoney = "239273 ",
                	GetMoney = "540" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "34",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 4 ,
                	NeedMoney = "287128 ",
                	GetMoney = "552" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "35",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 5 ,
                	NeedMoney = "344554 ",
                	GetMoney = "564" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "36",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 6 ,
                	NeedMoney = "413465 ",
                	GetMoney = "576" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "37",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 7 ,
                	NeedMoney = "496158 ",
                	GetMoney = "588" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "38",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 8 ,
                	NeedMoney = "595390 ",
                	GetMoney = "600" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "39",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 9 ,
                	NeedMoney = "714468 ",
                	GetMoney = "612" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "40",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 10 ,
                	NeedMoney = "857361 ",
                	GetMoney = "624" ,
                }
            },

            {
                new GasStationConfig
                {
                	// First seven-digit NeedMoney (1028834). It is about 857361 × 1.2 = 1028833.2,
                	// so the 1.2 ratio still holds between neighbouring records.
                	id = "41",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 11 ,
                	NeedMoney = "1028834 ",
                	GetMoney = "636" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "42",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 12 ,
                	NeedMoney = "1234600 ",
                	GetMoney = "648" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "43",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 13 ,
                	NeedMoney = "1481521 ",
                	GetMoney = "660" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "44",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 14 ,
                	NeedMoney = "1777825 ",
                	GetMoney = "672" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 3 Level 15. GetMoney is 516 + 12 × 14 = 684.
                	id = "45",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 15 ,
                	NeedMoney = "2133390 ",
                	GetMoney = "684" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "46",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 16 ,
                	NeedMoney = "2560068 ",
                	GetMoney = "696" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "47",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 17 ,
                	NeedMoney = "3072081 ",
                	GetMoney = "708" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "48",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 18 ,
                	NeedMoney = "3686498 ",
                	GetMoney = "720" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "49",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 19 ,
                	NeedMoney = "4423797 ",
                	GetMoney = "732" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 3 Level 20. GetMoney is 516 + 12 × 19 = 744. Stage 3 goes on for ten
                	// more levels beyond the highest Level that stage 2 reached.
                	id = "50",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 20 ,
                	NeedMoney = "5308557 ",
                	GetMoney = "744" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "51",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 21 ,
                	NeedMoney = "6370268 ",
                	GetMoney = "756" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "52",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 22 ,
                	NeedMoney = "7644322 ",
                	GetMoney = "768" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "53",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 23 ,
                	NeedMoney = "9173187 ",
                	GetMoney = "780" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "54",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 24 ,
                	NeedMoney = "11007824 ",
                	GetMoney = "792" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "55",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 25 ,
                	NeedMoney = "13209389 ",
                	GetMoney = "804" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "56",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 26 ,
                	NeedMoney = "15851267 ",
                	GetMoney = "816" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "57",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 27 ,
                	NeedMoney = "19021520 ",
                	GetMoney = "828" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "58",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 28 ,
                	NeedMoney = "22825825 ",
                	GetMoney = "840" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "59",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 29 ,
                	NeedMoney = "27390990 ",
                	GetMoney = "852" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Last record of stage 3, its 30th. GetMoney is 516 + 12 × 29 = 864, and
                	// NeedMoney 32869188 is still well below int.MaxValue, 2147483647.
                	id = "60",
                	Type = 1 ,
                	Stage = 3 ,
                	Level = 30 ,
                	NeedMoney = "32869188 ",
                	GetMoney = "864" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 4 begins and holds 40 levels, ids 61 to 100. GetMoney's step drops
                	// back to 11: 864 + 11 = 875. The steps by stage so far are 8, 11, 12 and 11,
                	// so the step cannot be worked out from the stage number alone and is only
                	// given by the records themselves.
                	id = "61",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 1 ,
                	NeedMoney = "39443025 ",
                	GetMoney = "875" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "62",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 2 ,
                	NeedMoney = "47331630 ",
                	GetMoney = "886" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "63",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 3 ,
                	NeedMoney = "56797957 ",
                	GetMoney = "897" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "64",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 4 ,
                	NeedMoney = "68157548 ",
                	GetMoney = "908" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "65",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 5 ,
                	NeedMoney = "81789058 ",
                	GetMoney = "919" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "66",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 6 ,
                	NeedMoney = "98146869 ",
                	GetMoney = "930" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "67",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 7 ,
                	NeedMoney = "117776243 ",
                	GetMoney = "941" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "68",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 8 ,
                	NeedMoney = "141331492 ",
                	GetMoney = "952" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "69",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 9 ,
                	NeedMoney = "169597790 ",
                	GetMoney = "963" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 4 Level 10. GetMoney is 875 + 11 × 9 = 974.
                	id = "70",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 10 ,
                	NeedMoney = "203517349 ",
                	GetMoney = "974" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "71",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 11 ,
                	NeedMoney = "244220818 ",
                	GetMoney = "985" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "72",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 12 ,
                	NeedMoney = "293064982 ",
                	GetMoney = "996" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "73",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 13 ,
                	NeedMoney = "351677979 ",
                	GetMoney = "1007" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "74",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 14 ,
                	NeedMoney = "422013574 ",
                	GetMoney = "1018" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 4 Level 15. GetMoney is 875 + 11 × 14 = 1029, and NeedMoney 506416289
                	// is about 422013574 × 1.2 = 506416288.8.
                	id = "75",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 15 ,
                	NeedMoney = "506416289 ",
                	GetMoney = "1029" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "76",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 16 ,
                	NeedMoney = "607699547 ",
                	GetMoney = "1040" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "77",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 17 ,
                	NeedMoney = "729239457 ",
                	GetMoney = "1051" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "78",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 18 ,
                	NeedMoney = "875087349 ",
                	GetMoney = "1062" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "79",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 19 ,
                	NeedMoney = "1050104818 ",
                	GetMoney = "1073" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "80",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 20 ,
                	NeedMoney = "1260125782 ",
                	GetMoney = "1084" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "81",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 21 ,
                	NeedMoney = "1512150939 ",
                	GetMoney = "1095" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Largest NeedMoney in the table that still fits in an int: 1814581126 is
                	// below int.MaxValue, 2147483647. It is about 1512150939 × 1.2 = 1814581126.8.
                	id = "82",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 22 ,
                	NeedMoney = "1814581126 ",
                	GetMoney = "1106" ,
                }
            },

            {
                new GasStationConfig
                {
                	// From this record on, NeedMoney exceeds int.MaxValue (2177497352 >
                	// 2147483647). int.Parse throws OverflowException for ids 83 to 150, so these
                	// values need long, double, decimal or a wider type once parsed.
                	id = "83",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 23 ,
                	NeedMoney = "2177497352 ",
                	GetMoney = "1117" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "84",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 24 ,
                	NeedMoney = "2612996822 ",
                	GetMoney = "1128" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "85",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 25 ,
                	NeedMoney = "3135596187 ",
                	GetMoney = "1139" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "86",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 26 ,
                	NeedMoney = "3762715424 ",
                	GetMoney = "1150" ,
                }
            },

            {
                new GasStationConfig
                {
                	// NeedMoney also exceeds uint.MaxValue, 4294967295, from here (4515258509), so
                	// an unsigned 32-bit parse fails from id 87 on.
                	id = "87",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 27 ,
                	NeedMoney = "4515258509 ",
                	GetMoney = "1161" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "88",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 28 ,
                	NeedMoney = "5418310211 ",
                	GetMoney = "1172" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "89",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 29 ,
                	NeedMoney = "6501972254 ",
                	GetMoney = "1183" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 4 Level 30. GetMoney is 875 + 11 × 29 = 1194.
                	id = "90",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 30 ,
                	NeedMoney = "7802366705 ",
                	GetMoney = "1194" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "91",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 31 ,
                	NeedMoney = "9362840046 ",
                	GetMoney = "1205" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "92",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 32 ,
                	NeedMoney = "11235408055 ",
                	GetMoney = "1216" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "93",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 33 ,
                	NeedMoney = "13482489666 ",
                	GetMoney = "1227" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "94",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 34 ,
                	NeedMoney = "16178987599 ",
                	GetMoney = "1238" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 4 Level 35. GetMoney is 875 + 11 × 34 = 1249.
                	id = "95",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 35 ,
                	NeedMoney = "19414785119 ",
                	GetMoney = "1249" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "96",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 36 ,
                	NeedMoney = "23297742143 ",
                	GetMoney = "1260" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "97",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 37 ,
                	NeedMoney = "27957290572 ",
                	GetMoney = "1271" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "98",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 38 ,
                	NeedMoney = "33548748687 ",
                	GetMoney = "1282" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "99",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 39 ,
                	NeedMoney = "40258498424 ",
                	GetMoney = "1293" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Last record of stage 4, its 40th. GetMoney is 875 + 11 × 39 = 1304.
                	id = "100",
                	Type = 1 ,
                	Stage = 4 ,
                	Level = 40 ,
                	NeedMoney = "48310198109 ",
                	GetMoney = "1304" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 5 begins and is the largest stage, with 50 levels in ids 101 to 150.
                	// GetMoney's step is now 10: 1304 + 10 = 1314.
                	id = "101",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 1 ,
                	NeedMoney = "57972237731 ",
                	GetMoney = "1314" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "102",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 2 ,
                	NeedMoney = "69566685277 ",
                	GetMoney = "1324" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "103",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 3 ,
                	NeedMoney = "83480022333 ",
                	GetMoney = "1334" ,
                }
            },

            {
                new GasStationConfig
                {
                	// From here on every NeedMoney has at most three significant digits followed
                	// by zeros. 83480022333 × 1.2 ≈ 100176026800 appears as 100000000000. The next
                	// two records give 100000000000 × 1.2 = 120000000000 and 120000000000 × 1.2 =
                	// 144000000000.
                	id = "104",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 4 ,
                	NeedMoney = "100000000000 ",
                	GetMoney = "1344" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "105",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 5 ,
                	NeedMoney = "120000000000 ",
                	GetMoney = "1354" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "106",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 6 ,
                	NeedMoney = "144000000000 ",
                	GetMoney = "1364" ,
                }
            },

            {
                new GasStationConfig
                {
                	// 144000000000 × 1.2 = 172800000000, which appears here in its three-digit
                	// form, 173000000000.
                	id = "107",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 7 ,
                	NeedMoney = "173000000000 ",
                	GetMoney = "1374" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "108",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 8 ,
                	NeedMoney = "208000000000 ",
                	GetMoney = "1384" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "109",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 9 ,
                	NeedMoney = "249000000000 ",
                	GetMoney = "1394" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 5 Level 10. GetMoney is 1314 + 10 × 9 = 1404.
                	id = "110",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 10 ,
                	NeedMoney = "299000000000 ",
                	GetMoney = "1404" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "111",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 11 ,
                	NeedMoney = "359000000000 ",
                	GetMoney = "1414" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "112",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 12 ,
                	NeedMoney = "431000000000 ",
                	GetMoney = "1424" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "113",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 13 ,
                	NeedMoney = "517000000000 ",
                	GetMoney = "1434" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "114",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 14 ,
                	NeedMoney = "620000000000 ",
                	GetMoney = "1444" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "115",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 15 ,
                	NeedMoney = "744000000000 ",
                	GetMoney = "1454" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "116",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 16 ,
                	NeedMoney = "893000000000 ",
                	GetMoney = "1464" ,
                }
            },

            {
                new GasStationConfig
                {
                	// NeedMoney reaches thirteen digits here. 893000000000 × 1.2 = 1071600000000
                	// appears as 1070000000000, still limited to three significant digits.
                	id = "117",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 17 ,
                	NeedMoney = "1070000000000 ",
                	GetMoney = "1474" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "118",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 18 ,
                	NeedMoney = "1290000000000 ",
                	GetMoney = "1484" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "119",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 19 ,
                	NeedMoney = "1540000000000 ",
                	GetMoney = "1494" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 5 Level 20. GetMoney is 1314 + 10 × 19 = 1504, and NeedMoney
                	// 1850000000000 is about 1540000000000 × 1.2 = 1848000000000.
                	id = "120",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 20 ,
                	NeedMoney = "1850000000000 ",
                	GetMoney = "1504" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "121",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 21 ,
                	NeedMoney = "2220000000000 ",
                	GetMoney = "1514" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "122",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 22 ,
                	NeedMoney = "2670000000000 ",
                	GetMoney = "1524" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "123",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 23 ,
                	NeedMoney = "3200000000000 ",
                	GetMoney = "1534" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "124",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 24 ,
                	NeedMoney = "3840000000000 ",
                	GetMoney = "1544" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "125",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 25 ,
                	NeedMoney = "4610000000000 ",
                	GetMoney = "1554" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "126",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 26 ,
                	NeedMoney = "5530000000000 ",
                	GetMoney = "1564" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "127",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 27 ,
                	NeedMoney = "6640000000000 ",
                	GetMoney = "1574" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "128",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 28 ,
                	NeedMoney = "7960000000000 ",
                	GetMoney = "1584" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "129",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 29 ,
                	NeedMoney = "9560000000000 ",
                	GetMoney = "1594" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 5 Level 30. GetMoney is 1314 + 10 × 29 = 1604, and NeedMoney
                	// 11500000000000 is about 9560000000000 × 1.2 = 11472000000000.
                	id = "130",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 30 ,
                	NeedMoney = "11500000000000 ",
                	GetMoney = "1604" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "131",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 31 ,
                	NeedMoney = "13800000000000 ",
                	GetMoney = "1614" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "132",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 32 ,
                	NeedMoney = "16500000000000 ",
                	GetMoney = "1624" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "133",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 33 ,
                	NeedMoney = "19800000000000 ",
                	GetMoney = "1634" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "134",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 34 ,
                	NeedMoney = "23800000000000 ",
                	GetMoney = "1644" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 5 Level 35. GetMoney is 1314 + 10 × 34 = 1654.
                	id = "135",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 35 ,
                	NeedMoney = "28500000000000 ",
                	GetMoney = "1654" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "136",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 36 ,
                	NeedMoney = "34200000000000 ",
                	GetMoney = "1664" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "137",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 37 ,
                	NeedMoney = "41100000000000 ",
                	GetMoney = "1674" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "138",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 38 ,
                	NeedMoney = "49300000000000 ",
                	GetMoney = "1684" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "139",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 39 ,
                	NeedMoney = "59200000000000 ",
                	GetMoney = "1694" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 5 Level 40, the same highest Level that stage 4 reached. GetMoney is
                	// 1314 + 10 × 39 = 1704.
                	id = "140",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 40 ,
                	NeedMoney = "71000000000000 ",
                	GetMoney = "1704" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "141",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 41 ,
                	NeedMoney = "85200000000000 ",
                	GetMoney = "1714" ,
                }
            },

            {
                new GasStationConfig
                {
                	// NeedMoney reaches fifteen digits here: 85200000000000 × 1.2 =
                	// 102240000000000 appears as 102000000000000.
                	id = "142",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 42 ,
                	NeedMoney = "102000000000000 ",
                	GetMoney = "1724" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "143",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 43 ,
                	NeedMoney = "123000000000000 ",
                	GetMoney = "1734" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "144",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 44 ,
                	NeedMoney = "147000000000000 ",
                	GetMoney = "1744" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Stage 5 Level 45. GetMoney is 1314 + 10 × 44 = 1754, and NeedMoney
                	// 177000000000000 is about 147000000000000 × 1.2 = 176400000000000.
                	id = "145",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 45 ,
                	NeedMoney = "177000000000000 ",
                	GetMoney = "1754" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "146",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 46 ,
                	NeedMoney = "212000000000000 ",
                	GetMoney = "1764" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "147",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 47 ,
                	NeedMoney = "254000000000000 ",
                	GetMoney = "1774" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "148",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 48 ,
                	NeedMoney = "305000000000000 ",
                	GetMoney = "1784" ,
                }
            },

            {
                new GasStationConfig
                {
                	id = "149",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 49 ,
                	NeedMoney = "366000000000000 ",
                	GetMoney = "1794" ,
                }
            },

            {
                new GasStationConfig
                {
                	// Last record, Stage 5 Level 50, which holds the largest values in the table.
                	// GetMoney is 1314 + 10 × 49 = 1804. NeedMoney 440000000000000, about
                	// 366000000000000 × 1.2 = 439200000000000, is far below long.MaxValue and
                	// below 2^53 = 9007199254740992, so a double holds it exactly. There is no
                	// Stage 6, so a lookup for id "151" or for Stage 5 Level 51 finds nothing in
                	// this list.
                	id = "150",
                	Type = 1 ,
                	Stage = 5 ,
                	Level = 50 ,
                	NeedMoney = "440000000000000 ",
                	GetMoney = "1804" ,
                }
            },
        };
    }
}
