/*
 * Boot object that stays across scene loads, exposes itself as a static Instance, and starts the
 * hot-fix code through HotFix_Project.Main.Init in Start. It also holds inspector-tuned tables
 * that game code reads: new-player resources, unlock costs and popularity thresholds, income and
 * used-car factors, and a treasure hunt value. netTime starts from the device clock in Awake, and
 * LoginData.OnGet stamps it as the login time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameLaunch : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null for anything that reads it earlier, and a second instance
    /// overwrites it.
    /// </summary>
    public static GameLaunch Instance;

    public LoadingUI loadingUI;

    [Header("Game")]
    public bool isDebug = false;
    public LanType lanType = LanType.English;
    /// <summary>
    /// Set to DateTime.Now in Awake.
    /// </summary>
    public DateTime netTime;
    public bool isWin = false;

    [Header("New player")]
    public long money = 10000;
    public long diamond = 0;
    public long popularity = 0;

    [Header("Unlock")]
    public List<long> unlockStopNeedMoney = new List<long>() { 0, 0, 1000, 3000, 8000, 20000, 50000 };
    public List<long> unlockRepairNeedMoney = new List<long>() { 0, 5000, 20000, 60000, 150000, 400000 };
    public List<long> unlockWashNeedMoney = new List<long>() { 2000, 10000, 30000 };
    public List<long> unlockPaintNeedMoney = new List<long>() { 20000, 60000, 150000 };
    public List<long> unlockPerformanceNeedMoney = new List<long>() { 50000, 150000, 400000 };
    public List<long> unlockCheckoutNeedMoney = new List<long>() { 0, 10000, 50000 };
    public long unlockPaintStationNeedPopularity = 30;
    public long unlockPaintStationNeedMoney = 20000;
    public long unlockPerformanceStationNeedPopularity = 100;
    public long unlockPerformanceStationNeedMoney = 50000;
    public int unlockRacingNeedPopularty = 40;
    public int unlockMarketNeedPopularty = 60;
    public int unlockGasStationNeedPopularty = 80;
    public int unlockUsedCarMarketNeedPopularty = 150;
    public int unlockDiamondNeedPopularty = 25;
    public long unlockUsedcarMarketNeedMoney = 30000;
    public long unlockGasStationNeedMoney = 20000;

    [Header("Income")]
    public Dictionary<long, float> getMoneyByPopularty = new Dictionary<long, float>()
    {
        { 100, 1f },
        { 1000, 1.5f },
        { 10000, 2f },
        { 100000, 3f },
    };

    [Header("Used car market")]
    public Dictionary<long, float> usedCarByPolularty = new Dictionary<long, float>()
    {
        { 1000, 0f },
        { 10000, 0.2f },
        { 100000, 0.5f },
    };
    /// <summary>
    /// Eleven factors rising from 0.45 to 0.95 in steps of 0.05.
    /// </summary>
    public List<float> yearRotio = new List<float>() { 0.45f, 0.5f, 0.55f, 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f };
    /// <summary>
    /// Four factors falling from 1 to 0.7.
    /// </summary>
    public List<float> faultRatio = new List<float>() { 1f, 0.9f, 0.8f, 0.7f };
    public float[] character = new float[] { 0.1f, 0.3f, 0.6f, 0.8f, 0.9f };
    /// <summary>
    /// Six rows of two floats, while addPrice below has seven rows.
    /// </summary>
    public float[,] basePrice = new float[,] { { 0.8f, 0.9f }, { 0.9f, 1f }, { 1f, 1.1f }, { 1.1f, 1.2f }, { 1.2f, 1.3f }, { 1.3f, 1.4f } };
    public float[,] addPrice = new float[,] { { 0.05f, 0.1f }, { 0.04f, 0.08f }, { 0.03f, 0.06f }, { 0.02f, 0.05f }, { 0.01f, 0.04f }, { 0.01f, 0.03f }, { 0f, 0.02f } };
    public float[] isContinue = new float[] { 0.9f, 0.8f, 0.7f, 0.6f, 0.5f, 0.4f };
    public float[] isAddPrice = new float[] { 0.5f, 0.4f, 0.3f, 0.2f, 0.1f, 0.05f };

    [Header("Treasure hunt")]
    public float huntP = 0.3f;

    private void Awake()
    {
        // Set in Awake so it is ready before Start runs the hot-fix entry.
        Instance = this;
        netTime = DateTime.Now;
        // Kept across scene loads, so Instance stays valid.
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        HotFix_Project.Main.Init();
    }

    public NETWORK_TYPE IsNetworkReachability()
    {
        return NETWORK_TYPE.NONE;
    }
}
