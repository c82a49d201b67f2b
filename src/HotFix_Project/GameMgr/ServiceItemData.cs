/*
 * One service item's saved state: its index and a level that starts at 0.
 */
using System;

[Serializable]
public class ServiceItemData
{
    public int index;
    public int level;

    public ServiceItemData(int index)
    {
        this.index = index;
        level = 0;
    }
}
