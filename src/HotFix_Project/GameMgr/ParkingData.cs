/*
 * State of one parking space: whether it is occupied, the car name and its service list. It starts
 * unused, with both references null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ParkingData
{
    public bool isUsed;
    public string carName;
    public List<ServiceData> serviceDatas;

    public ParkingData()
    {
        isUsed = false;
        carName = null;
        serviceDatas = null;
    }
}
