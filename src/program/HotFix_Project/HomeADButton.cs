/*
 * Shows and hides a home-screen ad button on a 60-second timer, treating the button's active state
 * as shown or hidden. Check flips the state. Hiding releases the ad index back to the home UI;
 * showing takes a new index, sets the icon AD_{index+1} and hooks the click. While self-driving
 * runs, the timer counts all the time; otherwise it counts only while the button is hidden, so a
 * shown button waits for a click. A click opens the ad popup and, during self-driving, shows
 * another ad at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace HotFix_Project
{
    public class HomeADButton : MonoBehaviour
    {
        private float timer;
        private float checkTime;
        private bool _isCheck;
        private Button btn;
        private Animator anim;
        public int adIndex;

        private void Awake()
        {
            checkTime = 60;
            btn = transform.Find("GamesAD").GetComponent<Button>();
            anim = this.GetComponent<Animator>();
            _isCheck = GameDataMgr.Instance.playerData.guideData.isAD;
        }

        public bool IsCheck
        {
            get => _isCheck; set
            {
                _isCheck = value;
                // Clearing the flag resets the timer, so turning checking back on waits a full
                // checkTime.
                if (!_isCheck)
                    timer = 0;
            }
        }

        private void Update()
        {
            if (!_isCheck)
                return;

            if (UIMgr.Instance.homeUI.selfDrivingState == HomeUI_UICtrl.SelfDrivingState.RUNING)
            {
                timer += Time.deltaTime;
                if (timer >= checkTime)
                    Check();
            }
            else
            {
                if (btn.gameObject.activeSelf)
                    return;

                timer += Time.deltaTime;
                if (timer >= checkTime)
                    Check();
            }
        }

        private void Check()
        {
            timer = 0;
            // Listeners are cleared first so a reshown button never holds more than one OnBtnClick
            // handler.
            btn.onClick.RemoveAllListeners();

            if (btn.gameObject.activeSelf)
            {
                anim.Play("GamesAD_Close");
                UIMgr.Instance.homeUI.RemoveADIndex(adIndex);
            }
            else
            {
                anim.Play("GamesAD_Open");
                adIndex = UIMgr.Instance.homeUI.GetADIndex();
                // For example, index 0 loads AD_1.png.
                btn.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Icon/AD_{0}.png", adIndex + 1));
                btn.onClick.AddListener(OnBtnClick);
            }
        }

        private void OnBtnClick()
        {
            // The button is shown when clicked, so Check takes the hiding branch and releases the
            // index.
            Check();
            UIMgr.Instance.ShowUIViewNew("AD_PopupUI").AddComponent<AD_Popup_UICtrl>().Init(adIndex);
            UIMgr.Instance.homeUI.RemoveADIndex(adIndex);
            SoundMgr.Instance.PlaySound("Sounds/Button.wav", false);
            if (UIMgr.Instance.homeUI.selfDrivingState == HomeUI_UICtrl.SelfDrivingState.RUNING)
            {
                UIMgr.Instance.homeUI.OnSelfdrivingCheckADClick();
                anim.Play("GamesAD_Open");
                // Asks for an index with argument 3 and reshows the button straight away, without
                // waiting for the timer.
                adIndex = UIMgr.Instance.homeUI.GetADIndex(3);
                btn.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Icon/AD_{0}.png", adIndex + 1));
                btn.onClick.AddListener(OnBtnClick);
            }
        }

        public void SelfDrivingTime(int index)
        {
            btn.onClick.RemoveAllListeners();
            anim.Play("GamesAD_Open");
            adIndex = index;
            btn.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite(string.Format("Sprite/New/Icon/AD_{0}.png", adIndex + 1));
            btn.onClick.AddListener(OnBtnClick);
        }

        public void OnSelfdrivingOver()
        {
            // Restarts the count so the next toggle comes a full checkTime after self-driving
            // ends.
            timer = 0;
        }

        public void ShowADForGuide()
        {
            anim.Play("GamesAD_Open");
            // Shows a fixed icon without hooking a click listener or taking an index.
            btn.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/AD_2.png");
        }

        public void HideADForGuide()
        {
            anim.Play("GamesAD_Close");
        }
    }
}
