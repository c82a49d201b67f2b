/*
 * Runs the post-race reward card picker, with four face-down cards that only become clickable
 * after a short delay. Flipping a card rolls one to three distinct reward kinds (money or one of
 * three part types), shows them on the card face, and adds them to running totals kept per kind.
 * After the first flip the other cards offer an ad-gated second flip, and the bottom buttons
 * appear. Collecting, either plainly or doubled after an ad, plays award animations for every kind
 * rolled. It then closes the panel and signals the end of the race.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ChooseReward_UICtrl : UICtrl
    {
        /// <summary>
        /// Running totals per reward kind, indexed 0–4 and each in GameUtils list number form; each
        /// starts at {0} so GameUtils.Add has something to add to.
        /// </summary>
        List<List<int>> rewards;
        /// <summary>
        /// The reward kinds rolled so far, each listed once; GetReward grants only these.
        /// </summary>
        List<int> rewardIndex;
        List<Button> cardBtns;
        List<Button> cardAginBtn;
        Button adDoubleBtn;
        Button getBtn;
        bool isFlip;
        bool isAgingFlip;

        public override void Awake()
        {
            base.Awake();
            adDoubleBtn = view["Content/Bottom/ADButton"].GetComponent < Button>();
            getBtn = view["Content/Bottom/GetButton"].GetComponent<Button>();
            rewardIndex = new List<int>();
            rewards = new List<List<int>>()
            {
                new List<int>(){0},
                new List<int>(){0},
                new List<int>(){0},
                new List<int>(){0},
                new List<int>(){0}
            };
            cardBtns = new List<Button>();
            cardAginBtn = new List<Button>();
            // Builds the four cards Card01–Card04. The copy into index makes each lambda capture
            // its own value, since the for-loop variable is shared by every iteration.
            for (int i = 0; i < 4; i++)
            {
                int index = i;
                var cardBtn = view["Content/Cards/Card0" + (i + 1).ToString() + "/Card/Card_Back"].gameObject.GetComponent<Button>();
                cardBtn.onClick.AddListener(() => { OnCardClick(index); });
                // Cards stay unclickable until IE_CardBtnEnable turns them on.
                cardBtn.enabled = false;
                cardBtns.Add(cardBtn);

                cardBtn = view["Content/Cards/Card0" + (i + 1).ToString() + "/Card/Card_Back/ADAginButton"].GetComponent<Button>();
                cardBtn.onClick.AddListener(() => { OnCardAgin(index); });
                cardAginBtn.Add(cardBtn);
                // The second-flip buttons sit on each card's back and stay hidden until a first
                // card is flipped.
                cardBtn.gameObject.SetActive(false);
            }
            AddEvent();
            Init();
        }

        void AddEvent()
        {
            adDoubleBtn.onClick.AddListener(OnAdDouble);
            getBtn.onClick.AddListener(OnGet);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            for (int i = 0; i < cardBtns.Count; i++)
            {
                cardBtns[i].onClick.RemoveAllListeners();
                cardAginBtn[i].onClick.RemoveAllListeners();
            }
            adDoubleBtn.onClick.RemoveAllListeners();
            getBtn.onClick.RemoveAllListeners();
        }

        private void Init()
        {
            // The coroutine runs on the ILRuntimeWrapper singleton rather than on this component.
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_CardBtnEnable());
        }

        IEnumerator IE_CardBtnEnable()
        {
            yield return new WaitForSeconds(0.5f);
            // Unity's overloaded null check catches a panel destroyed during the wait, because the
            // coroutine's host outlives it.
            if (this != null && this.gameObject != null)
            {
                for (int i = 0; i < cardBtns.Count; i++)
                {
                    cardBtns[i].enabled = true;
                }
            }
        }

        void OnCardClick(int index)
        {
            CardReward(index);
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_ShowGetButton());
            // Every card except the one just flipped now offers an ad-gated second flip.
            for (int i = 0; i < cardAginBtn.Count; i++)
            {
                if (i != index)
                {
                    cardAginBtn[i].gameObject.SetActive(true);
                }
            }

        }

        /// <summary>
        /// Plays the flip animation and rolls the card's rewards. Whatever is rolled, every card
        /// button is then disabled, so any later flip can only come through the ad buttons.
        /// </summary>
        void CardReward(int index)
        {
            var ani = view["Content/Cards/Card0" + (index + 1).ToString()].GetComponent<Animator>();
            if (ani != null)
            {
                ani.Play("Card_Front");
                // Splits the roll into one reward (below 0.25), two (0.25 to below 0.75) or three
                // (the rest), which is about 25%, 50% and 25%; unused Statistics slots are hidden.
                float rewardNum = UnityEngine.Random.Range(0.0f, 1.0f);//0.25  0.5 0.25
                if (rewardNum < 0.25f)
                {
                    view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics02", (index + 1))].gameObject.SetActive(false);
                    view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics03", (index + 1))].gameObject.SetActive(false);
                    // Integer Random.Range excludes its upper bound, so this yields 0–3.
                    int r = UnityEngine.Random.Range(0, 4);
                    SetRewad(r, view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics01", (index + 1))].transform);
                }
                else if (rewardNum < 0.75f)
                {
                    // Kinds are drawn without replacement, so the slots on one card never repeat a
                    // kind.
                    List<int> list = new List<int> { 0, 1, 2, 3 };
                    view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics03", (index + 1))].gameObject.SetActive(false);
                    int r = list[UnityEngine.Random.Range(0, list.Count)];
                    SetRewad(r, view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics01", (index + 1))].transform);
                    list.Remove(r);
                    r = list[UnityEngine.Random.Range(0, list.Count)];
                    SetRewad(r, view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics02", (index + 1))].transform);

                }
                else
                {
                    List<int> list = new List<int> { 0, 1, 2, 3 };
                    int r = list[UnityEngine.Random.Range(0, list.Count)];
                    SetRewad(r, view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics01", (index + 1))].transform);
                    list.Remove(r);
                    r = list[UnityEngine.Random.Range(0, list.Count)];
                    SetRewad(r, view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics02", (index + 1))].transform);
                    list.Remove(r);
                    r = list[UnityEngine.Random.Range(0, list.Count)];
                    SetRewad(r, view[string.Format("Content/Cards/Card0{0}/Card/Card_Front/Statistics03", (index + 1))].transform);
                }
            }

            // Records the first flip, and then a second one, in two flags.
            if (!isFlip)
            {
                isFlip = true;
            }
            else if (isFlip && !isAgingFlip)
            {
                isAgingFlip = true;
            }

            for (int i = 0; i < cardBtns.Count; i++)
            {
                cardBtns[i].enabled = false;
            }
            SoundMgr.Instance.PlaySound("Sounds/Flop.wav");

        }

        /// <summary>
        /// Fills one card slot with a reward of kind index (0 money, 1–3 parts) and adds it to that
        /// kind's running total; the return value is the amount rolled for this slot.
        /// </summary>
        List<int> SetRewad(int index, Transform ts)
        {
            List<int> rewardlist = new List<int> { 0 };
            switch (index)
            {
                case 0:
                    float r = UnityEngine.Random.Range(1.0f, 3.0f);
                    // Money is ceil(popularity × r) with r in [1, 3], plus 3000–5000. For example,
                    // popularity 100 and r 1.5 give 150, and with a draw of 4000 the slot shows
                    // 4150.
                    rewardlist = GameUtils.Add(GameUtils.NumToList(Mathf.CeilToInt(GameDataMgr.Instance.popularity*r)), GameUtils.NumToList(UnityEngine.Random.Range(3000, 5000 + 1)));

                    ts.Find("Icon").GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Money_BG.png");
                    break;
                case 1:
                    // Part amounts are 10–20, since the integer upper bound 21 is excluded.
                    rewardlist = new List<int> { UnityEngine.Random.Range(10, 21) };
                    ts.Find("Icon").GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Power_BG.png");
                    break;
                case 2:
                    rewardlist = new List<int> { UnityEngine.Random.Range(10, 21) };
                    ts.Find("Icon").GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Body_BG.png");
                    break;
                case 3:
                    rewardlist = new List<int> { UnityEngine.Random.Range(10, 21) };
                    ts.Find("Icon").GetComponent<Image>().overrideSprite = RacingMgr.Instance.gamePool.GetSprite("Sprite/New/Ctrl_BG.png");
                    break;
            }
            ts.Find("Text_Number").GetComponent<Text>().text = GameUtils.ListToStr(rewardlist);
            // A second flip that rolls the same kind adds onto the existing total instead of
            // replacing it.
            rewards[index] = GameUtils.Add(rewards[index], rewardlist);
            if (!rewardIndex.Contains(index))
                rewardIndex.Add(index);

            return rewardlist;
        }

        IEnumerator IE_ShowGetButton()
        {
            // The double-reward button appears at once, and the plain collect button half a second
            // later.
            adDoubleBtn.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            if (getBtn != null)
            {
                getBtn.gameObject.SetActive(true);
            }
        }

        void OnCardAgin(int index)
        {
            // The second flip happens only in the callback from ShowAD.
            ADMgr.Instance.ShowAD(() => { OnCardAginSucces(index); });
        }

        void OnCardAginSucces(int index)
        {
            CardReward(index);
            for (int i = 0; i < cardAginBtn.Count; i++)
            {
                // Hides every second-flip button, so only one extra flip is possible.
                cardAginBtn[i].gameObject.SetActive(false);
            }
        }

        void OnGet()
        {
            GetReward();
            M_Close();
        }

        void OnAdDouble()
        {
            ADMgr.Instance.ShowAD(() => {
                // The doubled collection and the close both run inside the ad callback.
                GetReward(2);
                M_Close();
            });
        }

        /// <summary>
        /// p multiplies each total through GameUtils.Mult when greater than 1; the default of 1
        /// passes the totals through unchanged.
        /// </summary>
        void GetReward(int p =1)
        {
            for(int i = 0; i < rewardIndex.Count; i++)
            {
                switch (rewardIndex[i])
                {
                    case 0:
                        UIMgr.Instance.AwardAnim(AWARD_TYPE.MONEY, p > 1? GameUtils.Mult(rewards[0], p) : rewards[0], this.transform.position, 10);
                        break;
                    case 1:
                        UIMgr.Instance.AwardAnim(AWARD_TYPE.PART_1, p > 1 ? GameUtils.Mult(rewards[1], p) : rewards[1], this.transform.position, 10);
                        break;
                    case 2:
                        UIMgr.Instance.AwardAnim(AWARD_TYPE.PART_2, p > 1 ? GameUtils.Mult(rewards[2], p) : rewards[2], this.transform.position, 10);
                        break;
                    case 3:
                        UIMgr.Instance.AwardAnim(AWARD_TYPE.PART_3, p > 1 ? GameUtils.Mult(rewards[3], p) : rewards[3], this.transform.position, 10);
                        break;
                    case 4:
                        UIMgr.Instance.AwardAnim(AWARD_TYPE.HONOR, p > 1 ? GameUtils.Mult(rewards[4], p) : rewards[4], this.transform.position, 10);
                        break;
                }
            }
        }

        private void M_Close()
        {
            // RACE_END is dispatched and the race controller finishes only after this panel has
            // closed.
            Close(() =>
            {
                EventMgr.Instance.DispatchEvent("RACE_END");
                RacingMgr.Instance.racingCtrl.OnRacingEnd();
            });
        }
    }
}
