/// <summary>
/// A used car market row by type, stage and level, with amounts as strings.
/// </summary>
public class UsedCarMarketConfig : GameConfigDataBase
{
    public int Type;
    public int Stage;
    public int Level;
    public string NeedMoney;
    public string GetMoney;
}
