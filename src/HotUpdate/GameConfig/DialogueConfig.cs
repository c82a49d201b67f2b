/*
 * Holds a static table of 53 DialogueConfig entries, each pairing a string id with a numeric Type
 * group and a ten-digit Dec string. The static field initializer builds the list once, on first
 * access to the class. The empty constructor adds nothing, so every reader shares the same List
 * instance. No lookup method is defined here, and the list is the only member that holds data.
 */
using System.Collections.Generic;
// 赛后转场对话

public class DialogueConfig_List
{
    /// <summary>
    /// Entries are in id order with no gaps, so an entry's index is its id minus one: id "40" sits
    /// at index 39. Type never decreases along the list, and each Type from 1 to 14 forms one
    /// contiguous run. Type 6 is the longest run, with 17 entries (ids 17 to 33), and Types 1, 8
    /// and 9 have one entry each. Because the list is public, static and mutable, a change made
    /// through it is seen by every reader.
    /// </summary>
    public static List<DialogueConfig> dialogueconfig_list = new List<DialogueConfig>
    { 
        new DialogueConfig
        { 
            // Dec follows the id as "30103010" plus the id padded to three digits, so id "7" gets
            // "3010301007" and id "53" gets "3010301053". Since id is a string, a string
            // comparison orders "10" before "2".
            id = "1", Type = 1, Dec = "3010301001"
        }, 
        new DialogueConfig
        { 
            id = "2", Type = 2, Dec = "3010301002"
        }, 
        new DialogueConfig
        { 
            id = "3", Type = 2, Dec = "3010301003"
        }, 
        new DialogueConfig
        { 
            id = "4", Type = 2, Dec = "3010301004"
        }, 
        new DialogueConfig
        { 
            id = "5", Type = 3, Dec = "3010301005"
        }, 
        new DialogueConfig
        { 
            id = "6", Type = 3, Dec = "3010301006"
        }, 
        new DialogueConfig
        { 
            id = "7", Type = 3, Dec = "3010301007"
        }, 
        new DialogueConfig
        { 
            id = "8", Type = 3, Dec = "3010301008"
        }, 
        new DialogueConfig
        { 
            id = "9", Type = 4, Dec = "3010301009"
        }, 
        new DialogueConfig
        { 
            id = "10", Type = 4, Dec = "3010301010"
        }, 
        new DialogueConfig
        { 
            id = "11", Type = 4, Dec = "3010301011"
        }, 
        new DialogueConfig
        { 
            id = "12", Type = 5, Dec = "3010301012"
        }, 
        new DialogueConfig
        { 
            id = "13", Type = 5, Dec = "3010301013"
        }, 
        new DialogueConfig
        { 
            id = "14", Type = 5, Dec = "3010301014"
        }, 
        new DialogueConfig
        { 
            id = "15", Type = 5, Dec = "3010301015"
        }, 
        new DialogueConfig
        { 
            id = "16", Type = 5, Dec = "3010301016"
        }, 
        new DialogueConfig
        { 
            id = "17", Type = 6, Dec = "3010301017"
        }, 
        new DialogueConfig
        { 
            id = "18", Type = 6, Dec = "3010301018"
        }, 
        new DialogueConfig
        { 
            id = "19", Type = 6, Dec = "3010301019"
        }, 
        new DialogueConfig
        { 
            id = "20", Type = 6, Dec = "3010301020"
        }, 
        new DialogueConfig
        { 
            id = "21", Type = 6, Dec = "3010301021"
        }, 
        new DialogueConfig
        { 
            id = "22", Type = 6, Dec = "3010301022"
        }, 
        new DialogueConfig
        { 
            id = "23", Type = 6, Dec = "3010301023"
        }, 
        new DialogueConfig
        { 
            id = "24", Type = 6, Dec = "3010301024"
        }, 
        new DialogueConfig
        { 
            id = "25", Type = 6, Dec = "3010301025"
        }, 
        new DialogueConfig
        { 
            id = "26", Type = 6, Dec = "3010301026"
        }, 
        new DialogueConfig
        { 
            id = "27", Type = 6, Dec = "3010301027"
        }, 
        new DialogueConfig
        { 
            id = "28", Type = 6, Dec = "3010301028"
        }, 
        new DialogueConfig
        { 
            id = "29", Type = 6, Dec = "3010301029"
        }, 
        new DialogueConfig
        { 
            id = "30", Type = 6, Dec = "3010301030"
        }, 
        new DialogueConfig
        { 
            id = "31", Type = 6, Dec = "3010301031"
        }, 
        new DialogueConfig
        { 
            id = "32", Type = 6, Dec = "3010301032"
        }, 
        new DialogueConfig
        { 
            id = "33", Type = 6, Dec = "3010301033"
        }, 
        new DialogueConfig
        { 
            id = "34", Type = 7, Dec = "3010301034"
        }, 
        new DialogueConfig
        { 
            id = "35", Type = 7, Dec = "3010301035"
        }, 
        new DialogueConfig
        { 
            id = "36", Type = 7, Dec = "3010301036"
        }, 
        new DialogueConfig
        { 
            id = "37", Type = 7, Dec = "3010301037"
        }, 
        new DialogueConfig
        { 
            id = "38", Type = 8, Dec = "3010301038"
        }, 
        new DialogueConfig
        { 
            id = "39", Type = 9, Dec = "3010301039"
        }, 
        new DialogueConfig
        { 
            id = "40", Type = 10, Dec = "3010301040"
        }, 
        new DialogueConfig
        { 
            id = "41", Type = 10, Dec = "3010301041"
        }, 
        new DialogueConfig
        { 
            id = "42", Type = 10, Dec = "3010301042"
        }, 
        new DialogueConfig
        { 
            id = "43", Type = 11, Dec = "3010301043"
        }, 
        new DialogueConfig
        { 
            id = "44", Type = 11, Dec = "3010301044"
        }, 
        new DialogueConfig
        { 
            id = "45", Type = 11, Dec = "3010301045"
        }, 
        new DialogueConfig
        { 
            id = "46", Type = 11, Dec = "3010301046"
        }, 
        new DialogueConfig
        { 
            id = "47", Type = 12, Dec = "3010301047"
        }, 
        new DialogueConfig
        { 
            id = "48", Type = 12, Dec = "3010301048"
        }, 
        new DialogueConfig
        { 
            id = "49", Type = 12, Dec = "3010301049"
        }, 
        new DialogueConfig
        { 
            id = "50", Type = 13, Dec = "3010301050"
        }, 
        new DialogueConfig
        { 
            id = "51", Type = 13, Dec = "3010301051"
        }, 
        new DialogueConfig
        { 
            id = "52", Type = 14, Dec = "3010301052"
        }, 
        new DialogueConfig
        { 
            id = "53", Type = 14, Dec = "3010301053"
        }, 
    };
    /// <summary>
    /// The constructor sets nothing, and the data lives only in the static list, so no instance is
    /// needed to read it.
    /// </summary>
    public DialogueConfig_List()
    {
    }
}
