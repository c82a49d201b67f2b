/*
 * Animates a number shown in a UI Text from a start value to a target over a set number of
 * seconds, advancing once per frame in Update. The ChangeTo*, ChangeLong and countdown methods
 * store the start, target, duration and callback, reset the elapsed time, and build a curve object
 * from changeType. Update then picks one updater by the mode flags; it adds the curve's offset to
 * the start value, rewrites the text only when the whole-number result changes, and at the end
 * sets the exact target and runs the callback. All modes share time, changeText and callBack, so
 * starting a new change replaces a running one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ChangeNumber : MonoBehaviour
    {
        /// <summary>
        /// Chooses which curve subclass the int-based start methods build; ChangeLong ignores it
        /// and always uses a linear curve.
        /// </summary>
        public ChangeType changeType;
        private Text mText;
        private int startNum;
        public int currTime;
        private int targetNum;
        private float duration;
        private bool isStartChange;
        private float time;
        private ChangeTypeBase changeText;
        private Action callBack;
        private bool isTime;
        private int countdownCurrTime;
        private bool isCountdown;
        /// <summary>
        /// Sign flipped on every MaxSpeed step; Awake sets it to -1 so the first step goes up.
        /// </summary>
        private int randome;
        private long targetLong;
        private long currLong;
        private long startLong;
        private bool isLong;
        /// <summary>
        /// isTime is the only mode flag reset here; isCountdown and isLong are never cleared by
        /// this class once set, so a component stays in the mode it first entered.
        /// </summary>
        private void Awake()
        {
            randome = -1;
            startNum = 0;
            currTime = 0;
            isTime = false;
        }
        public void InitToTime()
        {
            isTime = true;
            mText = gameObject.GetComponent<Text>();

        }
        /// <summary>
        /// Starts from the last displayed value (currTime) and leaves mText unchanged, so it only
        /// updates a Text that an earlier call or InitToTime assigned.
        /// </summary>
        public void ChangeTo(int targetNum, float duration, Action callBack = null)
        {
            startNum = currTime;
            this.duration = duration;
            this.callBack = callBack;
            this.targetNum = targetNum;
            time = 0;
            isStartChange = true;
            switch (changeType)
            {
                case ChangeType.Linear:
                    changeText = new LinearType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easein:
                    changeText = new EaseinType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easeout:
                    changeText = new EaseoutType(startNum, targetNum, duration);
                    break;
            }
        }
        public void ChangeTo(Text text, int targetNum, float duration, Action callBack = null)
        {
            this.mText = text;
            // If the text is not a valid int, startNum keeps its earlier value (0 after Awake, or
            // the target of the last finished change).
            if (mText != null && IsInt(mText.text))
            {
                startNum = int.Parse(mText.text);
            }
            this.targetNum = targetNum;
            this.currTime = startNum;
            this.duration = duration;
            this.callBack = callBack;
            this.time = 0;
            isStartChange = true;
            switch (changeType)
            {
                case ChangeType.Linear:
                    changeText = new LinearType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easein:
                    changeText = new EaseinType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easeout:
                    changeText = new EaseoutType(startNum, targetNum, duration);
                    break;
            }
        }

        /// <summary>
        /// Unlike the other overload, the start value is given by the caller instead of being
        /// parsed from the text.
        /// </summary>
        public void ChangeTo(Text text, int currentNum, int targetNum, float duration, Action callBack = null)
        {
            this.mText = text;
            this.startNum = currentNum;
            this.currTime = currentNum;
            this.targetNum = targetNum;
            this.duration = duration;
            this.callBack = callBack;
            this.time = 0;
            isStartChange = true;
            switch (changeType)
            {
                case ChangeType.Linear:
                    changeText = new LinearType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easein:
                    changeText = new EaseinType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easeout:
                    changeText = new EaseoutType(startNum, targetNum, duration);
                    break;
            }
        }

        public void ChangeToCountdown(Text text, int currentNum, int targetNum, float duration, Action callBack)
        {
            this.mText = text;
            this.startNum = currentNum;
            this.currTime = currentNum;
            this.targetNum = targetNum;
            this.duration = duration;
            this.callBack = callBack;
            this.time = 0;
            isStartChange = true;
            switch (changeType)
            {
                case ChangeType.Linear:
                    changeText = new LinearType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easein:
                    changeText = new EaseinType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easeout:
                    changeText = new EaseoutType(startNum, targetNum, duration);
                    break;
            }
        }

        public void ChangeToTime(int currentNum, int targetNum, float duration, Action callBack)
        {
            this.isCountdown = true;
            this.isTime = true;
            this.startNum = currentNum;
            this.countdownCurrTime = currentNum;
            this.targetNum = targetNum;
            this.duration = duration;
            this.callBack = callBack;
            this.time = 0;
            isStartChange = true;
            switch (changeType)
            {
                case ChangeType.Linear:
                    changeText = new LinearType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easein:
                    changeText = new EaseinType(startNum, targetNum, duration);
                    break;
                case ChangeType.Easeout:
                    changeText = new EaseoutType(startNum, targetNum, duration);
                    break;
            }
            if (mText != null)
            {
                // TimeSpan with mm\:ss shows only the minutes and seconds components, e.g. 75
                // seconds gives "01:15" and 3675 seconds also gives "01:15" because the hour is
                // dropped.
                TimeSpan timeSpan = new TimeSpan(0, 0, currTime);
                mText.text = timeSpan.ToString(@"mm\:ss");
            }
        }

        /// <summary>
        /// Makes the value jitter around its current level forever. Each step moves 1 or 2 units
        /// (Random.Range with ints excludes the upper bound 3), alternating up and down, over 0.5
        /// seconds. The callback calls MaxSpeed again, which works because the updater runs the
        /// callback only after clearing isStartChange, so the new change that ChangeTo starts is
        /// not overwritten. StopChange breaks the cycle by halting the running change before it can
        /// finish and run the callback.
        /// </summary>
        public void MaxSpeed()
        {
            randome *= -1;
            ChangeTo(mText, currTime + (randome * UnityEngine.Random.Range(1, 3)), 0.5f, () =>
            {
                MaxSpeed();
            });
        }

        // 比赛结束
        public void RacingFinish(Action call)
        {
            // Animates from the value currently shown in the text down to 0 over one second, then
            // runs call.
            ChangeTo(mText, 0, 1f, call);
        }

        public void StopChange()
        {
            isStartChange = false;
        }
        // Update is called once per frame
        void Update()
        {
            // The order of these checks sets priority. ChangeToTime sets both isTime and
            // isCountdown, so UpdateTimeText handles that case.
            if (isTime)
            {
                UpdateTimeText();
            }
            else if (isCountdown)
            {
                UpdateCountdown();
            }
            else if (isLong)
            {
                UpdateLongText();
            }
            else
            {
                UpdateText();
            }
        }

        private void UpdateCountdown()
        {
            if (!isStartChange) return;
            time += Time.deltaTime;
            // A duration of 0 or less ends on the first frame, so the curve's division by duration
            // is never reached.
            if (time >= duration)
            {
                if (mText != null)
                {
                    mText.text = targetNum.ToString();
                }
                // The final value is set directly because the curve's truncated offsets can stop
                // short of the target. For example, 0 to 100 with the ease-in curve gives 99 at
                // time 0.995 of a 1-second run.
                countdownCurrTime = targetNum;
                startNum = targetNum;
                changeText = null;
                time = 0;
                isStartChange = false;
                // The callback runs last, after the state reset, so it may safely start a new
                // change on this same component.
                if (callBack != null)
                {
                    callBack();
                }
            }
            else
            {
                int tempChange = startNum + (int)changeText.ChangeText(time);
                // Skips the text write when the rounded value has not moved. Most frames of a slow
                // change leave it the same.
                if (tempChange == countdownCurrTime) return;
                countdownCurrTime = tempChange;
                if (mText != null)
                {
                    TimeSpan timeSpan = new TimeSpan(0, 0, countdownCurrTime);
                    mText.text = timeSpan.ToString(@"mm\:ss");
                }
            }
        }

        private void UpdateTimeText()
        {
            if (!isStartChange) return;
            time += Time.deltaTime;
            if (time >= duration)
            {
                if (mText != null)
                {
                    TimeSpan timeSpan = new TimeSpan(0, 0, targetNum);
                    mText.text = timeSpan.ToString(@"mm\:ss");
                }
                currTime = targetNum;
                startNum = targetNum;
                changeText = null;
                time = 0;
                isStartChange = false;
                if (callBack != null)
                {
                    callBack();
                }
            }
            else
            {
                // For 60 to 0 over 60 seconds, linear, at time 15.5 the offset is (long)(-60 *
                // 0.2583) = -15, which shows 45 seconds as "00:45".
                int tempChange = startNum + (int)changeText.ChangeText(time);
                if (tempChange == currTime) return;
                currTime = tempChange;
                if (mText != null)
                {
                    TimeSpan timeSpan = new TimeSpan(0, 0, currTime);
                    mText.text = timeSpan.ToString(@"mm\:ss");
                }
            }
        }

        private void UpdateText()
        {
            if (!isStartChange) return;
            time += Time.deltaTime;
            if (time >= duration)
            {
                if (mText != null)
                {
                    mText.text = targetNum.ToString();
                }
                currTime = targetNum;
                startNum = targetNum;
                changeText = null;
                time = 0;
                isStartChange = false;
                if (callBack != null)
                {
                    callBack();
                }
            }
            else
            {
                // The curve returns an offset, not an absolute value, so startNum is added here.
                int tempChange = startNum + (int)changeText.ChangeText(time);
                if (tempChange == currTime) return;
                currTime = tempChange;
                if (mText != null)
                {
                    mText.text = currTime.ToString();
                }
            }
        }

        private void UpdateLongText()
        {
            if (!isStartChange) return;
            time += Time.deltaTime;
            if (time >= duration)
            {
                if (mText != null)
                {
                    mText.text = GameUtils.NumToStr(targetLong);
                }
                time = 0;
                isStartChange = false;
                changeText = null;
                if (callBack != null)
                {
                    callBack();
                }
            }
            else
            {
                // Same flow as UpdateText but with long values. The text is formatted by
                // GameUtils.NumToStr instead of ToString.
                long tempChange = (long)(startLong + changeText.ChangeText(time));
                if (tempChange == currLong) return;
                currLong = tempChange;
                if (mText != null)
                {
                    mText.text = GameUtils.NumToStr(currLong);
                }
            }
        }

        /// <summary>
        /// Always builds a LinearType whatever changeType holds, and switches this component into
        /// the long mode.
        /// </summary>
        public void ChangeLong(Text text, long currNum, long targetNum, float duration, Action callBack)
        {
            this.mText = text;
            this.currLong = currNum;
            this.startLong = currLong;
            this.duration = duration;
            this.callBack = callBack;
            this.targetLong = targetNum;
            this.time = 0;
            isStartChange = true;
            isLong = true;
            changeText = new LinearType(startLong, targetNum, duration);
        }

        public bool IsInt(string value)
        {
            int result;
            // Returns false for null, empty or out-of-range strings because int.TryParse fails on
            // them.
            return int.TryParse(value, out result);
        }
    }

    /// <summary>
    /// A curve returns the offset from startNum at a given elapsed time. It is 0 at time 0 and
    /// reaches targetNum - startNum at time == duration. The (long) cast drops the fraction toward
    /// zero, so negative offsets round up, e.g. -2.5 becomes -2.
    /// </summary>
    public abstract class ChangeTypeBase
    {
        protected long startNum;
        protected long targetNum;
        protected float duration;
        public ChangeTypeBase(long startNum, long targetNum, float duration)
        {
            this.startNum = startNum;
            this.targetNum = targetNum;
            this.duration = duration;
        }
        public abstract long ChangeText(float time);

    }

    public class LinearType : ChangeTypeBase
    {
        public LinearType(long startNum, long targetNum, float duration) : base(startNum, targetNum, duration)
        {
        }

        public override long ChangeText(float time)
        {
            // From 0 to 100 over 2 seconds, at 0.5 seconds the result is 100 * 0.25 = 25.
            return (long)((targetNum - startNum) * (time / duration));
        }
    }
    public class EaseinType : ChangeTypeBase
    {
        public EaseinType(long startNum, long targetNum, float duration) : base(startNum, targetNum, duration)
        {
        }

        public override long ChangeText(float time)
        {
            // Squares the elapsed fraction, so the change starts slowly. From 0 to 100 at a
            // fraction of 0.25 the result is 100 * 0.0625 = 6.25, which gives 6.
            return (long)((targetNum - startNum) * (time / duration) * (time / duration));
        }
    }
    public class EaseoutType : ChangeTypeBase
    {
        public EaseoutType(long startNum, long targetNum, float duration) : base(startNum, targetNum, duration)
        {
        }

        public override long ChangeText(float time)
        {
            // A quarter sine wave, so the change starts fast and slows near the end. From 0 to 100
            // at a fraction of 0.25 the result is 100 * sin(0.3927) ≈ 38.27, which gives 38.
            return (long)((targetNum - startNum) * Math.Sin(Math.PI / 2 * (time / duration)));
        }
    }
}
