// The columns that the four service stations' item tables (WashConfig, RepairConfig, PaintConfig, PerformanceConfig) share
public class ServiceConfig : GameConfigDataBase
{
    public int Type;
    public int NeedPopularity;
    /// <summary>
    /// Money and time columns are kept as text, while popularity and gain columns are ints.
    /// </summary>
    public string NeedMoney;
    public string WaitTime;
    public int GetMoeny;
    public int GetPopularity;
    /// <summary>
    /// The Two, Three and Four groups each repeat the popularity need, money need, money and
    /// popularity gain, and time columns of the unsuffixed first group.
    /// </summary>
    public int UpNeedPopularityTwo;
    public string UpNeedMoneyTwo;
    public int GetMoenyTwo;
    public int GetPopularityTwo;
    public string NeedTimeTwo;
    public int UpNeedPopularityThree;
    public string UpNeedMoneyThree;
    public int GetMoenyThree;
    public int GetPopularityThree;
    public string NeedTimeThree;
    public int UpNeedPopularityFour;
    public string UpNeedMoneyFour;
    public int GetMoenyFour;
    public int GetPopularityFour;
    public string NeedTimeFour;
    public string Name;
    public string Des;
    public string PictureName;
}
