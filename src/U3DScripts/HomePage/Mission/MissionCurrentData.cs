/*
 * Serializable record: id, currentNum starting at 0, and isGet starting false.
 */
using System;

[Serializable]
public class MissionCurrentData
{
    public string id;
    public long currentNum;
    public bool isGet;

    public MissionCurrentData()
    {
        currentNum = 0;
        isGet = false;
    }
}
