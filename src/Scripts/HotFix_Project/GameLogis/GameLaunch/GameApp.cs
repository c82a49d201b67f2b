/*
 * Bootstraps the game: Awake registers a static instance, adds a UI manager, fills a list of asset
 * bundle names and starts a coroutine that loads each bundle through ResMgr, waits for config
 * tables, adds the guide and sound managers, then plays music, shows the main UI and attaches
 * GameMgr to a root object. Progress goes to a loading UI at each stage. The two switch methods
 * stop music, set a loading state and run a scene-load coroutine through ILRuntimeWrapper that
 * holds scene activation until a 0-100 counter fills. Destroying the component saves game data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HotFix_Project
{
    public class GameApp : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; later instances don't replace it.
        /// </summary>
        public static GameApp Instance;

        private List<string> assets = new List<string>();
        /// <summary>
        /// Counts finished bundles and is never reset, so the bar stays accurate only if LoadRes
        /// runs once per instance.
        /// </summary>
        private int loadProgress;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this);
            }
            //开始游戏
            gameObject.AddComponent<UIMgr>();

            // InitGame must run before the coroutine, because LoadRes iterates the list it fills.
            InitGame();
            StartCoroutine(IE_StartGame());

        }

        private void InitGame()
        {
            assets = new List<string>()
            {
                "sprite.assetbundle",
                "fonts.assetbundle",
                "animation.assetbundle",
                "effects.assetbundle",
                "excels.assetbundle",
                "gui.assetbundle",
                "guinew.assetbundle",
                "sounds.assetbundle",
                "gameprefabs.assetbundle",
                "materials.assetbundle",
                "hotfixres/ui/homeui_prefab.assetbundle",

            };
        }

        /// <summary>
        /// The order matters: EnterGameScene uses SoundMgr, which Init adds.
        /// </summary>
        IEnumerator IE_StartGame()
        {
            yield return LoadRes();

            yield return Init();

            EnterGameScene();
        }

        IEnumerator LoadRes()
        {
            //加载界面
            UIMgr.Instance.loadingUI.SetLoadingText("加载中...");

            for (int i = 0; i < assets.Count; i++)
            {
                // Each bundle load is awaited before the next begins, so bundles load one after
                // another.
                yield return UnitySingleton<ResMgr>.Instance.IE_LoadAssetBundleAsync(assets[i]);
                loadProgress++;
                // For example, after 3 of the 11 bundles, p = 3/11 ≈ 0.27.
                float p = (float)loadProgress / (float)assets.Count;
                UIMgr.Instance.loadingUI.SetProgress(p);
            }
        }


        private void OnDestroy()
        {
            GameDataMgr.Instance.SaveGame();
        }

        IEnumerator Init()
        {
            GameDataMgr.Instance.LoadConfigs();
            LanMgr.Instance.Init();
            GameLaunch.Instance.loadingUI.SetLoadingText("加载中...");

            //加载配置表
            while (GameDataMgr.Instance.configCount < GameDataMgr.Instance.configTotal)
            {
                
                // Polls once per frame until GameDataMgr counts every config, for example 4 of 8
                // gives 0.5. If configCount already equals configTotal, the loop is skipped.
                float p = (float)GameDataMgr.Instance.configCount / (float)GameDataMgr.Instance.configTotal;
                GameLaunch.Instance.loadingUI.SetProgress(p);
                yield return null;
            }
            // Sets the final value after the loop ends, so the bar shows the completed ratio.
            float p2 = (float)GameDataMgr.Instance.configCount / (float)GameDataMgr.Instance.configTotal;
            GameLaunch.Instance.loadingUI.SetProgress(p2);

            GameLaunch.Instance.loadingUI.SetLoadingText("正在进入游戏...");
            // Waiting one frame lets the new text render before the managers are added.
            yield return null;

            //全局唯一新手引导管理器
            if (GuideMgr.Instance == null && GameDataMgr.Instance.playerData.guideData.HasGuide())
            {
                // The guide manager is added only when none exists and the player's guide data
                // still reports a guide.
                gameObject.AddComponent<GuideMgr>();
            }
            gameObject.AddComponent<SoundMgr>();
        }

        private void EnterGameScene()
        {
            //播放背景音乐
            SoundMgr.Instance.PlayMusic("Sounds/Music01.mp3");

            UIMgr.Instance.MainUI();
            GameObject gameRoot = GameObject.Find("GameRoot");
            // Reuses a GameRoot already in the scene, otherwise creates one.
            if (gameRoot == null)
                gameRoot = new GameObject("GameRoot");
            gameRoot.AddComponent<GameMgr>();
        }



        /// <summary>
        /// 切换场景
        /// </summary>
        public void SwitchMainScene()
        {
            SoundMgr.Instance.StopMuisc();
            GameDataMgr.Instance.gameState = GameState.LOADING;
            UIMgr.Instance.loadingUI.OnShowOrHideHealthTips(false);
            UIMgr.Instance.loadingUI.SetLoadingText("加载中...");

            // Runs on ILRuntimeWrapper rather than on this component's own StartCoroutine.
            ILRuntimeWrapper.Instance.DoCoroutine(LoadMainScene());
        }

        IEnumerator LoadMainScene()
        {
            yield return new WaitForEndOfFrame();
            int porgress = 0;
            int targetProgress = 0;
            var op = SceneManager.LoadSceneAsync("MainScene");
            // While activation is held back, Unity stops reporting load progress at 0.9, which is
            // the exit condition of the loop below.
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                // The shown value climbs one percent per frame toward the real value, e.g.
                // op.progress 0.45 makes it step up to 45.
                targetProgress = (int)(op.progress * 100);
                while (porgress < targetProgress)
                {
                    porgress += 1;
                    UIMgr.Instance.loadingUI.SetProgress(porgress/100f);
                    yield return new WaitForEndOfFrame();
                }
                yield return null;
            }

            // Once loading reaches 0.9, the counter is filled to 100 before the scene is allowed
            // to activate.
            targetProgress = 100;
            while (porgress < targetProgress)
            {
                porgress += 1;
                UIMgr.Instance.loadingUI.SetProgress(porgress / 100f);
                yield return new WaitForEndOfFrame();
            }
            op.allowSceneActivation = true;
            // Waits for activation to finish before setting up objects in the new scene.
            yield return op;
            EnterGameScene();

        }

        /// <summary>
        /// 切换场景
        /// </summary>
        public void SwitchScene()
        {
            SoundMgr.Instance.StopMuisc();
            GameDataMgr.Instance.gameState = GameState.LOADING;
            // Stops the coroutines running on the wrapper before the racing load starts.
            ILRuntimeWrapper.Instance.IStopAllCoroutine();
            UIMgr.Instance.loadingUI.OnShowOrHideHealthTips(false);
            UIMgr.Instance.loadingUI.SetLoadingText("加载中...");
            // Resets the bar so the racing load starts from zero.
            UIMgr.Instance.loadingUI.SetProgress(0);
            ILRuntimeWrapper.Instance.DoCoroutine(LoadRacingScene());
        }

        //开始赛车（动画存档）
        IEnumerator LoadRacingScene()
        {
            yield return new WaitForEndOfFrame();
            //存档
            GameDataMgr.Instance.SaveGame();
            int porgress = 0;
            int targetProgress = 0;
            var op = SceneManager.LoadSceneAsync("RacingTrackScene");
            op.allowSceneActivation = false;
            while (op.progress < 0.9f)
            {
                targetProgress = (int)(op.progress * 100);
                while (porgress < targetProgress)
                {
                    porgress += 1;
                    UIMgr.Instance.loadingUI.SetProgress(porgress/100f);
                    yield return new WaitForEndOfFrame();
                }
                yield return null;
             }

            targetProgress = 100;
            while (porgress < targetProgress)
            {
                porgress += 1;
                UIMgr.Instance.loadingUI.SetProgress(porgress/100f);
                yield return new WaitForEndOfFrame();
            }
            op.allowSceneActivation = true;
            yield return op;
            EnterRacingScene();
        }

        void EnterRacingScene()
        {
            SoundMgr.Instance.PlayMusic("Sounds/RacingMusic.mp3");

            UIMgr.Instance.RacingUI();
            // Looks up an existing root by name and creates one only if the lookup returns null.
            GameObject rocingRoot = GameObject.Find("RocingRoot");
            if (rocingRoot == null)
                rocingRoot = new GameObject("RacingRoot");
            rocingRoot.AddComponent<RacingMgr>();
        }
    }

}
