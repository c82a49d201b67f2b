/// <summary>
/// A mission row: name, description, start and target values, rewards, picture name.
/// </summary>
public class MissionConfig : GameConfigDataBase
{
    public string Name;
    public string Des;
    public int Initial;
    public int Target;
    public int GetMoeny;
    public int GetDiamoend;
    public string PicName;
}
