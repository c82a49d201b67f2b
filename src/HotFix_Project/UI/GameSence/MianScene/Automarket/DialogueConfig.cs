/// <summary>
/// Dialogue row with an id, a Type number and a Dec text.
/// </summary>
public class DialogueConfig : GameConfigDataBase
{
    public int Type;
    public string Dec;
}
