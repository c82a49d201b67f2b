/*
 * Samples a quadratic Bezier curve at SEGMENTS evenly spaced t values, returning the points as an
 * array for path following.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class BezierUtil
    {
        private const int SEGMENTS = 20;

        //二次贝塞尔曲线上的点(不含起点，含终点)
        public static Vector3[] Bezier2Path(Vector3 start, Vector3 control, Vector3 end)
        {
            Vector3[] path = new Vector3[SEGMENTS];
            for (int i = 1; i <= SEGMENTS; i++)
            {
                float t = i / (float)SEGMENTS;
                // t steps from 0.05 to 1 in steps of 0.05. At t = 0.5 the point is a quarter
                // start, half control and a quarter end.
                path[i - 1] = (1 - t) * (1 - t) * start + 2 * (1 - t) * t * control + t * t * end;
            }
            return path;
        }
    }
}
