/*
 * Models one market slot that is LOCKED, EMPTY or FULL, holding a randomly drawn car and its
 * prices. Buy slots run on a 540-second cycle counted from updateTime. CheckState keeps a car for
 * the first 180 seconds of a cycle and leaves the slot EMPTY for the remaining 360, drawing a new
 * car through UpdateData when a later cycle starts. Sell slots open with UnlockSellModel and are
 * filled by CopyData.
 */
using System;
using UnityEngine;

[Serializable]
public class UsedCarItemData
{
    public enum STATE
    {
        LOCKED = 0,
        EMPTY,
        FULL
    }

    public const int clearTimeNum = 180;
    public const int updateTimeNum = 360;


    public int carIndex;  //车辆Index
    public int yearNum; //车辆出厂年限Index
    public int faultNum;    //车辆故障Index
    public long buyMoney;    //车辆收购价
    public long sellMoney;   //车辆出售价
    public long newCarPrice; //新车官方报价
    public long currSellMoney;  //当前出售价格

    public int highPriceCount;      //高出收益记录？
    public int pro;     //车辆销售抽佣
    public bool isChat;     //是否可以砍价
    public DateTime sellTime;   //出售时间
    public int failNum;    //失败次数
    public DateTime updateTime;     //更新时间

    public STATE state;


    public UsedCarItemData(STATE _state= STATE.LOCKED)
    {
        sellTime = new DateTime(1970, 1, 1, 0, 0, 0);
        failNum = 0;
        pro = 100;
        state = _state;
    }

    /// <summary>
    /// 解锁车位
    /// </summary>
    public void UnlockBuyModel()
    {
        // Uses the same pricing as UpdateData, and also sets the slot FULL and starts its cycle
        // now.
        state = STATE.FULL;
        sellTime = new DateTime(1970, 1, 1, 0, 0, 0);
        failNum = 0;
        pro = 100;

        updateTime = DateTime.Now;

        float ratio = GameDataMgr.Instance.UsedCarByPopularity();

        carIndex = UnityEngine.Random.Range(0, GameDataMgr.Instance.UsedcarMaxCarIndex());
        faultNum = UnityEngine.Random.Range(0, 4);
        yearNum = UnityEngine.Random.Range(0, 11);
        newCarPrice = (long)(long.Parse(GameDataMgr.Instance.autoGuideConfigs[carIndex].SellMoney) * (1 + ratio));

        buyMoney = (long)(newCarPrice * ((0.15f + ((1 - GameLaunch.Instance.yearRotio[yearNum]) * 0.85f)))* GameLaunch.Instance.faultRatio[faultNum]);
        sellMoney = (long)(buyMoney * 1.6f);
    }


    /// <summary>
    /// 解锁车位
    /// </summary>
    public void UnlockSellModel()
    {

        state = STATE.EMPTY;
    }

    /// <summary>
    /// 检测更新
    /// </summary>
    public void CheckState()
    {
        if(state == STATE.LOCKED)
        {
            return;
        }

        TimeSpan oTime = DateTime.Now - updateTime;

        // Example: 600 seconds elapsed gives countNum 1 and numTime 60. A FULL slot then draws a
        // new car, and updateTime moves back 60 seconds to the start of the current cycle.
        double numTime = oTime.TotalSeconds % (clearTimeNum + updateTimeNum);
        int countNum = (int)(oTime.TotalSeconds / (clearTimeNum + updateTimeNum));

        if (state == STATE.FULL)
        {
                //已过去时间
            //过去时间在清理时间范围内
            if (numTime < clearTimeNum)
            {
                //刷新完成
                if (countNum > 0)
                {
                    UpdateData();
                    updateTime = DateTime.Now.AddSeconds(-numTime);
                }
            }
            //不在清理时间范围内
            else
            {//刷新完成
                ChangeEmptyData();
                updateTime = DateTime.Now.AddSeconds(-numTime);
            }
        }
        else
        {
            //已过去时间
            //刷新完成
            if (countNum > 0)
            {
                // An EMPTY slot refills only after a whole cycle has passed and while the current
                // cycle is still in its first 180 seconds. Otherwise it stays empty, with
                // updateTime realigned to the cycle start.
                updateTime = DateTime.Now.AddSeconds(-numTime);
                //过去时间在清理时间范围内
                if (numTime < clearTimeNum)
                {
                    UpdateData();
                    state = STATE.FULL;
                }
            }
        }
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void ResetData()
    {
        if(state != STATE.LOCKED)
        {
            state = STATE.FULL;
            UpdateData();
            updateTime = DateTime.Now;
        }
    }

    private void UpdateData()
    {
        sellTime = new DateTime(1970, 1, 1, 0, 0, 0);
        failNum = 0;
        pro = 100;

        float ratio = GameDataMgr.Instance.UsedCarByPopularity();

        // carIndex runs from 0 to UsedcarMaxCarIndex()-1 and must index autoGuideConfigs.
        // yearRotio needs 11 entries and faultRatio needs 4. long.Parse throws if SellMoney is not
        // a whole number.
        carIndex = UnityEngine.Random.Range(0, GameDataMgr.Instance.UsedcarMaxCarIndex());
        faultNum = UnityEngine.Random.Range(0, 4);
        yearNum = UnityEngine.Random.Range(0, 11);
        newCarPrice = (long)(long.Parse(GameDataMgr.Instance.autoGuideConfigs[carIndex].SellMoney) * (1 + ratio));

        // The buy price keeps 15% of the new price plus 85% of what the age ratio leaves, times
        // the fault ratio. New price 100000, age ratio 0.2 and fault ratio 1 give about 83000, and
        // a sell price of about 132800.
        buyMoney = (long)(newCarPrice * (0.15f + ((1 - GameLaunch.Instance.yearRotio[yearNum]) * 0.85f))* GameLaunch.Instance.faultRatio[faultNum]);
        sellMoney = (long)(buyMoney * 1.6f);

    }

    
    /// <summary>
    /// 清理数据
    /// </summary>
    public void ChangeEmptyData()
    {
        // currSellMoney, highPriceCount and updateTime are left unchanged here; callers set
        // updateTime themselves.
        state = STATE.EMPTY;        //状态：进入清空缓冲状态
        sellTime = new DateTime(1970, 1, 1, 0, 0, 0);
        failNum = 0;
        pro = 100;
        carIndex = -1;            //车辆Index

        faultNum = 0;              //车辆故障Index
        yearNum = 0;                //车辆出厂年限Index
        newCarPrice = 0;          //新车官方报价
        buyMoney = 0;                //车辆收购价
        sellMoney = 0;                   //车辆出售价
        isChat = false;
    }

    //购买车辆
    public void OnBuy()
    {
        ChangeEmptyData();
        // Backdating by 180 seconds puts the slot past the car-showing window, so CheckState
        // refills it 360 seconds after the purchase.
        updateTime = DateTime.Now.AddSeconds(-clearTimeNum);
    }


    //出售车辆复制数据
    public void CopyData(UsedCarItemData itemData)
    {
        // The source's updateTime, highPriceCount and currSellMoney are not copied. The asking
        // price starts at sellMoney, with haggling off.
        sellTime = itemData.sellTime;
        failNum = itemData.failNum;
        pro = itemData.pro;
        carIndex = itemData.carIndex;

        faultNum = itemData.faultNum;
        yearNum = itemData.yearNum;
        newCarPrice = itemData.newCarPrice;
        buyMoney = itemData.buyMoney;
        sellMoney = itemData.sellMoney;

        state = STATE.FULL;

        currSellMoney = itemData.sellMoney;       //当前售价

        isChat = false;
    }
}
