/// <summary>
/// String name constants, each equal to its member name, except that SuperCityRacingData's value
/// ends with a space, which is part of the string.
/// </summary>
public class PrefsName
{
    public const string PlayerResData = "PlayerResData";

    public const string GroupMatchData = "GroupMatchData";

    public const string KnockoutData = "KnockoutData";

    public const string SuperCityRacingData = "SuperCityRacingData ";

    public const string ChallengeRacingData = "ChallengeRacingData";

    public const string AutomarketData = "AutomarketData";

    public const string WorkshopData = "WorkshopData";
}
