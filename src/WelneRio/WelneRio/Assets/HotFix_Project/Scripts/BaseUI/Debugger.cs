/*
 * Passes messages straight to Unity's Debug.Log.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class Debugger
    {
        public static void Log(string msg)
        {
            Debug.Log(msg);
        }
    }
}
