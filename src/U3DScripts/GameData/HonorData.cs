/*
 * Serializable per-honor progress plus an HonorItemData pair of type and index. Every set of
 * isUnlock dispatches UPDATE_HOME_HONOR_TIPS, even when the value does not change.
 */
using System;

[Serializable]
public class HonorData
{
    public bool isShow;
    public long currentNum;

    private bool _isUnlock;

    public long count;

    public bool isUnlock
    {
        get { return _isUnlock; }
        set
        {
            _isUnlock = value;
            EventMgr.Instance.DispatchEvent("UPDATE_HOME_HONOR_TIPS", null);
        }
    }

    public HonorData()
    {
        // Assigning through the property means each construction also dispatches the event, so
        // EventMgr.Instance must be reachable.
        isUnlock = false;
        isShow = false;
        currentNum = 0;
        count = 0;
    }
}

public  class HonorItemData
{
    public HONOR_TYPE TYPE;
    public int index;

    public HonorItemData(HONOR_TYPE _TYPE, int _index)
    {

        TYPE = _TYPE;
        index = _index;
    }
}
