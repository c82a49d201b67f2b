/*
 * One worker's saved state: an index, a level index that defaults to 0, and a skill index that
 * starts at 0.
 */
using System;

[Serializable]
public class WorkerData
{
    public int index;
    public int levelIndex;
    public int skillIndex;

    public WorkerData(int index, int levelIndex = 0)
    {
        this.index = index;
        this.levelIndex = levelIndex;
        skillIndex = 0;
    }
}
