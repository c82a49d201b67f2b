/// <summary>
/// Config row for a car: name, sale price text, required popularity, description, picture and model
/// names, added profit.
/// </summary>
public class AutoGuideConfig : GameConfigDataBase
{
    public string Name;
    public string SellMoney;
    public int NeedPopularity;
    public string Des;
    public string PicName;
    public string ModelName;
    public int AddProfit;
}
