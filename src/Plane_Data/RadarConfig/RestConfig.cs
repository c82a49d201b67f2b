/// <summary>
/// Config row that adds one field, GetMoney, held as a string.
/// </summary>
public class RestConfig : GameConfigDataBase
{
    public string GetMoney;
}
