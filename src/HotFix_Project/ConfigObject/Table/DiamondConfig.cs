/// <summary>
/// Config row keyed by id, with Type, Level, a diamond cost and UpValue text.
/// </summary>
public class DiamondConfig : GameConfigDataBase
{
    public int Type;
    public int Level;
    public int NeedDiamond;
    public string UpValue;
}
