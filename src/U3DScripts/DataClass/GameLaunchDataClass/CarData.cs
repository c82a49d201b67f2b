/*
 * Holds a car index, an initially empty list of item level indices, and a stateValue that starts
 * at 100.
 */
using System.Collections.Generic;

public class CarData
{
    public int carIndex;
    public List<int> itemLevelIndex;

    public int stateValue;

    public CarData(int carIndex)
    {
        this.carIndex = carIndex;
        itemLevelIndex = new List<int>();
        stateValue = 100;
    }

}
