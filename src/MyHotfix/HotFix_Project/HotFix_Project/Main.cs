/*
 * Init attaches GameApp to the scene's GameLaunch object and passes ILRuntimeWrapper the save and
 * back handlers.
 */
using UnityEngine;

namespace HotFix_Project
{
	public class Main
	{		
		public static void Init()
		{
			GameObject.Find("GameLaunch").AddComponent<GameApp>();

            UnitySingleton<ILRuntimeWrapper>.Instance.InitMainDelegat(SaveGame, BackGame);
		}

        public static void SaveGame()
        {
            GameDataMgr.Instance.SaveGame();
        }
        public static void BackGame()
        {
            // Skips the offline check when GameMgr has no instance.
            GameMgr.Instance?.CheckOffLine();
        }
    }
}
