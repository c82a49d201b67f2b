/// <summary>
/// Languages 0 to 3; the uppercase names are aliases for the first three.
/// </summary>
public enum LanType
{
    ChineseSimplified,
    English,
    ChineseTraditional,
    Arabic,
    CHINESE = ChineseSimplified,
    CN = ChineseSimplified,
    ENGLISH = English,
    EN = English,
    TRADITIONAL = ChineseTraditional,
    HK = ChineseTraditional,
}
