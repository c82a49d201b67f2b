/*
 * Holds the mission table as one static list of MissionConfig entries, built by collection and
 * object initializers when the class is first used and then read by any code that needs mission
 * data. Each entry pairs an id and display text with a progress start value (Initial), a goal
 * (Target) and rewards (GetMoeny, GetDiamoend). Several missions are tiers of one goal: entries
 * that share a Name, such as the lucky-wheel missions 52, 53 and 54, ask for 5, 10 and 20 spins
 * and pay 2000, 3300 and 4700. The class has no method that reads or changes the list; it is plain
 * data.
 */
using System.Collections.Generic;

/// <summary>
/// The class only wraps the static field below, so it serves as a named home for the table and
/// nothing in it depends on an instance; entries are reached through the class name. The contents
/// are fixed during type initialization, so an edit to an entry here takes effect for every reader
/// from the first access on, with no separate load step involved.
/// </summary>
public class MissionConfig_List
{
    /// <summary>
    /// The empty public constructor builds an object with no state of its own; creating one neither
    /// copies nor resets missionconfig_list, which stays a single shared list however many
    /// instances exist.
    /// </summary>
    public MissionConfig_List()
    {
    }
    /// <summary>
    /// The field is public, static and not readonly, so any code can replace the list or change its
    /// entries, and every reader sees that change for the rest of the run. List order is not id
    /// order, because ids 48, 52, 51 and 14 come straight after 8, so a lookup by id has to compare
    /// the id field rather than index the list. Each id appears once, but Name repeats across tiers
    /// (the cumulative-gold missions 15, 44, 45 and 46 share one Name), so Name cannot serve as a
    /// key.
    /// </summary>
    public static List<MissionConfig> missionconfig_list = new List<MissionConfig>()
        {
        new MissionConfig(){
        // id is a string, so matches must be made against text such as "1", not a number. In every
        // entry Initial is 0 and GetDiamoend is 0, so progress starts at zero and GetMoeny is the
        // only reward that varies. Target is the amount the description asks for: 1 for one-off
        // steps like this first skill, 10000 for the first gold total (id 4), and up to 20000000
        // for id 46. Rewards mostly grow down the list but not strictly: id 48 pays 900, id 14
        // further down pays 1700, and id 9 right after it pays 1000.
        id = "1",
        Name = "学习新技能",
        Des = "学习第一个服务技能",
        Initial = 0,
        Target = 1,
        GetMoeny = 100,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "2",
        Name = "开门大吉",
        Des = "接收汽车维修厂，并完成第一单服务",
        Initial = 0,
        Target = 1,
        GetMoeny = 200,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "3",
        Name = "加速运转",
        Des = "观看1次广告",
        Initial = 0,
        Target = 1,
        GetMoeny = 300,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "4",
        Name = "第一桶金",
        Des = "累计赚取10000金币",
        Initial = 0,
        Target = 10000,
        GetMoeny = 400,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "5",
        Name = "再接再厉",
        Des = "完成30单服务",
        Initial = 0,
        Target = 30,
        GetMoeny = 500,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "6",
        Name = "小有名望",
        Des = "声望达到50",
        Initial = 0,
        Target = 50,
        GetMoeny = 600,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "7",
        Name = "慕名而来",
        Des = "汽修厂解锁1辆新车",
        Initial = 0,
        Target = 1,
        GetMoeny = 700,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "8",
        Name = "爆米花时间",
        Des = "累计观看5次激励视频",
        Initial = 0,
        Target = 5,
        GetMoeny = 800,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "48",
        Name = "探索达人",
        Des = "钻石探宝成功闯至第6关",
        Initial = 0,
        Target = 6,
        GetMoeny = 900,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "52",
        Name = "幸运女神",
        Des = "玩5次幸运转盘",
        Initial = 0,
        Target = 5,
        GetMoeny = 2000,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "51",
        Name = "消费！",
        Des = "在钻石商店任意购买一个加成",
        Initial = 0,
        Target = 1,
        GetMoeny = 2500,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "14",
        Name = "维修小达人",
        Des = "维修20辆汽车",
        Initial = 0,
        Target = 20,
        GetMoeny = 1700,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "9",
        Name = "零四比赛",
        Des = "完成“零四比赛”引导",
        Initial = 0,
        Target = 1,
        GetMoeny = 1000,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "67",
        Name = "更多车辆",
        Des = "图鉴内累计解锁7辆车",
        Initial = 0,
        Target = 7,
        GetMoeny = 1200,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "10",
        Name = "名至所归",
        Des = "声望达到550",
        Initial = 0,
        Target = 550,
        GetMoeny = 1100,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "65",
        Name = "超神速度",
        Des = "挑战赛累计胜利15次！",
        Initial = 0,
        Target = 15,
        GetMoeny = 1100,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "34",
        Name = "速度之王",
        Des = "在赛车玩法中，累计获得20次对局胜利",
        Initial = 0,
        Target = 20,
        GetMoeny = 1200,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "11",
        Name = "第一个冠军",
        Des = "获得“零四锦标赛”冠军",
        Initial = 0,
        Target = 1,
        GetMoeny = 1300,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "58",
        Name = "拉萨站冠军！",
        Des = "获得超级城市赛拉萨站冠军",
        Initial = 0,
        Target = 1,
        GetMoeny = 1400,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "13",
        Name = "助人为乐",
        Des = "帮助“自驾游车队”1次，解决他们的麻烦",
        Initial = 0,
        Target = 1,
        GetMoeny = 1600,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "15",
        Name = "生意兴隆",
        Des = "累计赚取1000000金币",
        Initial = 0,
        Target = 1000000,
        GetMoeny = 1800,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "16",
        Name = "名声在外",
        Des = "汽修厂解锁5辆新车",
        Initial = 0,
        Target = 5,
        GetMoeny = 1900,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "17",
        Name = "最佳状态",
        Des = "在赛车场累计维修了7次赛车",
        Initial = 0,
        Target = 7,
        GetMoeny = 2100,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "49",
        Name = "探索高手",
        Des = "钻石探宝成功闯至第10关",
        Initial = 0,
        Target = 10,
        GetMoeny = 2700,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "18",
        Name = "名扬四方",
        Des = "声望值达到700",
        Initial = 0,
        Target = 700,
        GetMoeny = 2300,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "19",
        Name = "钻石！",
        Des = "累计获取100钻石",
        Initial = 0,
        Target = 100,
        GetMoeny = 2400,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "20",
        Name = "丰富的服务",
        Des = "洗护车间累计解锁2个专业技能",
        Initial = 0,
        Target = 2,
        GetMoeny = 2600,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "50",
        Name = "探索之神",
        Des = "钻石探宝成功闯至第13关",
        Initial = 0,
        Target = 13,
        GetMoeny = 2200,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "53",
        Name = "幸运女神",
        Des = "玩10次幸运转盘",
        Initial = 0,
        Target = 10,
        GetMoeny = 3300,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "21",
        Name = "超级休闲玩家",
        Des = "累计观看17次广告激励视频",
        Initial = 0,
        Target = 17,
        GetMoeny = 2800,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "66",
        Name = "超神速度",
        Des = "挑战赛累计胜利30次！",
        Initial = 0,
        Target = 30,
        GetMoeny = 2900,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "23",
        Name = "维修达人",
        Des = "维修车间维修100辆车",
        Initial = 0,
        Target = 100,
        GetMoeny = 2900,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "24",
        Name = "洗护达人",
        Des = "洗护车间维修80辆车",
        Initial = 0,
        Target = 80,
        GetMoeny = 3000,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "25",
        Name = "出手大方",
        Des = "从二手车市场购买10辆二手车",
        Initial = 0,
        Target = 10,
        GetMoeny = 3100,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "26",
        Name = "卖车销冠",
        Des = "从二手车市场卖出10辆二手车",
        Initial = 0,
        Target = 10,
        GetMoeny = 3200,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "68",
        Name = "更多车辆",
        Des = "图鉴内累计解锁9辆车",
        Initial = 0,
        Target = 9,
        GetMoeny = 3300,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "27",
        Name = "名扬宇内",
        Des = "声望值达到1500",
        Initial = 0,
        Target = 1500,
        GetMoeny = 3400,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "28",
        Name = "熟练之路",
        Des = "解锁15个维修车间专业技能",
        Initial = 0,
        Target = 15,
        GetMoeny = 3500,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "30",
        Name = "致富之路",
        Des = "累计收取10次汽配中心的收入",
        Initial = 0,
        Target = 10,
        GetMoeny = 3700,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "31",
        Name = "副业收入",
        Des = "累计收取10次加油站的收入",
        Initial = 0,
        Target = 10,
        GetMoeny = 3800,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "33",
        Name = "钻石！",
        Des = "累计获取300钻石",
        Initial = 0,
        Target = 300,
        GetMoeny = 4000,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "59",
        Name = "成都站冠军！",
        Des = "获得超级城市赛成都站冠军",
        Initial = 0,
        Target = 1,
        GetMoeny = 4100,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "63",
        Name = "速度之王",
        Des = "在赛车玩法中，累计获得50次对局胜利",
        Initial = 0,
        Target = 50,
        GetMoeny = 4200,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "36",
        Name = "土豪",
        Des = "累积赚取2000000金币",
        Initial = 0,
        Target = 2000000,
        GetMoeny = 4400,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "37",
        Name = "喷漆达人",
        Des = "喷漆车间维修100辆车",
        Initial = 0,
        Target = 100,
        GetMoeny = 4500,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "38",
        Name = "测试达人",
        Des = "性能测试维修100辆车",
        Initial = 0,
        Target = 100,
        GetMoeny = 4600,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "54",
        Name = "幸运女神",
        Des = "玩20次幸运转盘",
        Initial = 0,
        Target = 20,
        GetMoeny = 4700,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "44",
        Name = "生意兴隆",
        Des = "累计赚取5000000金币",
        Initial = 0,
        Target = 5000000,
        GetMoeny = 4800,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "60",
        Name = "香港站冠军！",
        Des = "获得超级城市赛香港站冠军",
        Initial = 0,
        Target = 1,
        GetMoeny = 5000,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "40",
        Name = "维修老手",
        Des = "维修车间维修500辆车",
        Initial = 0,
        Target = 500,
        GetMoeny = 5100,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "41",
        Name = "洗车老手",
        Des = "洗护车间维修400辆车",
        Initial = 0,
        Target = 400,
        GetMoeny = 5200,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "64",
        Name = "速度之王",
        Des = "在赛车玩法中，累计获得80次对局胜利",
        Initial = 0,
        Target = 80,
        GetMoeny = 4900,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "56",
        Name = "收车之王",
        Des = "从二手车市场购买50辆二手车",
        Initial = 0,
        Target = 50,
        GetMoeny = 5300,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "57",
        Name = "卖车大亨",
        Des = "从二手车市场卖出50辆二手车",
        Initial = 0,
        Target = 50,
        GetMoeny = 5400,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "47",
        Name = "钻石！",
        Des = "累计获取500钻石",
        Initial = 0,
        Target = 500,
        GetMoeny = 5500,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "42",
        Name = "广告时间",
        Des = "累计观看50次广告激励视频",
        Initial = 0,
        Target = 50,
        GetMoeny = 5600,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "43",
        Name = "喷漆大卖",
        Des = "喷漆车间累计解锁3个专业技能",
        Initial = 0,
        Target = 3,
        GetMoeny = 5700,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "45",
        Name = "生意兴隆",
        Des = "累计赚取10000000金币",
        Initial = 0,
        Target = 10000000,
        GetMoeny = 5800,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "55",
        Name = "钻石！",
        Des = "累计获取1000钻石",
        Initial = 0,
        Target = 1000,
        GetMoeny = 5900,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "46",
        Name = "生意兴隆",
        Des = "累计赚取20000000金币",
        Initial = 0,
        Target = 20000000,
        GetMoeny = 6000,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "61",
        Name = "上海站冠军！",
        Des = "获得超级城市赛上海站冠军",
        Initial = 0,
        Target = 1,
        GetMoeny = 6100,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "39",
        Name = "从未败北",
        Des = "在赛车玩法中，累计获得100次对局胜利",
        Initial = 0,
        Target = 100,
        GetMoeny = 6200,
        GetDiamoend = 0,
        PicName = ""
        },
        new MissionConfig(){
        id = "62",
        Name = "北京站冠军！",
        Des = "获得超级城市赛北京站冠军",
        Initial = 0,
        Target = 1,
        GetMoeny = 6300,
        GetDiamoend = 0,
        PicName = ""
        },
        };
}
