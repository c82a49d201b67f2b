/*
 * Serializable vehicle index paired with a show flag that starts false.
 */
using System;

[Serializable]
public class VehicleData
{
    public int index;
    public bool isShow;

    public VehicleData(int index)
    {
        this.index = index;
        isShow = false;
    }
    
}
