/// <summary>
/// A race car config row; its speed, durability, timing and grade values are kept as strings.
/// </summary>
public class RaceCarConfig : GameConfigDataBase
{
    public int CarId;
    public string MaxSpeed;
    public string TopSpeed;
    public string Durability;
    public string SpeedUpTime;
    public int Gear;
    public string BadOne;
    public string Perfect;
    public string Nice;
    public string Just;
    public string Bad;
}
