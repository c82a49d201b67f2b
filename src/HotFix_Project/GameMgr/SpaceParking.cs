/*
 * Builds the five groups of parking spaces, each filled with fresh, empty ParkingData entries.
 * There are seven stop, six repair and three each for wash, paint and performance. These counts
 * match the lengths of GameLaunch's unlock cost lists for the same kinds.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SpaceParking
{
    public List<ParkingData> stop;
    public List<ParkingData> repair;
    public List<ParkingData> wash;
    public List<ParkingData> paint;
    public List<ParkingData> performance;

    public SpaceParking()
    {
        stop = NewParkings(7);
        repair = NewParkings(6);
        wash = NewParkings(3);
        paint = NewParkings(3);
        performance = NewParkings(3);
    }

    private static List<ParkingData> NewParkings(int count)
    {
        List<ParkingData> list = new List<ParkingData>();
        for (int i = 0; i < count; i++)
        {
            list.Add(new ParkingData());
        }
        return list;
    }
}
