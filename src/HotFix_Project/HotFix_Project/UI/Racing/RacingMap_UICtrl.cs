/*
 * Shows the super city racing map of five cities. Each city is drawn as completed, open or locked
 * by comparing its position with the saved `superCityRacingData.cityIndex`. `Awake` wires the
 * close and start buttons, paints every city state once through `Init` and plays the button sound.
 * The close button returns to the main racing view. The start button opens the match view driven
 * by `SuperCityRacing_UICtrl`. Both handlers close this view before opening the next one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class RacingMap_UICtrl : UICtrl
    {
        private Button closeBtn;
        private Button startGameBtn;

        public override void Awake()
        {
            base.Awake();

            closeBtn = view["Content/CloseButton"].GetComponent<Button>();
            startGameBtn = view["Content/StartButton"].GetComponent<Button>();

            closeBtn.onClick.AddListener(M_Close);
            startGameBtn.onClick.AddListener(OnStartGame);

            // City states are painted only here, once per `Awake`. The view does not update them
            // if the saved progress changes while it stays open.
            Init();

            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            closeBtn.onClick.RemoveAllListeners();
            startGameBtn.onClick.RemoveAllListeners();
        }

        void M_Close()
        {
            Close();

            // Returns to the main racing view and passes false to its `Init`, the same call
            // `SelectRacing_UICtrl.M_Close` makes.
            RacingMain_UICtrl racingMain = UIMgr.Instance.ShowUIViewNew("RacingMainUI").AddComponent<RacingMain_UICtrl>();
            racingMain.Init(false);
        }

        void OnStartGame()
        {
            Close();
            SuperCityRacing_UICtrl superCityRacing = UIMgr.Instance.ShowUIViewNew("RacingMatchUI").AddComponent<SuperCityRacing_UICtrl>();
        }

        /// <summary>
        /// Each city appears twice: as a node on the map and as a node on the progress bar. Both
        /// nodes get the same state sprite. The progress node's own image comes from a per-city
        /// file such as `City_3_Open.png`. With `cityIndex` 2, cities 1 and 2 show complete, city 3
        /// shows open, and cities 4 and 5 show locked.
        /// </summary>
        private void Init()
        {
            Sprite lockSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/CityRacingLocked.png");
            Sprite openSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/CityRacingOpen.png");
            Sprite compSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Racing/CityRacingComplete.png");
            // The bound is fixed at five. The prefab must contain `City_1` to `City_5` under both
            // the Map and the Progress paths, because the names use the one-based `i + 1`.
            for (int i = 0; i < 5; i++)
            {
                GameObject Complete = view[string.Format("Content/Map/Citys/City_{0}/Complete", i + 1)];
                GameObject ProgressComplete = view[string.Format("Content/Progress/Citys/City_{0}/Complete", i + 1)];
                // `cityIndex` is compared with the zero-based `i`, so it counts the cities before
                // the open one. At 0, only the first city is open. At 5 or more, all five show
                // complete.
                if (i < GameDataMgr.Instance.superCityRacingData.cityIndex)
                {
                    view[string.Format("Content/Map/Citys/City_{0}", i + 1)].GetComponent<Image>().overrideSprite = compSprite;
                    // `Complete` markers are toggled only when their current state differs from
                    // the one wanted.
                    if (!Complete.activeSelf)
                        Complete.SetActive(true);
                    view[string.Format("Content/Progress/Citys/City_{0}", i + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/City_{0}_Complete.png", i + 1));
                    view[string.Format("Content/Progress/Citys/City_{0}/State", i + 1)].GetComponent<Image>().overrideSprite = compSprite;
                    if (!ProgressComplete.activeSelf)
                        ProgressComplete.SetActive(true);
                }
                else if (i == GameDataMgr.Instance.superCityRacingData.cityIndex)
                {
                    view[string.Format("Content/Map/Citys/City_{0}", i + 1)].GetComponent<Image>().overrideSprite = openSprite;
                    if (Complete.activeSelf)
                        Complete.SetActive(false);
                    view[string.Format("Content/Progress/Citys/City_{0}", i + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/City_{0}_Open.png", i + 1));
                    view[string.Format("Content/Progress/Citys/City_{0}/State", i + 1)].GetComponent<Image>().overrideSprite = openSprite; ;
                    if (ProgressComplete.activeSelf)
                        ProgressComplete.SetActive(false);
                }
                else
                {
                    view[string.Format("Content/Map/Citys/City_{0}", i + 1)].GetComponent<Image>().overrideSprite = lockSprite;
                    if (Complete.activeSelf)
                        Complete.SetActive(false);
                    view[string.Format("Content/Progress/Citys/City_{0}", i + 1)].GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Racing/City_{0}_Locked.png", i + 1));
                    view[string.Format("Content/Progress/Citys/City_{0}/State", i + 1)].GetComponent<Image>().overrideSprite = lockSprite;
                    if (ProgressComplete.activeSelf)
                        ProgressComplete.SetActive(false);
                }
            }
        }
    }
}
