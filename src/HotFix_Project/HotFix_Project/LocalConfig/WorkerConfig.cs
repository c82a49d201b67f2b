/// <summary>
/// Worker row with an id, a Playerid number and a Name string.
/// </summary>
public class WorkerConfig : GameConfigDataBase
{
    public int Playerid;
    public string Name;
}
