/*
 * Keeps the used-car market's saved state: six buy slots and six sell slots, plus trade records
 * and daily totals. Each slot list starts with two EMPTY slots and four LOCKED ones. On entry,
 * CheckDatas either does the daily reset, refilling unlocked buy slots and zeroing the day's
 * totals, or lets each buy slot advance its own timed cycle. Sell slots take cars through
 * AddSellItem. UpdateSaleChat marks one overdue sale as open to haggling and announces it by
 * event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AutomarketData
{
    public List<UsedCarItemData> buyItemDatas;   //待处理车辆     
    public List<UsedCarItemData> sellItemDatas;  //待出售车辆
    public List<UsedCarItemData> records;   //交易记录
    public DateTime updateTime;     //更新时间
    public int todayBuyNum;         //今日已购买数量
    public List<int> todayUsedMoney;    //今日消耗金额
    public List<int> todaySalesMoney;   //今日销售金额
    public long todayProfitMoney;       //今日收益金额
    public long totalSellNum;       //累计出售量
    public AutomarketData()
    {
        buyItemDatas = new List<UsedCarItemData>
        {
            new UsedCarItemData(UsedCarItemData.STATE.EMPTY),
            new UsedCarItemData(UsedCarItemData.STATE.EMPTY),
            new UsedCarItemData(),
            new UsedCarItemData(),
            new UsedCarItemData(),
            new UsedCarItemData()
        };
        sellItemDatas = new List<UsedCarItemData>
        {
            new UsedCarItemData(UsedCarItemData.STATE.EMPTY),
            new UsedCarItemData(UsedCarItemData.STATE.EMPTY),
            new UsedCarItemData(),
            new UsedCarItemData(),
            new UsedCarItemData(),
            new UsedCarItemData()
        };
        records = new List<UsedCarItemData>();
        // The 1970 start makes the first CheckDatas always take the daily-reset branch.
        updateTime = new DateTime(1970, 1, 1,0,0,0);
        todayUsedMoney = new List<int> { 0 };
        todaySalesMoney = new List<int> { 0 };
    }

    /// <summary>
    /// 检测进入时车辆状态
    /// </summary>
    public void CheckDatas()
    {
      
        DateTime tempStart = new DateTime(updateTime.Year, updateTime.Month, updateTime.Day);
        DateTime oStart = new DateTime(1970, 1, 1,0,0,0);
        TimeSpan timeStart = DateTime.Now - oStart;
        DateTime tempEnd;
        // The day rolls over at 04:00. An update stamped before 04:00 expires at 04:00 that day;
        // one stamped at 10:30 expires at 04:00 the next day. Both times are measured from the
        // same 1970 origin, so the test below amounts to now >= boundary, and setting updateTime
        // to now moves the boundary forward.
        if (updateTime.Hour < 4)
        {
            tempEnd = tempStart.AddHours(4);
        }
        else
        {
            tempEnd = tempStart.AddHours(4 + 24);
        }

        TimeSpan timeEnd = tempEnd - oStart;

        GameDataMgr.Instance.UsedCarByPopularity();
 

        if (timeStart.TotalSeconds >= timeEnd.TotalSeconds)
        {
            for (int i = 0; i < buyItemDatas.Count; i++)
            {
                buyItemDatas[i].ResetData();
            }
            todayBuyNum = 0;
            todayUsedMoney = new List<int> { 0 };
            updateTime = DateTime.Now;
            todaySalesMoney = new List<int> { 0 };
            records.Clear();
            todayProfitMoney = 0L;
        }
        else
        {
            for (int i = 0; i < buyItemDatas.Count; i++)
            {
                buyItemDatas[i].CheckState();
            }
        }
    }

    /// <summary>
    /// Counts free sell slots; LOCKED and FULL slots are not counted.
    /// </summary>
    public int SellParkingNum()
    {
        int tnum = 0;
        for (int i = 0; i < sellItemDatas.Count; i++)
        {
            if (sellItemDatas[i].state == UsedCarItemData.STATE.EMPTY)
            {
                tnum++;
            }
        }
        return tnum;
    }

    /// <summary>
    /// Fills only the first EMPTY sell slot. If none is free, the car is placed nowhere, so check
    /// SellParkingNum beforehand.
    /// </summary>
    public void AddSellItem(UsedCarItemData itemData)
    {
        for (int i = 0; i < sellItemDatas.Count; i++)
        {
            if (sellItemDatas[i].state == UsedCarItemData.STATE.EMPTY)
            {
                sellItemDatas[i].CopyData(itemData);
                break;
            }
        }
    }
    
    /// <summary>
    /// 刷新出售车辆状态
    /// </summary>
    public void UpdateSaleChat()
    {
        var tempList = new List<UsedCarItemData>();
        for(var i = 0; i < sellItemDatas.Count; i++)
        {
     
            // Candidates are FULL slots that are not already haggling and whose sellTime has
            // passed. One is picked uniformly, since Range(0, Count) never returns Count.
            if (sellItemDatas[i].state == UsedCarItemData.STATE.FULL && !sellItemDatas[i].isChat &&
                sellItemDatas[i].sellTime < DateTime.Now)
            {   
                tempList.Add(sellItemDatas[i]);
            }
        }
        if (tempList.Count < 1)
            return;

        int num = UnityEngine.Random.Range(0, tempList.Count);
        tempList[num].isChat = true;

        EventMgr.Instance.DispatchEvent("CHANGE_CHAT", true);
        // num is reused, so the event carries the chosen slot's position in sellItemDatas, not its
        // position in tempList.
        num = sellItemDatas.IndexOf(tempList[num]);
        EventMgr.Instance.DispatchEvent("ADD_SELL_CHAT", num);
    }
    

    //出售车辆有砍价
    public bool IsChat()
    {
        for (int i = 0; i < sellItemDatas.Count; i++)
        {
            if (sellItemDatas[i].isChat)
            {
                return true;
            }
        }
        return false;
    }
}
