/// <summary>
/// Config row: name, condition, description, and integer initial and target values.
/// </summary>
public class AchievementConfig : GameConfigDataBase
{
    public string Name;
    public string Condition;
    public string Des;
    public int Initial;
    public int Target;
}
