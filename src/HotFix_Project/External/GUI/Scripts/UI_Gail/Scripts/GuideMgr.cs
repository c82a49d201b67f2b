/*
 * Declares the guide types, each pinned to an explicit integer from 0 to 12 so reordering members
 * cannot change their numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public enum GUIDE_TYPE
{
    RACING_UNLOCK = 0,//解锁赛车指引
    MARKET = 1,
    UNLOCK_USEDCARMARKET = 2,
    GASSTATION = 3,
    FIRST_RACING = 4,//第一次比赛
    PLAY_RACING = 5,//第一次比赛的玩家操作指引
    START_GAME = 6,
    UNLOCK_PAINT = 7,
    PASSENGERFLOW = 8,
    WORKER = 9,
    AD = 10,//广告的指引
    USEDCARMARKET = 11,//二手车市场的指引
    GroupMatch = 12,//输了一场循环结束，提示赛车选手分组改变
}
