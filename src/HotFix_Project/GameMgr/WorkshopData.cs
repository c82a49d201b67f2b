/*
 * Saved workshop progress. It holds an unlock index for each kind of space, item levels for each
 * station, the indices of unlocked items per station, and the worker list. Every list is created
 * empty or with a starting entry, so none is null on a new save.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class WorkshopData
{
    public int unlockCarStopIndex;
    public int unlockCarRepairIndex;
    public int unlockCarWashIndex;
    public int unlockCarPaintIndex;
    public int unlockCarPerformanceIndex;

    public List<ServiceItemData> repairItems;
    public List<ServiceItemData> washItems;
    public List<ServiceItemData> paintItems;
    public List<ServiceItemData> performanceItems;

    public List<int> repairItemUnlockIndex;
    public List<int> washItemUnlockIndex;
    public List<int> paintItemUnlockIndex;
    public List<int> performanceItemUnlockIndex;

    public List<WorkerData> workerDatas;

    public WorkshopData()
    {
        // Stop starts at 2 and wash at 1, while repair, paint and performance start at 0.
        unlockCarStopIndex = 2;
        unlockCarRepairIndex = 0;
        unlockCarWashIndex = 1;
        unlockCarPaintIndex = 0;
        unlockCarPerformanceIndex = 0;

        repairItems = new List<ServiceItemData>();
        washItems = new List<ServiceItemData>();
        paintItems = new List<ServiceItemData>();
        performanceItems = new List<ServiceItemData>();

        // Repair starts with no unlocked items. Wash, paint and performance each start with item 0
        // unlocked.
        repairItemUnlockIndex = new List<int>();
        washItemUnlockIndex = new List<int>() { 0 };
        paintItemUnlockIndex = new List<int>() { 0 };
        performanceItemUnlockIndex = new List<int>() { 0 };

        workerDatas = new List<WorkerData>();
    }
}
