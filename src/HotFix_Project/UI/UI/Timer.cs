/*
 * A countdown callback advanced by the elapsed time passed to Tick. TimerManager calls Tick once
 * per frame.
 */
using System;

namespace HotFix_Project
{
    public class Timer
    {
        private float interval;
        private Action call;
        private int count;
        private float time;
        public bool isUnscaled;

        public Timer(float interval, Action call, int count = 1)
        {
            this.interval = interval;
            this.call = call;
            this.count = count;
        }

        //每隔interval秒调用一次，共count次；次数用完返回true
        public bool Tick(float dt)
        {
            time += dt;
            if (time >= interval)
            {
                // The overshoot carries over, e.g. interval 1 and dt 1.3 fire once and keep 0.3.
                // At most one call happens per Tick, however large dt is.
                time -= interval;
                count--;
                call();
            }
            return count <= 0;
        }
    }
}
