/// <summary>
/// Assistant task row: MissionConfig columns plus JumpType and WorkerNum. AssistantData reads its
/// Target.
/// </summary>
public class TaskAssistantConfig : MissionConfig
{
    public int JumpType;
    public int WorkerNum;
}
