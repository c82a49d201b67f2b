/// <summary>
/// Config row keyed by int Stage and Level; the other values are strings.
/// </summary>
public class TestWorkLevelUpConfige : GameConfigDataBase
{
    public int Stage;
    public int Level;
    public string NeedMoney;
    public string WaitTime;
    public string Des;
}
