/*
 * A component that carries only a list of per-gear rpm range strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class RacingCarRMP : MonoBehaviour
    {
        //每个档位的转速范围，格式 "最低-最高"
        public List<string> gearRPM = new List<string>();
    }
}
