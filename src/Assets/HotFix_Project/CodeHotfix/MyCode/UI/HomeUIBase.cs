/*
 * Base for screens that show the player's currencies and resources. No Text field is assigned
 * here, and AddEvent and Init are not called in this class; both are left to derived classes,
 * which may also override the empty virtual hooks. Each *TextAnim method adds an amount to the
 * stored value and starts a coroutine through ILRuntimeWrapper that animates the label after a 0.8
 * s pause. Each one then returns the world position of the label's sibling "Image" as a target for
 * flying rewards. One coroutine handle per label lets a new change stop that label's running
 * animation before starting another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 基础界面，主要用于主界面和对手UI展示
    /// </summary>
    public class HomeUIBase : UICtrl
    {
        protected Text moneyText;
        protected Text diamondText;
        protected Text honorText;
        protected Text trophyText;
        protected Text part1Text;
        protected Text part2Text;
        protected Text part3Text;
        public Text popularityText;

        /// <summary>
        /// One handle per label, so a new change can stop the count-up already writing to that
        /// label.
        /// </summary>
        private Coroutine diamondCoro;
        private Coroutine moneyCoro;
        private Coroutine honorCoro;
        private Coroutine popularityCoro;     
        private Coroutine part1Coro;
        private Coroutine part2Coro;
        private Coroutine part3Coro;
        private Coroutine trophyCoro;


        public override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Virtual so derived screens can add their own events. OnDestroy removes these four
        /// listeners whether or not AddEvent ran.
        /// </summary>
        protected virtual void AddEvent()
        {
            EventMgr.Instance.AddListener("UPDATE_MONEY", OnUpdateMoney);
            EventMgr.Instance.AddListener("UPDATE_DIAMOND", OnUpdateDiamond);
            EventMgr.Instance.AddListener("UPDATE_POPULARITY", OnUpdatePopularity);
            EventMgr.Instance.AddListener("ACHIEVEMENT_COMPLETE", OnAchievementComplete);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            EventMgr.Instance.RemoveListener("UPDATE_MONEY", OnUpdateMoney);
            EventMgr.Instance.RemoveListener("UPDATE_DIAMOND", OnUpdateDiamond);
            EventMgr.Instance.RemoveListener("UPDATE_POPULARITY", OnUpdatePopularity);
            EventMgr.Instance.RemoveListener("ACHIEVEMENT_COMPLETE", OnAchievementComplete);
        }

        /// <summary>
        /// Fills the diamond and money labels from current data, without animation.
        /// </summary>
        protected virtual void Init()
        {
            ShowDiamond();
            OnUpdateMoney();
        }

        /// <summary>
        /// Empty here, so UPDATE_POPULARITY has no visible effect unless a derived class overrides
        /// this.
        /// </summary>
        protected virtual void OnUpdatePopularity(string evt, object obj)
        {
            
        }

        /// <summary>
        /// Adapts the event signature to the parameterless virtual overload. This lets derived
        /// classes override the display while the registered delegate stays the same.
        /// </summary>
        private void OnUpdateMoney(string evt, object obj)
        {
            OnUpdateMoney();
        }
        protected virtual void OnUpdateMoney()
        {
            // The null check lets screens without a money label receive the event.
            if (moneyText != null)
            {
                moneyText.text = GameUtils.ListToStr(GameDataMgr.Instance.myMoney);
            }
        }

        private void OnUpdateDiamond(string evt, object obj)
        {
            ShowDiamond();
        }

        private void ShowDiamond()
        {
            if (diamondText != null)
            {
                diamondText.text = GameUtils.NumToStr(GameDataMgr.Instance.diamond);
            }
        }

        /// <summary>
        /// Empty virtual hooks for derived screens to fill.
        /// </summary>
        public virtual void HideUI()
        {
            
        }

        public virtual void ShowUI()
        {
            
        }

        /// <summary>
        /// 钻石变化动画
        /// </summary>
        /// <param name="num"></param>
        public Vector3 DiamondTextAnim(long num)
        {
            // Captured before the change, so the count-up starts from the old total.
            long start_num = GameDataMgr.Instance.diamond;

            // The mission check gets the new total (old plus num) before it is stored.
            GameDataMgr.Instance.DiamondMission(num + GameDataMgr.Instance.playerRes.diamond);
            GameDataMgr.Instance.playerRes.diamond += num;
            string textStr = GameUtils.NumToStr(GameDataMgr.Instance.diamond);

            // No count-up runs when the formatted total already matches the label, e.g. when num
            // is zero.
            if (diamondText.text != textStr)
            {
                // Stops any count-up still writing to this label. The new one waits its own pause
                // and starts again from start_num.
                if (diamondCoro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(diamondCoro);
                }
                diamondCoro = ILRuntimeWrapper.Instance.DoCoroutine(IE_DiamondTextAnim(start_num));
            }

            // Position of the sibling named "Image", returned whether or not a count-up started.
            return diamondText.transform.parent.Find("Image").position;
        }

        private IEnumerator IE_DiamondTextAnim(long num)
        {
            // The step per frame is the gain divided by 18.75, truncated, with a minimum of 1. It
            // is fixed before the pause: 100 to 475 gives 20 per frame, and 100 to 105 gives 1.
            long add_num = (long)((GameDataMgr.Instance.playerRes.diamond - num) / 18.75f);
            if (add_num < 1)
            {
                add_num = 1;
            }
            yield return new WaitForSeconds(0.8f);

            // The loop ends once num reaches the total. A destroyed label compares equal to null,
            // which ends the coroutine without writing.
            while (num < GameDataMgr.Instance.diamond)
            {
                if (diamondText == null)
                {
                    yield break;
                }
                num += add_num;
                diamondText.text = GameUtils.NumToStr(num);
                yield return null;
            }

            if (diamondText == null)
            {
                yield break;
            }
            // The last step can pass the total (460 + 20 = 480 for a total of 475), so the exact
            // value is written at the end.
            diamondText.text = GameUtils.NumToStr(GameDataMgr.Instance.diamond);
        }

        public Vector3 MoneyTextAnim(List<int> moneyNum)
        {

            // Money is a List<int> combined by GameUtils.Add. The mission check and the stored
            // value both get myMoney plus moneyNum, computed from the value before it is stored.
            GameDataMgr.Instance.MoneyMission(GameUtils.Add(GameDataMgr.Instance.myMoney, moneyNum));
            GameDataMgr.Instance.playerRes.money = GameUtils.Add(GameDataMgr.Instance.myMoney, moneyNum);
            string textStr = GameUtils.ListToStr(GameDataMgr.Instance.myMoney);

            // The label is compared with the new total's text; if they are equal, no animation
            // runs.
            if (moneyText.text != textStr)
            {
                if (moneyCoro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(moneyCoro);
                }

                // Unlike the numeric labels, no start value is passed. The coroutine works from
                // whatever the label shows after its pause.
                moneyCoro = ILRuntimeWrapper.Instance.DoCoroutine(IE_MoneyTextAnim());
            }

            return moneyText.transform.parent.Find("Image").position;
        }

        private IEnumerator IE_MoneyTextAnim()
        {
            yield return new WaitForSeconds(0.8f);

            float timer = 0;

            // The label is read once, after the pause. Each frame rebuilds the text from this
            // snapshot, so scrambled digits do not compound.
            string moneystr = moneyText.text;

            // Labels longer than four characters get a 0.3 s scramble. Every frame, each character
            // except '.' and the last one becomes a random digit from 0 to 9, so "12.34" can show
            // "80.74".
            if (moneystr.Length > 4)
            {
                while (timer < 0.3f)
                {
                    if (moneyText == null)
                    {
                        yield break;
                    }

                    string str = "";
                    for (int i = 0; i < moneystr.Length - 1; i++)
                    {
                        if (moneystr[i] != '.')
                        {
                            str += Random.Range(0, 10).ToString();
                        }
                        else
                        {
                            str += ".";
                        }
                    }

                    str += moneystr[moneystr.Length - 1].ToString();

                    moneyText.text = str;

                    // Time.deltaTime accumulates, so the effect ends after about 0.3 s however
                    // many frames that takes.
                    timer += Time.deltaTime;

                    yield return null;
                }
            }
            else
            {
                // Shorter labels are parsed as an integer and raised by one per frame for 0.3 s.
                // This is a tick effect, not a count toward the new value.
                int money = int.Parse(moneyText.text);

                while (timer < 0.3f)
                {
                    if (moneyText == null)
                    {
                        yield break;
                    }
                    money += 1;
                    moneyText.text = GameUtils.NumToStr(money);

                    timer += Time.deltaTime;

                    yield return null;
                }
            }


            if (moneyText == null)
            {
                yield break;
            }
            // The real total replaces the scrambled or ticking text.
            moneyText.text = GameUtils.ListToStr(GameDataMgr.Instance.myMoney);

        }


        /// <summary>
        /// 荣耀变化动画
        /// </summary>
        /// <param name="num"></param>
        public Vector3 HonorTextAnim(long num)
        {
            // Without an honor label, the amount goes straight to GameDataMgr.Instance.honor and
            // the money icon's position is returned instead. The popularity, part and trophy
            // methods follow the same pattern.
            if (honorText == null)
            {
                GameDataMgr.Instance.honor += num;
                return moneyText.transform.parent.Find("Image").position;
            }

            long start_num = GameDataMgr.Instance.honor;

            GameDataMgr.Instance.playerRes.honor += num;

            // Unlike DiamondTextAnim, the mission check runs after the new honor is stored and
            // reads it back.
            GameDataMgr.Instance.UpdateHonorMission(GameDataMgr.Instance.playerRes.honor);
            string textStr = GameUtils.NumToStr(GameDataMgr.Instance.honor);

            if (honorText.text != textStr)
            {
                if (honorCoro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(honorCoro);
                }
                honorCoro = ILRuntimeWrapper.Instance.DoCoroutine(IE_HonorTextAnim(start_num));
            }

            return honorText.transform.parent.Find("Image").position;
        }

        /// <summary>
        /// Same stepping and final exact write as IE_DiamondTextAnim, applied to honor.
        /// </summary>
        private IEnumerator IE_HonorTextAnim(long num)
        {
            long add_num = (long)((GameDataMgr.Instance.playerRes.honor - num) / 18.75f);
            if (add_num < 1)
            {
                add_num = 1;
            }
            yield return new WaitForSeconds(0.8f);

            while (num < GameDataMgr.Instance.honor)
            {
                if (honorText == null)
                {
                    yield break;
                }
                num += add_num;
                honorText.text = GameUtils.NumToStr(num);
                yield return null;
            }

            if (honorText == null)
            {
                yield break;
            }
            honorText.text = GameUtils.NumToStr(GameDataMgr.Instance.honor);
        }


        /// <summary>
        /// 人气变化动画
        /// </summary>
        /// <param name="num"></param>
        public Vector3 PopularityTextAnim(long num)
        {
            if (popularityText == null)
            {
                GameDataMgr.Instance.popularity += num;
                return moneyText.transform.parent.Find("Image").position;
            }

            long start_num = GameDataMgr.Instance.popularity;

            // No mission check is made for popularity.
            GameDataMgr.Instance.playerRes.popularity += num;

            string textStr = GameUtils.NumToStr(GameDataMgr.Instance.popularity);

            if (popularityText.text != textStr)
            {
                if (popularityCoro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(popularityCoro);
                }
                popularityCoro = ILRuntimeWrapper.Instance.DoCoroutine(IE_popularityTextAnim(start_num));
            }

            return popularityText.transform.parent.Find("Image").position;
        }

        private IEnumerator IE_popularityTextAnim(long num)
        {
            long add_num = (long)((GameDataMgr.Instance.playerRes.popularity - num) / 18.75f);
            if (add_num < 1)
            {
                add_num = 1;
            }
            yield return new WaitForSeconds(0.8f);

            while (num < GameDataMgr.Instance.popularity)
            {
                if (popularityText == null)
                {
                    yield break;
                }
                num += add_num;
                popularityText.text = GameUtils.NumToStr(num);
                yield return null;
            }

            if (popularityText == null)
            {
                yield break;
            }
            popularityText.text = GameUtils.NumToStr(GameDataMgr.Instance.popularity);
        }

        /// <summary>
        /// Car part counters 1 to 3 use the same flow as PopularityTextAnim, each with its own
        /// label, handle and coroutine.
        /// </summary>
        public Vector3 Part_1TextAnim(long num)
        {
            if (part1Text == null)
            {
                GameDataMgr.Instance.carPart1 += num;
                return moneyText.transform.parent.Find("Image").position;
            }            
            long start_num = GameDataMgr.Instance.carPart1;

            GameDataMgr.Instance.playerRes.carPart1 += num;

            string textStr = GameUtils.NumToStr(GameDataMgr.Instance.carPart1);

            if (part1Text.text != textStr)
            {
                if (part1Coro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(part1Coro);
                }
                part1Coro = ILRuntimeWrapper.Instance.DoCoroutine(IE_part1TextAnim(start_num));
            }

            return part1Text.transform.parent.Find("Image").position;
        }

        private IEnumerator IE_part1TextAnim(long num)
        {
            long add_num = (long)((GameDataMgr.Instance.playerRes.carPart1 - num) / 18.75f);
            if (add_num < 1)
            {
                add_num = 1;
            }
            yield return new WaitForSeconds(0.8f);

            while (num < GameDataMgr.Instance.carPart1)
            {
                if (part1Text == null)
                {
                    yield break;
                }
                num += add_num;
                part1Text.text = GameUtils.NumToStr(num);
                yield return null;
            }

            if (part1Text == null)
            {
                yield break;
            }
            part1Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart1);
        }

        public Vector3 Part_2TextAnim(long num)
        {
            if (part2Text == null)
            {
                GameDataMgr.Instance.carPart2 += num;
                return moneyText.transform.parent.Find("Image").position;
            }

            long start_num = GameDataMgr.Instance.carPart2;

            GameDataMgr.Instance.playerRes.carPart2 += num;

            string textStr = GameUtils.NumToStr(GameDataMgr.Instance.carPart2);

            if (part2Text.text != textStr)
            {
                if (part2Coro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(part2Coro);
                }
                part2Coro = ILRuntimeWrapper.Instance.DoCoroutine(IE_part2TextAnim(start_num));
            }

            return part2Text.transform.parent.Find("Image").position;
        }

        private IEnumerator IE_part2TextAnim(long num)
        {
            long add_num = (long)((GameDataMgr.Instance.playerRes.carPart2 - num) / 18.75f);
            if (add_num < 1)
            {
                add_num = 1;
            }
            yield return new WaitForSeconds(0.8f);

            while (num < GameDataMgr.Instance.carPart2)
            {
                if (part2Text == null)
                {
                    yield break;
                }
                num += add_num;
                part2Text.text = GameUtils.NumToStr(num);
                yield return null;
            }

            if (part2Text == null)
            {
                yield break;
            }
            part2Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart2);
        }

        public Vector3 Part_3TextAnim(long num)
        {
            if (part3Text == null)
            {
                GameDataMgr.Instance.carPart3 += num;
                return moneyText.transform.parent.Find("Image").position;
            }

            long start_num = GameDataMgr.Instance.carPart3;

            GameDataMgr.Instance.playerRes.carPart3 += num;

            string textStr = GameUtils.NumToStr(GameDataMgr.Instance.carPart3);

            if (part3Text.text != textStr)
            {
                if (part3Coro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(part3Coro);
                }
                part3Coro = ILRuntimeWrapper.Instance.DoCoroutine(IE_part3TextAnim(start_num));
            }

            return part3Text.transform.parent.Find("Image").position;
        }

        /// <summary>
        /// Step example: going from 10 parts to 30 gives 20 / 18.75, truncated to 1 per frame, so
        /// the count-up takes about 20 frames after the pause.
        /// </summary>
        private IEnumerator IE_part3TextAnim(long num)
        {
            long add_num = (long)((GameDataMgr.Instance.playerRes.carPart3 - num) / 18.75f);
            if (add_num < 1)
            {
                add_num = 1;
            }
            yield return new WaitForSeconds(0.8f);

            while (num < GameDataMgr.Instance.carPart3)
            {
                if (part3Text == null)
                {
                    yield break;
                }
                num += add_num;
                part3Text.text = GameUtils.NumToStr(num);
                yield return null;
            }

            if (part3Text == null)
            {
                yield break;
            }
            part3Text.text = GameUtils.NumToStr(GameDataMgr.Instance.carPart3);
        }

        /// <summary>
        /// 奖杯变化动画
        /// </summary>
        /// <param name="num"></param>
        public Vector3 TrophyTextAnim(long num)
        {
            // Trophy follows the same flow, with no mission check.
            if (trophyText == null)
            {
                GameDataMgr.Instance.trophy += num;
                return moneyText.transform.parent.Find("Image").position;
            }

            long start_num = GameDataMgr.Instance.trophy;

            GameDataMgr.Instance.playerRes.trophy += num;
            
            string textStr = GameUtils.NumToStr(GameDataMgr.Instance.trophy);

            if (trophyText.text != textStr)
            {
                if (trophyCoro != null)
                {
                    ILRuntimeWrapper.Instance.IStopCoroutine(trophyCoro);
                }
                trophyCoro = ILRuntimeWrapper.Instance.DoCoroutine(IE_trophyTextAnim(start_num));
            }

            return trophyText.transform.parent.Find("Image").position;
        }

        private IEnumerator IE_trophyTextAnim(long num)
        {
            long add_num = (long)((GameDataMgr.Instance.playerRes.trophy - num) / 18.75f);
            if (add_num < 1)
            {
                add_num = 1;
            }
            yield return new WaitForSeconds(0.8f);

            while (num < GameDataMgr.Instance.trophy)
            {
                if (trophyText == null)
                {
                    yield break;
                }
                num += add_num;
                trophyText.text = GameUtils.NumToStr(num);
                yield return null;
            }

            if (trophyText == null)
            {
                yield break;
            }
            trophyText.text = GameUtils.NumToStr(GameDataMgr.Instance.trophy);
        }

        /// <summary>
        /// obj must be the achievement config key as a string. The tip joins the localized heading
        /// and the achievement's localized name with a colon, then passes 3f to ShowTips.
        /// </summary>
        private void OnAchievementComplete(string evt, object obj)
        {
            string str = string.Format("{0}:{1}", LanMgr.Instance.GetStr("达成新的成就"), LanMgr.Instance.GetStr(GameConfigDataBase.GetConfigData<AchievementConfig>((string)obj, null).Name));
            UIMgr.Instance.ShowTips(str, 3f);
        }


    }
}
