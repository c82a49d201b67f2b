public class TaskAssistantConfig : GameConfigDataBase
{
    public string Name;
    public string Des;
    public int Initial;
    public int Target;
    public int GetMoeny;
    public int GetDiamoend;
    public string PicName;
    public int JumpType;
    public int WorkerNum;
}
