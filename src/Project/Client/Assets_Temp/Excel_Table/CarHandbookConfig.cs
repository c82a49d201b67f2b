/// <summary>
/// Config row with integer Type, CarId and StateValue fields. Every other field, including
/// numeric-sounding ones such as NeedMoney or Topspeed, is a string, so callers must parse it.
/// </summary>
public class CarHandbookConfig : GameConfigDataBase
{
    public int Type;
    public int CarId;
    public string CarName;
    public string NeedMoney;
    public string NeedHonor;
    public string NeedTrophy;
    public string AcceTime;
    public string Topspeed;
    public string MaxAcceTime;
    public string MaxTopspeed;
    public string Qte;
    public string MaxQte;
    public string PicName;
    public string ModelName;
    public string SpeedRatio;
    public int StateValue;
    public string Consume;
    public string Maximum;
    public string Price;
    public string Dec;
}
