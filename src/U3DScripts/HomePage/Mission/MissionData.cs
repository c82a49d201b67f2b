/*
 * Serializable mission progress: shown mission indices starting as 0 to 3, current data per
 * mission ID, and a completion count starting at zero.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MissionData
{
    public List<int> currShow;
    public Dictionary<string, MissionCurrentData> missionCurrent;
    public int completeCount;

    public MissionData()
    {
        currShow = new List<int> { 0, 1, 2, 3 };
        missionCurrent = new Dictionary<string, MissionCurrentData>();
        completeCount = 0;
    }
}
