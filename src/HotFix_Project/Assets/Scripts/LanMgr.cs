/*
 * Resolves text ids to localized strings. Init hands GetStr as a delegate to the LanProxy
 * component on the GameLaunch object, and GetStr reads the MultConfig record for the id and picks
 * the column for GameLaunch's current lanType.
 */
using System;
namespace HotFix_Project
{
    public class LanMgr
    {
        private static LanMgr _instance;
        /// <summary>
        /// Creates the instance on first access and returns that same one afterwards.
        /// </summary>
        public static LanMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LanMgr();
                }
                return _instance;
            }
        }
        public void Init()
        {
            GameLaunch.Instance.gameObject.GetComponent<LanProxy>().Init(GetStr);
        }

        //获得字符串
        public string GetStr(string id)
        {
            id = id.Trim();
            // Stays empty if lanType matches no case, so an unlisted language yields an empty
            // string rather than the id.
            string str = "";
            switch (GameLaunch.Instance.lanType)
            {
                case LanType.ChineseSimplified:
                    // A missing MultConfig record falls back to the trimmed id itself.
                    str = GameConfigDataBase.GetConfigData<MultConfig>(id) != null ? GameConfigDataBase.GetConfigData<MultConfig>(id).ChineseSimplified : id;
                    break;
                case LanType.English:
                    str = GameConfigDataBase.GetConfigData<MultConfig>(id) != null ? GameConfigDataBase.GetConfigData<MultConfig>(id).English : id;
                    break;
                case LanType.ChineseTraditional:
                    str = GameConfigDataBase.GetConfigData<MultConfig>(id) != null ? GameConfigDataBase.GetConfigData<MultConfig>(id).ChineseTraditional : id;
                    break;
                default:
                    break;
            }
            // Underscores mark line breaks, so "Hello_World" comes back as two lines.
            str = str.Replace("_", "\n");
            return str;
        }
    }
}
