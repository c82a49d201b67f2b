/*
 * Runs named timers every frame, using scaled or unscaled delta per timer, and drops each one once
 * its count is used up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class TimerManager : UnitySingleton<TimerManager>
    {
        private Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

        //timeType 1: 按真实时间(不受timeScale影响)计时
        public void AddTimer(string key, Timer timer, int timeType = 0)
        {
            timer.isUnscaled = timeType == 1;
            // Adding under an existing key replaces that timer.
            timers[key] = timer;
        }

        public void RemoveTimer(string key)
        {
            timers.Remove(key);
        }

        private void Update()
        {
            // Iterates over a copy of the keys, so callbacks can add or remove timers. Timers
            // added during the pass first tick next frame.
            List<string> keys = new List<string>(timers.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                Timer timer;
                // Skips a key that an earlier callback in this pass removed.
                if (!timers.TryGetValue(keys[i], out timer))
                {
                    continue;
                }
                bool isEnd = timer.Tick(timer.isUnscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                Timer now;
                // Removes the entry only if the same Timer object is still stored, so a callback
                // that re-adds a new timer under its own key keeps it.
                if (isEnd && timers.TryGetValue(keys[i], out now) && now == timer)
                {
                    timers.Remove(keys[i]);
                }
            }
        }
    }
}
