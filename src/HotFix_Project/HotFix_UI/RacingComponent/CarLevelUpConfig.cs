/// <summary>
/// Upgrade row for one car and level, with costs and stat gains kept as text.
/// </summary>
public class CarLevelUpConfig : GameConfigDataBase
{
    public int Carid;
    public int Level;
    public string NeedMoney;
    public string NeedParts;
    public string UpAcceTime;
    public string UpTopspeed;
    public string UpQte;
}
