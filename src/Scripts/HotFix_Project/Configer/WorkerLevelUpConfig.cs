/// <summary>
/// Stage and Level are ints; NeedMoney, Reducetime and Des are strings.
/// </summary>
public class WorkerLevelUpConfig : GameConfigDataBase
{
    public int Stage;
    public int Level;
    public string NeedMoney;
    public string Reducetime;
    public string Des;
}
