/*
 * Saved tutorial progress, with one flag per step. HasGuide is true while any of the thirteen
 * flags is still false. ExitGuide sets eleven of them. isMarket and isFirstGroupMatch keep their
 * values, so HasGuide stays true after ExitGuide until those two are also true. guideTYPEs starts
 * empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GuideData
{
    public bool isStart;
    public bool isUnlockPaint;
    public bool isWorker;
    public bool isAD;
    public bool isPassengerFlow;
    public bool isMarket;
    public bool isRacing;
    public bool isGasStation;
    public bool isUnlockUsedCarMarket;
    public bool isFirstRacing;
    public bool isPlayRacing;
    public bool isUsedCarMarket;
    public bool isFirstGroupMatch;
    public List<GUIDE_TYPE> guideTYPEs;

    public GuideData()
    {
        guideTYPEs = new List<GUIDE_TYPE>();
    }

    public bool HasGuide()
    {
        return !isStart || !isUnlockPaint || !isWorker || !isAD || !isPassengerFlow || !isMarket || !isRacing || !isGasStation
            || !isUnlockUsedCarMarket || !isFirstRacing || !isPlayRacing || !isUsedCarMarket || !isFirstGroupMatch;
    }

    public void ExitGuide()
    {
        isRacing = true;
        isUnlockUsedCarMarket = true;
        isGasStation = true;
        isFirstRacing = true;
        isPlayRacing = true;
        isStart = true;
        isUnlockPaint = true;
        isPassengerFlow = true;
        isWorker = true;
        isAD = true;
        isUsedCarMarket = true;
    }
}
