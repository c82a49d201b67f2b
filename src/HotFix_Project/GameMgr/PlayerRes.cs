/*
 * Saved resource totals. money is a list of ints that starts as a single 0, while every other
 * resource is a long that starts at zero.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerRes
{
    public List<int> money;
    public long popularity;
    public long trophy;
    public long honor;
    public long diamond;
    public long carPart1;
    public long carPart2;
    public long carPart3;

    public PlayerRes()
    {
        money = new List<int>() { 0 };
        popularity = 0;
        trophy = 0;
        honor = 0;
        diamond = 0;
        carPart1 = 0;
        carPart2 = 0;
        carPart3 = 0;
    }
}
