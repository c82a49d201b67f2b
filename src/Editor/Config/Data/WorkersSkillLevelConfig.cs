/// <summary>
/// A worker skill level row: stage, level, cost, money ratio, description.
/// </summary>
public class WorkersSkillLevelConfig : GameConfigDataBase
{
    public int Stage;
    public int Level;
    public string NeedMoney;
    public string MoneyPromotionRatio;
    public string Des;
}
