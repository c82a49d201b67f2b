/// <summary>
/// A daily config row: name, description, two reward amounts, target and picture name.
/// </summary>
public class DailyConfig : GameConfigDataBase
{
    public string Name;
    public string Des;
    public int RewardDemoend;
    public int RewardMoney;
    public int Target;
    public string PicName;
}
