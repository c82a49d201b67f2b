/*
 * Builds and manages the UI layer tree under a scene canvas and opens, finds and removes views in
 * it. Init marks the first "Canvas" and "UI_Camera" as persistent and renames them. After that,
 * MainUI and RacingUI look up "Canvas" again, create the layer containers on it, then build the
 * home or racing HUD. Views are loaded from ResMgr's asset cache, instantiated and parented to a
 * layer. Later lookups by name depend on that naming. AwardAnim drives the reward fly-in effect
 * toward whichever HUD homeUIBase returns, then saves the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace HotFix_Project
{
    /// <summary>
    /// Singleton component reached through Instance. The layer fields below are created on demand
    /// by CreateUIContent and reused while the objects they point to are still alive.
    /// </summary>
    public class UIMgr : MonoBehaviour
    {
        public GameObject canvas;
        public MainCameraController cameraController;

        public static UIMgr Instance;

        public GameObject UIContent;

        public GameObject UIItemContent;

        public GameObject TopContent;

        public GameObject HomeUIContent;

        public GameObject UIEffectContent;

        public GameObject OffLineContent;

        public GameObject UIGuildContent;

        public HomeUI_UICtrl homeUI;
        public Home_RacingUI_UICtrl racingHomeUI;
        GameObject mask;

        LoadingUI _loadingUI;

        private void Awake()
        {
            // The first instance wins. A later one destroys only this component, not its
            // GameObject, and returns before fetching the camera controller.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this);
                return;
            }

            cameraController = gameObject.GetComponent<MainCameraController>();
        }
        public void Init()
        {
            // GameObject.Find throws here if no object named "Canvas" or "UI_Camera" is active.
            // The rename means later Find("Canvas") calls in MainUI and RacingUI return a canvas
            // from the newly loaded scene, not this persistent one.
            GameObject _canvas = GameObject.Find("Canvas");
            _canvas.name = "UI_CanvasNotDestroy";
            GameObject _camera = GameObject.Find("UI_Camera");
            _camera.name = "UI_CameraNotDestroy";
            canvas = _canvas;
            DontDestroyOnLoad(canvas);
            DontDestroyOnLoad(_camera);
        }

        /// <summary>
        /// Each layer is created only if its field is null. Unity's == null is also true for
        /// destroyed objects, so layers wiped by RemoveAllViews or by a scene unload are rebuilt.
        /// Every layer copies the canvas RectTransform's sizeDelta and is parented with
        /// worldPositionStays false, so it keeps its local layout.
        /// </summary>
        private void CreateUIContent()
        {
            if (HomeUIContent == null)
            {
                // 主页面显示区域
                HomeUIContent = new GameObject("HomeUIContent");
                HomeUIContent.transform.SetParent(canvas.transform, false);
                RectTransform rt1 = HomeUIContent.AddComponent<RectTransform>();
                rt1.localScale = Vector3.one;
                rt1.localPosition = Vector3.zero;
                rt1.sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            }

            if (UIContent == null)
            {
                // 界面显示区域
                UIContent = new GameObject("UIContent");
                UIContent.transform.SetParent(canvas.transform, false);
                RectTransform rt1 = UIContent.AddComponent<RectTransform>();
                rt1.localScale = Vector3.one;
                rt1.localPosition = Vector3.zero;
                rt1.sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            }
            // Later siblings draw on top. On a fresh canvas the final order is UIItemContent, then
            // any existing children, then HomeUIContent, UIContent, TopContent, UIEffectContent,
            // UIGuildContent and OffLineContent. Reordering these calls changes which layer covers
            // which.
            UIContent.transform.SetAsLastSibling();

            if (UIItemContent == null)
            {
                // 界面元素显示区域
                UIItemContent = new GameObject("UIItemContent");
                UIItemContent.transform.SetParent(canvas.transform, false);
                RectTransform rt2 = UIItemContent.AddComponent<RectTransform>();
                rt2.localScale = Vector3.one;
                rt2.localPosition = Vector3.zero;
                rt2.sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            }
            // Moving UIItemContent to the first sibling puts it behind everything, including
            // pre-existing children such as a loading image.
            UIItemContent.transform.SetAsFirstSibling();

            if (TopContent == null)
            {
                // 界面顶层显示区域
                TopContent = new GameObject("TopContent");
                TopContent.transform.SetParent(canvas.transform, false);
                RectTransform rt4 = TopContent.AddComponent<RectTransform>();
                rt4.localScale = Vector3.one;
                rt4.localPosition = Vector3.zero;
                rt4.sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            }
            // Set last after UIContent, so TopContent stays above normal views. The three
            // containers created after it are appended in creation order above it.
            TopContent.transform.SetAsLastSibling();

            if (UIEffectContent == null)
            {
                // 界面特效显示区域
                UIEffectContent = new GameObject("UIEffectContent");
                UIEffectContent.transform.SetParent(canvas.transform, false);
                RectTransform rt5 = UIEffectContent.AddComponent<RectTransform>();
                rt5.localScale = Vector3.one;
                rt5.localPosition = Vector3.zero;
                rt5.sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            }

            if (UIGuildContent == null)
            {
                // 界面提示区域
                UIGuildContent = new GameObject("UIGuildContent");
                UIGuildContent.transform.SetParent(canvas.transform, false);
                RectTransform rt6 = UIGuildContent.AddComponent<RectTransform>();
                rt6.localScale = Vector3.one;
                rt6.localPosition = Vector3.zero;
                rt6.sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            }

            if (OffLineContent == null)
            {
                // 离线显示区域
                OffLineContent = new GameObject("OffLineContent");
                OffLineContent.transform.SetParent(canvas.transform, false);
                RectTransform rt3 = OffLineContent.AddComponent<RectTransform>();
                rt3.localScale = Vector3.one;
                rt3.localPosition = Vector3.zero;
                rt3.sizeDelta = canvas.GetComponent<RectTransform>().sizeDelta;
            }
        }

        /// <summary>
        /// The canvas is re-fetched by name on every call, so this must run after the scene's
        /// "Canvas" exists. If it doesn't, CreateUIContent fails on canvas.transform.
        /// </summary>
        public void MainUI()
        {
            canvas = GameObject.Find("Canvas");
            CreateUIContent();
            IE_CreateUI();
        }

        public void RacingUI()
        {
            canvas = GameObject.Find("Canvas");
            CreateUIContent();
            // The HUD build and the cleanup of "InitImage" are handed to GameUtils.DelayCall with
            // a delay argument of 0 rather than run inline. "InitImage" is first raised above all
            // layers, then destroyed by a second DelayCall with 0.3f.
            GameUtils.DelayCall(() =>
            {
                ShowRacingHomeUI();
                Transform loadingTrans = canvas.transform.Find("InitImage");
                if (loadingTrans != null)
                {
                    loadingTrans.SetAsLastSibling();
                    GameUtils.DelayCall(() =>
                    {
                        GameObject.Destroy(canvas.transform.Find("InitImage").gameObject);
                    }, 0.3f);
                }
            }, 0);
        }

        /// <summary>
        /// 初始化ui相关
        /// </summary>
        public void IE_CreateUI()
        {
            // The guide's isStart flag is passed as isShow. When false, a newly built home UI
            // starts hidden.
            ShowHomeUI(GameDataMgr.Instance.playerData.guideData.isStart);

            GameUtils.DelayCall(() =>
            {
                if (canvas.transform.Find("Loading") != null)
                {
                    GameObject.Destroy(canvas.transform.Find("Loading").gameObject);
                }

                // The cached loading screen is closed only if one was resolved earlier through the
                // loadingUI property. A "Loading" child of the canvas is destroyed separately.
                if (_loadingUI != null && _loadingUI.gameObject != null)
                {
                    _loadingUI.Close();
                }
            }, 0f);
        }

        // 显示划入视图
        public GameObject ShowUIView(string name, GameObject parent = null)
        {
            // For example, name "ShopUI" loads "GUI/ShopUI.prefab".
            string path = "GUI/" + name + ".prefab";
            GameObject gui = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>(path);
            var uigo = GameObject.Instantiate(gui) as GameObject;
            // Resetting the name drops Unity's "(Clone)" suffix. HasUI and RemoveUIView match
            // views by the bare prefab name.
            uigo.name = gui.name;
            // Views go to the UIContent layer unless a parent is given.
            if (parent == null)
                parent = UIContent;
            uigo.transform.SetParent(parent.transform, false);
            return uigo;
        }

        // 显示划入视图
        public GameObject ShowUIViewNew(string name, GameObject parent = null)
        {
            // Same as ShowUIView, but loads from the "GUINew/" folder.
            string path = "GUINew/" + name + ".prefab";
            GameObject gui = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>(path);
            var uigo = GameObject.Instantiate(gui) as GameObject;
            uigo.name = gui.name;
            if (parent == null)
                parent = UIContent;
            uigo.transform.SetParent(parent.transform, false);
            return uigo;
        }

        public bool HasUI(string name)
        {
            // Only direct children of UIContent are checked. Views opened with another parent,
            // such as ShowTips on the canvas or views under TopContent, are not found.
            foreach (Transform item in UIContent.transform)
            {
                if (item.name == name)
                    return true;
            }
            return false;
        }

        public GameObject Guide()
        {
            GameObject gui = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUI/GuideCtrl.prefab");
            // The guide is not renamed, so it keeps the "(Clone)" suffix. It sits under
            // UIGuildContent, which HasUI and RemoveUIView do not search.
            var uigo = GameObject.Instantiate(gui, UIGuildContent.transform) as GameObject;
            uigo.transform.SetAsLastSibling();
            return uigo;
        }

        // 移除划入视图
        public void RemoveUIView(string name)
        {
            // Removes any path prefix. "GUI/ShopUI" becomes "ShopUI", but "/ShopUI" is left as is
            // because index must be above 0.
            int index = name.LastIndexOf("/");
            if (index > 0)
                name = name.Substring(index + 1);
            // Direct children of the canvas are checked first, then UIContent. DestroyImmediate
            // removes the view at once, so a HasUI call right after returns false.
            Transform mainUI = canvas.transform.Find(name);
            if (mainUI == null && UIContent != null)
                mainUI = UIContent.transform.Find(name);
            if (mainUI)
            {
                GameObject.DestroyImmediate(mainUI.gameObject);
            }
        }

        // 移除所有划入视图
        public void RemoveAllViews()
        {
            // Children are copied out first because destroying them while iterating
            // canvas.transform would change the collection being walked. This also destroys the
            // layer containers and HUDs. The next CreateUIContent or ShowHomeUI call rebuilds them
            // because their fields then compare equal to null.
            List<Transform> going = new List<Transform>();
            foreach (Transform item in canvas.transform)
            {
                going.Add(item);
            }
            for (int i = 0; i < going.Count; i++)
            {
                GameObject.DestroyImmediate(going[i].gameObject);
            }
        }

        public void ShowTips(string str, float hideTime = -1)
        {
            // Tips are parented to the canvas itself, above all layers created so far.
            // RemoveUIView("TipsUI") can still find them there.
            GameObject obj = ShowUIView("TipsUI", canvas);
            TipsUI_UICtrl tipsCtrl = obj.AddComponent<TipsUI_UICtrl>();
            tipsCtrl.ShowTips(str, hideTime);
        }
        #region 比赛
        public void OnRaceStart()
        {
            // Scaling to zero hides the item layer without deactivating it, so its objects and
            // scripts keep running during a race.
            UIItemContent.transform.localScale = Vector3.zero;
        }

        public void OnRaceEnd()
        {
            UIItemContent.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 点击在UI上
        /// </summary>
        /// <param name="screenPosition"></param>
        /// <returns></returns>
        public bool IsPointerOverUIObject(Vector2 screenPosition)
        {
            //实例化点击事件
            PointerEventData eventDataCurrentPosition = new PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            //将点击位置的屏幕坐标赋值给点击事件
            eventDataCurrentPosition.position = screenPosition;

            // Only this canvas's GraphicRaycaster is queried, so UI on other canvases is ignored.
            // The lookup throws if the canvas has no raycaster.
            GraphicRaycaster uiRaycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();

            //向点击处发射射线
            List<RaycastResult> results = new List<RaycastResult>();
            uiRaycaster.Raycast(eventDataCurrentPosition, results);

            // Any hit counts, whatever graphic was struck.
            return results.Count > 0;
        }
        #endregion

        public void ShowHomeUI(bool isShow = true)
        {
            // The first call builds the HUD under HomeUIContent and applies isShow. Later calls
            // always call ShowUI and ignore isShow.
            if (homeUI == null)
            {
                string path = "HotfixRes/UI/HomeUI.prefab";
                GameObject gui = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>(path);
                GameObject goHomeUI = Instantiate(gui, HomeUIContent.transform);
                homeUI = goHomeUI.AddComponent<HomeUI_UICtrl>();
                if (!isShow)
                {
                    homeUI.gameObject.SetActive(false);
                    // The top bar is hidden separately from the root, so showing the root later
                    // does not by itself bring the top bar back.
                    homeUI.topGo.SetActive(false);
                }
            }
            else
            {
                homeUI.ShowUI();
            }
        }

        public void ShowRacingHomeUI()
        {
            if (racingHomeUI == null)
            {
                string path = "GUI/UIItem/Racing_UITop.prefab";
                GameObject gui = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>(path);
                GameObject goHomeUI = Instantiate(gui, TopContent.transform);
                racingHomeUI = goHomeUI.AddComponent<Home_RacingUI_UICtrl>();
                // RacingMainUI is created only with the first racing top bar and goes under
                // UIContent. Later calls only re-show the top bar.
                GameObject g = ShowUIViewNew("RacingMainUI");
                RacingMain_UICtrl racingMain = g.AddComponent<RacingMain_UICtrl>();
                racingMain.Init(false);
            }
            else
            {
                racingHomeUI.ShowUI();
            }
        }

        public void HideRacingHomeUI()
        {
            if (racingHomeUI != null)
            {
                racingHomeUI.HideUI();
            }
        }

        // 删除Loadingtext
        public void LoadComplete()
        {
            // The path is resolved against whichever object is currently named "Canvas". After
            // Init has renamed the persistent canvas, that is the scene's canvas.
            Destroy(GameObject.Find("Canvas/Image/Text"));
        }

        /// <summary>
        /// 显示屏蔽遮罩
        /// </summary>
        public void ShowMask()
        {
            if (mask == null)
            {
                // The mask is created once under UIEffectContent and reused. HideMask only
                // deactivates it.
                mask = Instance.ShowUIView("UIMask", UIEffectContent);
            }
            else
            {
                if (!mask.activeSelf)
                {
                    mask.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 隐藏屏蔽遮罩
        /// </summary>
        public void HideMask()
        {
            if (mask != null)
            {
                mask.SetActive(false);
            }
        }

        public HomeUIBase homeUIBase
        {
            get
            {
                // The racing HUD wins whenever it exists, even while a home HUD also exists.
                if (Instance.racingHomeUI != null) return Instance.racingHomeUI;
                return Instance.homeUI;
            }
        }

        /// <summary>
        /// Each case asks the HUD to animate its counter and return the on-screen point the
        /// particles fly to, and picks the icon sprite. All eight AWARD_TYPE values have a case, so
        /// endPos and path are always set. Money is converted with NumToList because the HUD's
        /// money animation takes a list.
        /// </summary>
        public void AwardAnim(AWARD_TYPE type, long num, Vector3 startPos, int particlNum = 15)
        {
            HomeUIBase _homeUIBase = Instance.homeUIBase;
            Vector3 endPos = Vector3.zero;
            string path = "";
            switch (type)
            {
                case AWARD_TYPE.HONOR:
                    endPos = _homeUIBase.HonorTextAnim(num);
                    path = "Sprite/New/Icon/Honor.png";
                    break;
                case AWARD_TYPE.MONEY:
                    endPos = _homeUIBase.MoneyTextAnim(GameUtils.NumToList(num));
                    path = "Sprite/New/Icon/GoldSmall.png";
                    break;
                case AWARD_TYPE.POPULARITY:
                    endPos = _homeUIBase.PopularityTextAnim(num);
                    path = "Sprite/New/Icon/PopularityBig.png";
                    break;
                case AWARD_TYPE.PART_1:
                    endPos = _homeUIBase.Part_1TextAnim(num);
                    path = "Sprite/New/Part_1.png";
                    break;
                case AWARD_TYPE.PART_2:
                    endPos = _homeUIBase.Part_2TextAnim(num);
                    path = "Sprite/New/Part_2.png";
                    break;
                case AWARD_TYPE.PART_3:
                    endPos = _homeUIBase.Part_3TextAnim(num);
                    path = "Sprite/New/Part_3.png";
                    break;
                case AWARD_TYPE.TROPHY:
                    endPos = _homeUIBase.TrophyTextAnim(num);
                    path = "Sprite/New/Icon/Trophy.png";
                    break;
                case AWARD_TYPE.DIAMOND:
                    endPos = _homeUIBase.DiamondTextAnim(num);
                    path = "Sprite/New/Icon/Diamond.png";
                    break;
            }

            // Particles are spawned under UIEffectContent from startPos to the counter. The second
            // sound is passed to DelayCall with 0.8f after the first.
            DoTweenCtrl.Instance.ShowAwardEffect(startPos, endPos, Instance.UIEffectContent.transform, GameMgr.Instance.gamePool.GetSprite(path), particlNum, -1, null);
            SoundMgr.Instance.PlaySound("Sounds/ReceiveRewards.wav", false);
            GameUtils.DelayCall(() =>
            {
                SoundMgr.Instance.PlaySound("Sounds/Gold_Fly.wav", false);
            }, 0.8f);
            // Saving here assumes the reward has already been added to player data before this
            // call.
            GameDataMgr.Instance.SaveGame();
        }

        /// <summary>
        /// Mirror of the long overload for list-form amounts. Money is passed through as is, and
        /// every other type is collapsed with ListToNum. Its default particle count is 20 instead
        /// of 15.
        /// </summary>
        public void AwardAnim(AWARD_TYPE type, List<int> num, Vector3 startPos, int particlNum = 20)
        {
            HomeUIBase _homeUIBase = Instance.homeUIBase;
            Vector3 endPos = Vector3.zero;
            string path = "";
            switch (type)
            {
                case AWARD_TYPE.HONOR:
                    endPos = _homeUIBase.HonorTextAnim(GameUtils.ListToNum(num));
                    path = "Sprite/New/Icon/Honor.png";
                    break;
                case AWARD_TYPE.MONEY:
                    endPos = _homeUIBase.MoneyTextAnim(num);
                    path = "Sprite/New/Icon/GoldSmall.png";
                    break;
                case AWARD_TYPE.POPULARITY:
                    endPos = _homeUIBase.PopularityTextAnim(GameUtils.ListToNum(num));
                    path = "Sprite/New/Icon/PopularityBig.png";
                    break;
                case AWARD_TYPE.PART_1:
                    endPos = _homeUIBase.Part_1TextAnim(GameUtils.ListToNum(num));
                    path = "Sprite/New/Part_1.png";
                    break;
                case AWARD_TYPE.PART_2:
                    endPos = _homeUIBase.Part_2TextAnim(GameUtils.ListToNum(num));
                    path = "Sprite/New/Part_2.png";
                    break;
                case AWARD_TYPE.PART_3:
                    endPos = _homeUIBase.Part_3TextAnim(GameUtils.ListToNum(num));
                    path = "Sprite/New/Part_3.png";
                    break;
                case AWARD_TYPE.TROPHY:
                    endPos = _homeUIBase.TrophyTextAnim(GameUtils.ListToNum(num));
                    path = "Sprite/New/Icon/Trophy.png";
                    break;
                case AWARD_TYPE.DIAMOND:
                    endPos = _homeUIBase.DiamondTextAnim(GameUtils.ListToNum(num));
                    path = "Sprite/New/Icon/Diamond.png";
                    break;
            }

            DoTweenCtrl.Instance.ShowAwardEffect(startPos, endPos, Instance.UIEffectContent.transform, GameMgr.Instance.gamePool.GetSprite(path), particlNum, -1, null);
            SoundMgr.Instance.PlaySound("Sounds/ReceiveRewards.wav", false);
            GameUtils.DelayCall(() =>
            {
                SoundMgr.Instance.PlaySound("Sounds/Gold_Fly.wav", false);
            }, 0.8f);
            GameDataMgr.Instance.SaveGame();
        }

        public LoadingUI loadingUI
        {
            get
            {
                // Resolution order is the cached instance, then GameLaunch's loading UI, then a
                // new one from "GUI/Loading.prefab" under the current canvas. The result is cached
                // for IE_CreateUI to close.
                if (_loadingUI == null || _loadingUI.gameObject == null)
                {
                    _loadingUI = GameLaunch.Instance.loadingUI;
                    if (_loadingUI == null || _loadingUI.gameObject == null)
                    {
                        _loadingUI = GameObject.Instantiate(UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUI/Loading.prefab"), canvas.transform).GetComponent<LoadingUI>();
                    }
                }
                return _loadingUI;
            }
        }
    }
}
