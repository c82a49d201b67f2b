/*
 * Holds a fixed in-code table of 150 rows. Each row pairs a Stage and Level with a NeedMoney
 * amount and a GetMoney amount, and every row carries Type 1. The table is built once, when the
 * class is first used, as a static list that callers read directly. Nothing here looks rows up, so
 * callers must find a row by scanning or indexing the list. Rows are stored in ascending id order,
 * grouped by Stage and then by Level.
 */
using System.Collections.Generic;
/// <summary>
/// The class declares only a static list and no instance members, so its data is reached through
/// the class name. An instance would carry no state of its own.
/// </summary>
public class AutoPartsMarketConfig_List
{
	/// <summary>
	/// Stage n holds 10×n levels: Stage 1 has 10, Stage 2 has 20, and so on up to 50 in Stage 5.
	/// The id of Stage n, Level k is therefore 5×n×(n−1)+k; for example, Stage 3 Level 5 gives 30+5
	/// = 35. Since ids run 1 to 150 in list order, a row's index is its id minus one. That holds
	/// only while nothing reorders the list, which is public and shared by every reader. Ids are
	/// strings, so comparing them as text puts "10" before "9".
	/// </summary>
	static public List<AutoPartsMarketConfig> autopartsmarketconfig_list = new List<AutoPartsMarketConfig>(){
	        	new AutoPartsMarketConfig
	        	 {
	        	 	// NeedMoney is a string with a trailing space in every row; GetMoney has none.
	        	 	// long.Parse with the default NumberStyles.Integer accepts trailing white
	        	 	// space. NeedMoney outgrows int from id 63 (2252111802), so it needs a 64-bit
	        	 	// type; the largest value, 235000000000000, fits in a long. NeedMoney rises at
	        	 	// every step, by about ×1.35 per level in Stage 1 (570 → 769) and by smaller
	        	 	// ratios in later stages. From id 84 the values are rounded to three
	        	 	// significant figures. GetMoney climbs more slowly, by 3 per level in Stage 1
	        	 	// (138 → 165).
	        	 	id = "1", 
					Type = 1,
					Stage = 1, 
					Level = 1, 
					NeedMoney = "570 ", 
					GetMoney = "138", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "2", 
					Type = 1,
					Stage = 1, 
					Level = 2, 
					NeedMoney = "769 ", 
					GetMoney = "141", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "3", 
					Type = 1,
					Stage = 1, 
					Level = 3, 
					NeedMoney = "1038 ", 
					GetMoney = "144", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "4", 
					Type = 1,
					Stage = 1, 
					Level = 4, 
					NeedMoney = "1402 ", 
					GetMoney = "147", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "5", 
					Type = 1,
					Stage = 1, 
					Level = 5, 
					NeedMoney = "1893 ", 
					GetMoney = "150", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "6", 
					Type = 1,
					Stage = 1, 
					Level = 6, 
					NeedMoney = "2555 ", 
					GetMoney = "153", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "7", 
					Type = 1,
					Stage = 1, 
					Level = 7, 
					NeedMoney = "3450 ", 
					GetMoney = "156", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "8", 
					Type = 1,
					Stage = 1, 
					Level = 8, 
					NeedMoney = "4658 ", 
					GetMoney = "159", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "9", 
					Type = 1,
					Stage = 1, 
					Level = 9, 
					NeedMoney = "6288 ", 
					GetMoney = "162", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "10", 
					Type = 1,
					Stage = 1, 
					Level = 10, 
					NeedMoney = "8489 ", 
					GetMoney = "165", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "11", 
					Type = 1,
					Stage = 2, 
					Level = 1, 
					NeedMoney = "11036 ", 
					GetMoney = "168", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "12", 
					Type = 1,
					Stage = 2, 
					Level = 2, 
					NeedMoney = "14347 ", 
					GetMoney = "172", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "13", 
					Type = 1,
					Stage = 2, 
					Level = 3, 
					NeedMoney = "18651 ", 
					GetMoney = "175", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "14", 
					Type = 1,
					Stage = 2, 
					Level = 4, 
					NeedMoney = "24246 ", 
					GetMoney = "179", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "15", 
					Type = 1,
					Stage = 2, 
					Level = 5, 
					NeedMoney = "31520 ", 
					GetMoney = "182", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "16", 
					Type = 1,
					Stage = 2, 
					Level = 6, 
					NeedMoney = "40976 ", 
					GetMoney = "186", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "17", 
					Type = 1,
					Stage = 2, 
					Level = 7, 
					NeedMoney = "53269 ", 
					GetMoney = "189", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "18", 
					Type = 1,
					Stage = 2, 
					Level = 8, 
					NeedMoney = "69250 ", 
					GetMoney = "193", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "19", 
					Type = 1,
					Stage = 2, 
					Level = 9, 
					NeedMoney = "90026 ", 
					GetMoney = "196", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "20", 
					Type = 1,
					Stage = 2, 
					Level = 10, 
					NeedMoney = "117034 ", 
					GetMoney = "200", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "21", 
					Type = 1,
					Stage = 2, 
					Level = 11, 
					NeedMoney = "152144 ", 
					GetMoney = "203", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "22", 
					Type = 1,
					Stage = 2, 
					Level = 12, 
					NeedMoney = "197787 ", 
					GetMoney = "207", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "23", 
					Type = 1,
					Stage = 2, 
					Level = 13, 
					NeedMoney = "257123 ", 
					GetMoney = "210", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "24", 
					Type = 1,
					Stage = 2, 
					Level = 14, 
					NeedMoney = "334260 ", 
					GetMoney = "214", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "25", 
					Type = 1,
					Stage = 2, 
					Level = 15, 
					NeedMoney = "434539 ", 
					GetMoney = "217", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "26", 
					Type = 1,
					Stage = 2, 
					Level = 16, 
					NeedMoney = "564901 ", 
					GetMoney = "221", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "27", 
					Type = 1,
					Stage = 2, 
					Level = 17, 
					NeedMoney = "734371 ", 
					GetMoney = "224", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "28", 
					Type = 1,
					Stage = 2, 
					Level = 18, 
					NeedMoney = "954682 ", 
					GetMoney = "228", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "29", 
					Type = 1,
					Stage = 2, 
					Level = 19, 
					NeedMoney = "1241087 ", 
					GetMoney = "231", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "30", 
					Type = 1,
					Stage = 2, 
					Level = 20, 
					NeedMoney = "1613413 ", 
					GetMoney = "235", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "31", 
					Type = 1,
					Stage = 3, 
					Level = 1, 
					NeedMoney = "2016767 ", 
					GetMoney = "239", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "32", 
					Type = 1,
					Stage = 3, 
					Level = 2, 
					NeedMoney = "2520959 ", 
					GetMoney = "243", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "33", 
					Type = 1,
					Stage = 3, 
					Level = 3, 
					NeedMoney = "3151199 ", 
					GetMoney = "247", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "34", 
					Type = 1,
					Stage = 3, 
					Level = 4, 
					NeedMoney = "3938998 ", 
					GetMoney = "251", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "35", 
					Type = 1,
					Stage = 3, 
					Level = 5, 
					NeedMoney = "4923748 ", 
					GetMoney = "255", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "36", 
					Type = 1,
					Stage = 3, 
					Level = 6, 
					NeedMoney = "6154685 ", 
					GetMoney = "259", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "37", 
					Type = 1,
					Stage = 3, 
					Level = 7, 
					NeedMoney = "7693357 ", 
					GetMoney = "263", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "38", 
					Type = 1,
					Stage = 3, 
					Level = 8, 
					NeedMoney = "9616696 ", 
					GetMoney = "267", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "39", 
					Type = 1,
					Stage = 3, 
					Level = 9, 
					NeedMoney = "12020870 ", 
					GetMoney = "271", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "40", 
					Type = 1,
					Stage = 3, 
					Level = 10, 
					NeedMoney = "15026088 ", 
					GetMoney = "275", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "41", 
					Type = 1,
					Stage = 3, 
					Level = 11, 
					NeedMoney = "18782610 ", 
					GetMoney = "279", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "42", 
					Type = 1,
					Stage = 3, 
					Level = 12, 
					NeedMoney = "23478263 ", 
					GetMoney = "283", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "43", 
					Type = 1,
					Stage = 3, 
					Level = 13, 
					NeedMoney = "29347829 ", 
					GetMoney = "287", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "44", 
					Type = 1,
					Stage = 3, 
					Level = 14, 
					NeedMoney = "36684786 ", 
					GetMoney = "291", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "45", 
					Type = 1,
					Stage = 3, 
					Level = 15, 
					NeedMoney = "45855983 ", 
					GetMoney = "295", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "46", 
					Type = 1,
					Stage = 3, 
					Level = 16, 
					NeedMoney = "57319979 ", 
					GetMoney = "299", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "47", 
					Type = 1,
					Stage = 3, 
					Level = 17, 
					NeedMoney = "71649974 ", 
					GetMoney = "303", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "48", 
					Type = 1,
					Stage = 3, 
					Level = 18, 
					NeedMoney = "89562467 ", 
					GetMoney = "307", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "49", 
					Type = 1,
					Stage = 3, 
					Level = 19, 
					NeedMoney = "111953084 ", 
					GetMoney = "311", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "50", 
					Type = 1,
					Stage = 3, 
					Level = 20, 
					NeedMoney = "139941356 ", 
					GetMoney = "315", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "51", 
					Type = 1,
					Stage = 3, 
					Level = 21, 
					NeedMoney = "174926695 ", 
					GetMoney = "319", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "52", 
					Type = 1,
					Stage = 3, 
					Level = 22, 
					NeedMoney = "218658369 ", 
					GetMoney = "323", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "53", 
					Type = 1,
					Stage = 3, 
					Level = 23, 
					NeedMoney = "273322961 ", 
					GetMoney = "327", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "54", 
					Type = 1,
					Stage = 3, 
					Level = 24, 
					NeedMoney = "341653701 ", 
					GetMoney = "331", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "55", 
					Type = 1,
					Stage = 3, 
					Level = 25, 
					NeedMoney = "427067127 ", 
					GetMoney = "335", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "56", 
					Type = 1,
					Stage = 3, 
					Level = 26, 
					NeedMoney = "533833908 ", 
					GetMoney = "339", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "57", 
					Type = 1,
					Stage = 3, 
					Level = 27, 
					NeedMoney = "667292386 ", 
					GetMoney = "343", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "58", 
					Type = 1,
					Stage = 3, 
					Level = 28, 
					NeedMoney = "834115482 ", 
					GetMoney = "347", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "59", 
					Type = 1,
					Stage = 3, 
					Level = 29, 
					NeedMoney = "1042644353 ", 
					GetMoney = "351", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "60", 
					Type = 1,
					Stage = 3, 
					Level = 30, 
					NeedMoney = "1303305441 ", 
					GetMoney = "355", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "61", 
					Type = 1,
					Stage = 4, 
					Level = 1, 
					NeedMoney = "1563966529 ", 
					GetMoney = "359", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "62", 
					Type = 1,
					Stage = 4, 
					Level = 2, 
					NeedMoney = "1876759835 ", 
					GetMoney = "364", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "63", 
					Type = 1,
					Stage = 4, 
					Level = 3, 
					NeedMoney = "2252111802 ", 
					GetMoney = "368", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "64", 
					Type = 1,
					Stage = 4, 
					Level = 4, 
					NeedMoney = "2702534163 ", 
					GetMoney = "373", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "65", 
					Type = 1,
					Stage = 4, 
					Level = 5, 
					NeedMoney = "3243040996 ", 
					GetMoney = "377", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "66", 
					Type = 1,
					Stage = 4, 
					Level = 6, 
					NeedMoney = "3891649195 ", 
					GetMoney = "382", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "67", 
					Type = 1,
					Stage = 4, 
					Level = 7, 
					NeedMoney = "4669979034 ", 
					GetMoney = "386", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "68", 
					Type = 1,
					Stage = 4, 
					Level = 8, 
					NeedMoney = "5603974841 ", 
					GetMoney = "391", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "69", 
					Type = 1,
					Stage = 4, 
					Level = 9, 
					NeedMoney = "6724769809 ", 
					GetMoney = "395", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "70", 
					Type = 1,
					Stage = 4, 
					Level = 10, 
					NeedMoney = "8069723771 ", 
					GetMoney = "400", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "71", 
					Type = 1,
					Stage = 4, 
					Level = 11, 
					NeedMoney = "9683668525 ", 
					GetMoney = "404", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "72", 
					Type = 1,
					Stage = 4, 
					Level = 12, 
					NeedMoney = "11620402231 ", 
					GetMoney = "409", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "73", 
					Type = 1,
					Stage = 4, 
					Level = 13, 
					NeedMoney = "13944482677 ", 
					GetMoney = "413", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "74", 
					Type = 1,
					Stage = 4, 
					Level = 14, 
					NeedMoney = "16733379212 ", 
					GetMoney = "418", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "75", 
					Type = 1,
					Stage = 4, 
					Level = 15, 
					NeedMoney = "20080055055 ", 
					GetMoney = "422", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "76", 
					Type = 1,
					Stage = 4, 
					Level = 16, 
					NeedMoney = "24096066066 ", 
					GetMoney = "427", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "77", 
					Type = 1,
					Stage = 4, 
					Level = 17, 
					NeedMoney = "28915279279 ", 
					GetMoney = "431", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "78", 
					Type = 1,
					Stage = 4, 
					Level = 18, 
					NeedMoney = "34698335135 ", 
					GetMoney = "436", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "79", 
					Type = 1,
					Stage = 4, 
					Level = 19, 
					NeedMoney = "41638002162 ", 
					GetMoney = "440", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "80", 
					Type = 1,
					Stage = 4, 
					Level = 20, 
					NeedMoney = "49965602595 ", 
					GetMoney = "445", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "81", 
					Type = 1,
					Stage = 4, 
					Level = 21, 
					NeedMoney = "59958723114 ", 
					GetMoney = "449", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "82", 
					Type = 1,
					Stage = 4, 
					Level = 22, 
					NeedMoney = "71950467737 ", 
					GetMoney = "454", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "83", 
					Type = 1,
					Stage = 4, 
					Level = 23, 
					NeedMoney = "86340561284 ", 
					GetMoney = "458", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "84", 
					Type = 1,
					Stage = 4, 
					Level = 24, 
					NeedMoney = "104000000000 ", 
					GetMoney = "463", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "85", 
					Type = 1,
					Stage = 4, 
					Level = 25, 
					NeedMoney = "124000000000 ", 
					GetMoney = "467", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "86", 
					Type = 1,
					Stage = 4, 
					Level = 26, 
					NeedMoney = "149000000000 ", 
					GetMoney = "472", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "87", 
					Type = 1,
					Stage = 4, 
					Level = 27, 
					NeedMoney = "179000000000 ", 
					GetMoney = "476", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "88", 
					Type = 1,
					Stage = 4, 
					Level = 28, 
					NeedMoney = "215000000000 ", 
					GetMoney = "481", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "89", 
					Type = 1,
					Stage = 4, 
					Level = 29, 
					NeedMoney = "258000000000 ", 
					GetMoney = "485", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "90", 
					Type = 1,
					Stage = 4, 
					Level = 30, 
					NeedMoney = "309000000000 ", 
					GetMoney = "490", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "91", 
					Type = 1,
					Stage = 4, 
					Level = 31, 
					NeedMoney = "371000000000 ", 
					GetMoney = "494", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "92", 
					Type = 1,
					Stage = 4, 
					Level = 32, 
					NeedMoney = "445000000000 ", 
					GetMoney = "499", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "93", 
					Type = 1,
					Stage = 4, 
					Level = 33, 
					NeedMoney = "535000000000 ", 
					GetMoney = "503", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "94", 
					Type = 1,
					Stage = 4, 
					Level = 34, 
					NeedMoney = "642000000000 ", 
					GetMoney = "508", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "95", 
					Type = 1,
					Stage = 4, 
					Level = 35, 
					NeedMoney = "770000000000 ", 
					GetMoney = "512", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "96", 
					Type = 1,
					Stage = 4, 
					Level = 36, 
					NeedMoney = "924000000000 ", 
					GetMoney = "517", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "97", 
					Type = 1,
					Stage = 4, 
					Level = 37, 
					NeedMoney = "1110000000000 ", 
					GetMoney = "521", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "98", 
					Type = 1,
					Stage = 4, 
					Level = 38, 
					NeedMoney = "1330000000000 ", 
					GetMoney = "526", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "99", 
					Type = 1,
					Stage = 4, 
					Level = 39, 
					NeedMoney = "1600000000000 ", 
					GetMoney = "530", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "100", 
					Type = 1,
					Stage = 4, 
					Level = 40, 
					NeedMoney = "1920000000000 ", 
					GetMoney = "535", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "101", 
					Type = 1,
					Stage = 5, 
					Level = 1, 
					NeedMoney = "2200000000000 ", 
					GetMoney = "540", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "102", 
					Type = 1,
					Stage = 5, 
					Level = 2, 
					NeedMoney = "2420000000000 ", 
					GetMoney = "545", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "103", 
					Type = 1,
					Stage = 5, 
					Level = 3, 
					NeedMoney = "2670000000000 ", 
					GetMoney = "550", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "104", 
					Type = 1,
					Stage = 5, 
					Level = 4, 
					NeedMoney = "2930000000000 ", 
					GetMoney = "555", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "105", 
					Type = 1,
					Stage = 5, 
					Level = 5, 
					NeedMoney = "3230000000000 ", 
					GetMoney = "560", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "106", 
					Type = 1,
					Stage = 5, 
					Level = 6, 
					NeedMoney = "3550000000000 ", 
					GetMoney = "565", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "107", 
					Type = 1,
					Stage = 5, 
					Level = 7, 
					NeedMoney = "3900000000000 ", 
					GetMoney = "570", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "108", 
					Type = 1,
					Stage = 5, 
					Level = 8, 
					NeedMoney = "4290000000000 ", 
					GetMoney = "575", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "109", 
					Type = 1,
					Stage = 5, 
					Level = 9, 
					NeedMoney = "4720000000000 ", 
					GetMoney = "580", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "110", 
					Type = 1,
					Stage = 5, 
					Level = 10, 
					NeedMoney = "5190000000000 ", 
					GetMoney = "585", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "111", 
					Type = 1,
					Stage = 5, 
					Level = 11, 
					NeedMoney = "5710000000000 ", 
					GetMoney = "590", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "112", 
					Type = 1,
					Stage = 5, 
					Level = 12, 
					NeedMoney = "6290000000000 ", 
					GetMoney = "595", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "113", 
					Type = 1,
					Stage = 5, 
					Level = 13, 
					NeedMoney = "6910000000000 ", 
					GetMoney = "600", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "114", 
					Type = 1,
					Stage = 5, 
					Level = 14, 
					NeedMoney = "7600000000000 ", 
					GetMoney = "605", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "115", 
					Type = 1,
					Stage = 5, 
					Level = 15, 
					NeedMoney = "8370000000000 ", 
					GetMoney = "610", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "116", 
					Type = 1,
					Stage = 5, 
					Level = 16, 
					NeedMoney = "9200000000000 ", 
					GetMoney = "615", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "117", 
					Type = 1,
					Stage = 5, 
					Level = 17, 
					NeedMoney = "10100000000000 ", 
					GetMoney = "620", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "118", 
					Type = 1,
					Stage = 5, 
					Level = 18, 
					NeedMoney = "11100000000000 ", 
					GetMoney = "625", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "119", 
					Type = 1,
					Stage = 5, 
					Level = 19, 
					NeedMoney = "12200000000000 ", 
					GetMoney = "630", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "120", 
					Type = 1,
					Stage = 5, 
					Level = 20, 
					NeedMoney = "13500000000000 ", 
					GetMoney = "635", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "121", 
					Type = 1,
					Stage = 5, 
					Level = 21, 
					NeedMoney = "14800000000000 ", 
					GetMoney = "640", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "122", 
					Type = 1,
					Stage = 5, 
					Level = 22, 
					NeedMoney = "16300000000000 ", 
					GetMoney = "645", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "123", 
					Type = 1,
					Stage = 5, 
					Level = 23, 
					NeedMoney = "17900000000000 ", 
					GetMoney = "650", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "124", 
					Type = 1,
					Stage = 5, 
					Level = 24, 
					NeedMoney = "19700000000000 ", 
					GetMoney = "655", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "125", 
					Type = 1,
					Stage = 5, 
					Level = 25, 
					NeedMoney = "21700000000000 ", 
					GetMoney = "660", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "126", 
					Type = 1,
					Stage = 5, 
					Level = 26, 
					NeedMoney = "23900000000000 ", 
					GetMoney = "665", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "127", 
					Type = 1,
					Stage = 5, 
					Level = 27, 
					NeedMoney = "26300000000000 ", 
					GetMoney = "670", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "128", 
					Type = 1,
					Stage = 5, 
					Level = 28, 
					NeedMoney = "28900000000000 ", 
					GetMoney = "675", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "129", 
					Type = 1,
					Stage = 5, 
					Level = 29, 
					NeedMoney = "31800000000000 ", 
					GetMoney = "680", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "130", 
					Type = 1,
					Stage = 5, 
					Level = 30, 
					NeedMoney = "34900000000000 ", 
					GetMoney = "685", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "131", 
					Type = 1,
					Stage = 5, 
					Level = 31, 
					NeedMoney = "38400000000000 ", 
					GetMoney = "690", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "132", 
					Type = 1,
					Stage = 5, 
					Level = 32, 
					NeedMoney = "42300000000000 ", 
					GetMoney = "695", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "133", 
					Type = 1,
					Stage = 5, 
					Level = 33, 
					NeedMoney = "46500000000000 ", 
					GetMoney = "700", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "134", 
					Type = 1,
					Stage = 5, 
					Level = 34, 
					NeedMoney = "51200000000000 ", 
					GetMoney = "705", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "135", 
					Type = 1,
					Stage = 5, 
					Level = 35, 
					NeedMoney = "56300000000000 ", 
					GetMoney = "710", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "136", 
					Type = 1,
					Stage = 5, 
					Level = 36, 
					NeedMoney = "61900000000000 ", 
					GetMoney = "715", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "137", 
					Type = 1,
					Stage = 5, 
					Level = 37, 
					NeedMoney = "68100000000000 ", 
					GetMoney = "720", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "138", 
					Type = 1,
					Stage = 5, 
					Level = 38, 
					NeedMoney = "74900000000000 ", 
					GetMoney = "725", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "139", 
					Type = 1,
					Stage = 5, 
					Level = 39, 
					NeedMoney = "82400000000000 ", 
					GetMoney = "730", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "140", 
					Type = 1,
					Stage = 5, 
					Level = 40, 
					NeedMoney = "90600000000000 ", 
					GetMoney = "735", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "141", 
					Type = 1,
					Stage = 5, 
					Level = 41, 
					NeedMoney = "99700000000000 ", 
					GetMoney = "740", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "142", 
					Type = 1,
					Stage = 5, 
					Level = 42, 
					NeedMoney = "110000000000000 ", 
					GetMoney = "745", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "143", 
					Type = 1,
					Stage = 5, 
					Level = 43, 
					NeedMoney = "121000000000000 ", 
					GetMoney = "750", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "144", 
					Type = 1,
					Stage = 5, 
					Level = 44, 
					NeedMoney = "133000000000000 ", 
					GetMoney = "755", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "145", 
					Type = 1,
					Stage = 5, 
					Level = 45, 
					NeedMoney = "146000000000000 ", 
					GetMoney = "760", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "146", 
					Type = 1,
					Stage = 5, 
					Level = 46, 
					NeedMoney = "161000000000000 ", 
					GetMoney = "765", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "147", 
					Type = 1,
					Stage = 5, 
					Level = 47, 
					NeedMoney = "177000000000000 ", 
					GetMoney = "770", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "148", 
					Type = 1,
					Stage = 5, 
					Level = 48, 
					NeedMoney = "194000000000000 ", 
					GetMoney = "775", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "149", 
					Type = 1,
					Stage = 5, 
					Level = 49, 
					NeedMoney = "214000000000000 ", 
					GetMoney = "780", 
	        	 },
	        	new AutoPartsMarketConfig
	        	 {
	        	 	id = "150", 
					Type = 1,
					Stage = 5, 
					Level = 50, 
					NeedMoney = "235000000000000 ", 
					GetMoney = "785", 
	        	 },
	      	};
}
