/// <summary>
/// A level-up row by stage and level: needed amounts, wait time and count.
/// </summary>
public class PassengerFlowLevelUpConfig : GameConfigDataBase
{
    public int Stage;
    public int Lv;
    public string NeedPopularity;
    public string NeedMoney;
    public string WaitTime;
    public int WaitNumber;
}
