/*
 * Holds a fixed table of 24 achievement entries in one static list, which is built once when the
 * class is first used and then shared by every reader. Each entry pairs a string id with three
 * string keys, a starting value and a target value. The class has no methods, so callers do any
 * lookup by id or by position themselves.
 */
using System.Collections.Generic;
/// <summary>
/// A container for the static list only: it has no instance members, so an instance offers nothing
/// beyond the static field.
/// </summary>
public class AchievementConfig_List
{
	/// <summary>
	/// Entries are not ordered by id: position 1 holds id "8" and position 7 holds id "25", so a
	/// list index is not the id minus one. The Name, Condition and Des keys, by contrast, rise by
	/// one per position, from 1080101001 to 1080101024. Initial is 0 in every entry. Target ranges
	/// from 1 to 3000, and the last five entries step through 200, 600, 1000, 2000 and 3000.
	/// </summary>
	public static List<AchievementConfig> achievementconfig_list = new List<AchievementConfig>()
	{
		new AchievementConfig(){ id="1", Name="1080101001", Condition="1080102001", Des="1080103001", Initial=0, Target=1, },
		new AchievementConfig(){ id="8", Name="1080101002", Condition="1080102002", Des="1080103002", Initial=0, Target=1, },
		new AchievementConfig(){ id="2", Name="1080101003", Condition="1080102003", Des="1080103003", Initial=0, Target=5, },
		new AchievementConfig(){ id="3", Name="1080101004", Condition="1080102004", Des="1080103004", Initial=0, Target=5, },
		new AchievementConfig(){ id="4", Name="1080101005", Condition="1080102005", Des="1080103005", Initial=0, Target=5, },
		new AchievementConfig(){ id="5", Name="1080101006", Condition="1080102006", Des="1080103006", Initial=0, Target=5, },
		new AchievementConfig(){ id="6", Name="1080101007", Condition="1080102007", Des="1080103007", Initial=0, Target=5, },
		new AchievementConfig(){ id="25", Name="1080101008", Condition="1080102008", Des="1080103008", Initial=0, Target=1, },
		new AchievementConfig(){ id="9", Name="1080101009", Condition="1080102009", Des="1080103009", Initial=0, Target=1, },
		new AchievementConfig(){ id="10", Name="1080101010", Condition="1080102010", Des="1080103010", Initial=0, Target=10, },
		new AchievementConfig(){ id="11", Name="1080101011", Condition="1080102011", Des="1080103011", Initial=0, Target=50, },
		new AchievementConfig(){ id="12", Name="1080101012", Condition="1080102012", Des="1080103012", Initial=0, Target=1, },
		new AchievementConfig(){ id="13", Name="1080101013", Condition="1080102013", Des="1080103013", Initial=0, Target=1, },
		new AchievementConfig(){ id="14", Name="1080101014", Condition="1080102014", Des="1080103014", Initial=0, Target=1, },
		new AchievementConfig(){ id="15", Name="1080101015", Condition="1080102015", Des="1080103015", Initial=0, Target=1, },
		new AchievementConfig(){ id="16", Name="1080101016", Condition="1080102016", Des="1080103016", Initial=0, Target=1, },
		new AchievementConfig(){ id="17", Name="1080101017", Condition="1080102017", Des="1080103017", Initial=0, Target=1, },
		new AchievementConfig(){ id="23", Name="1080101018", Condition="1080102018", Des="1080103018", Initial=0, Target=1, },
		new AchievementConfig(){ id="24", Name="1080101019", Condition="1080102019", Des="1080103019", Initial=0, Target=5, },
		new AchievementConfig(){ id="18", Name="1080101020", Condition="1080102020", Des="1080103020", Initial=0, Target=200, },
		new AchievementConfig(){ id="19", Name="1080101021", Condition="1080102021", Des="1080103021", Initial=0, Target=600, },
		new AchievementConfig(){ id="20", Name="1080101022", Condition="1080102022", Des="1080103022", Initial=0, Target=1000, },
		new AchievementConfig(){ id="21", Name="1080101023", Condition="1080102023", Des="1080103023", Initial=0, Target=2000, },
		new AchievementConfig(){ id="22", Name="1080101024", Condition="1080102024", Des="1080103024", Initial=0, Target=3000, },
	};
}
