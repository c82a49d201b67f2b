/*
 * Holds a fixed table of 17 entries in one static list, with ids "1" to "17" in list order. The
 * list is built on first use of the class and then shared by every reader. Each entry joins string
 * keys, a price, a popularity threshold, image and model asset names, and a profit value. The
 * class has no methods, so callers do any matching or lookup themselves.
 */
using System.Collections.Generic;
/// <summary>
/// A container for the static list only, with no instance members.
/// </summary>
public class AutoGuideConfig_List
{
	/// <summary>
	/// SellMoney is stored as a string, while NeedPopularity and AddProfit are ints, so numeric use
	/// of the price needs parsing; compared as strings, "148879" sorts before "45100". Prices rise
	/// by about 10% per step from id 4 to id 13 (41000 to 45100, 96675 to 106343), then by a flat
	/// 10634 (106343 to 116977, up to 148879). NeedPopularity is 0 for ids 1 to 3 and then grows.
	/// AddProfit is always the id plus one, and each PicName shares its trailing number with its
	/// ModelName, as MatchCar_Icon_5 does with SuperCar_5.
	/// </summary>
	public static List<AutoGuideConfig> autoguideconfig_list = new List<AutoGuideConfig>()
	{
		new AutoGuideConfig(){ id="1", Name="1070101001", SellMoney="10000", NeedPopularity=0, Des="1070102001", PicName="Car_Icon_2", ModelName="Car_2", AddProfit=2, },
		new AutoGuideConfig(){ id="2", Name="1070101002", SellMoney="23000", NeedPopularity=0, Des="1070102002", PicName="Car_Icon_3", ModelName="Car_3", AddProfit=3, },
		new AutoGuideConfig(){ id="3", Name="1070101003", SellMoney="41000", NeedPopularity=0, Des="1070102003", PicName="Car_Icon_4", ModelName="Car_4", AddProfit=4, },
		new AutoGuideConfig(){ id="4", Name="1070101004", SellMoney="45100", NeedPopularity=150, Des="1070102004", PicName="Car_Icon_1", ModelName="Car_1", AddProfit=5, },
		new AutoGuideConfig(){ id="5", Name="1070101005", SellMoney="49610", NeedPopularity=195, Des="1070102005", PicName="Car_Icon_5", ModelName="Car_5", AddProfit=6, },
		new AutoGuideConfig(){ id="6", Name="1070101006", SellMoney="54571", NeedPopularity=273, Des="1070102006", PicName="Car_Icon_6", ModelName="Car_6", AddProfit=7, },
		new AutoGuideConfig(){ id="7", Name="1070101007", SellMoney="60028", NeedPopularity=409, Des="1070102007", PicName="Car_Icon_7", ModelName="Car_7", AddProfit=8, },
		new AutoGuideConfig(){ id="8", Name="1070101008", SellMoney="66030", NeedPopularity=655, Des="1070102008", PicName="MatchCar_Icon_5", ModelName="SuperCar_5", AddProfit=9, },
		new AutoGuideConfig(){ id="9", Name="1070101009", SellMoney="72634", NeedPopularity=1113, Des="1070102009", PicName="MatchCar_Icon_3", ModelName="SuperCar_3", AddProfit=10, },
		new AutoGuideConfig(){ id="10", Name="1070101010", SellMoney="79897", NeedPopularity=2004, Des="1070102010", PicName="MatchCar_Icon_6", ModelName="SuperCar_6", AddProfit=11, },
		new AutoGuideConfig(){ id="11", Name="1070101011", SellMoney="87887", NeedPopularity=3809, Des="1070102011", PicName="MatchCar_Icon_4", ModelName="SuperCar_4", AddProfit=12, },
		new AutoGuideConfig(){ id="12", Name="1070101012", SellMoney="96675", NeedPopularity=5713, Des="1070102012", PicName="MatchCar_Icon_2", ModelName="SuperCar_2", AddProfit=13, },
		new AutoGuideConfig(){ id="13", Name="1070101013", SellMoney="106343", NeedPopularity=9142, Des="1070102013", PicName="MatchCar_Icon_1", ModelName="SuperCar_1", AddProfit=14, },
		new AutoGuideConfig(){ id="14", Name="1070101014", SellMoney="116977", NeedPopularity=15542, Des="1070102014", PicName="MatchCar_Icon_9", ModelName="SuperCar_9", AddProfit=15, },
		new AutoGuideConfig(){ id="15", Name="1070101015", SellMoney="127611", NeedPopularity=21942, Des="1070102015", PicName="MatchCar_Icon_8", ModelName="SuperCar_8", AddProfit=16, },
		new AutoGuideConfig(){ id="16", Name="1070101016", SellMoney="138245", NeedPopularity=28342, Des="1070102016", PicName="MatchCar_Icon_7", ModelName="SuperCar_7", AddProfit=17, },
		new AutoGuideConfig(){ id="17", Name="1070101017", SellMoney="148879", NeedPopularity=34742, Des="1070102017", PicName="MatchCar_Icon_10", ModelName="SuperCar_10", AddProfit=18, },
	};
}
