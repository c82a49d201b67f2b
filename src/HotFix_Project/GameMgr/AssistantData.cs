/*
 * Tracks the assistant task chain. currIndex points into GameDataMgr's task assistant config list,
 * and missionCurrent holds progress for each task id. IsTips reports when the current task has
 * reached its Target and is not yet claimed. OnGetReward moves to the next task and dispatches
 * UPDATE_ASSISTANT.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AssistantData
{
    public int currIndex;
    public Dictionary<string, MissionCurrentData> missionCurrent;

    public AssistantData()
    {
        currIndex = 0;
        missionCurrent = new Dictionary<string, MissionCurrentData>();
    }

    public bool IsTips()
    {
        // Past the last task there is nothing to claim, and this check also keeps the list index
        // in range.
        if (currIndex >= GameDataMgr.Instance.taskAssistantConfigs.Count)
        {
            return false;
        }
        string id = GameDataMgr.Instance.taskAssistantConfigs[currIndex].id;
        // Throws KeyNotFoundException if missionCurrent has no entry for the current id.
        return !missionCurrent[id].isGet && missionCurrent[id].currentNum >= GameConfigDataBase.GetConfigData<TaskAssistantConfig>(id).Target;
    }

    public void OnGetReward()
    {
        currIndex++;
        EventMgr.Instance.DispatchEvent("UPDATE_ASSISTANT");
    }
}
