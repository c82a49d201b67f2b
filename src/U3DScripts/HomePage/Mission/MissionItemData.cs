/// <summary>
/// Plain pair of a mission string ID and an integer type.
/// </summary>
public class MissionItemData
{
    public string id;
    public int type;
}
