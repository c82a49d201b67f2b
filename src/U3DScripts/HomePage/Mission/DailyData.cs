/*
 * Serializable daily mission state: an update time starting at the 1970 origin, current data per
 * mission ID, and the IDs being shown.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DailyData
{
    public DateTime updateTime;
    public Dictionary<string, MissionCurrentData> dailyCurrent;
    //daily current state

    public List<string> currShowId;

    public DailyData()
    {
        updateTime = new DateTime(1970, 1, 1, 0, 0, 0);
        dailyCurrent = new Dictionary<string, MissionCurrentData>();
        currShowId = new List<string>();
    }
}
