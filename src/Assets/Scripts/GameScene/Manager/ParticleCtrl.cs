using System;
using UnityEngine;

namespace HotFix_Project
{
    public class ParticleCtrl : MonoBehaviour
    {
        //特效播放完成回调
        public Action callBack;
        ParticleSystem particle;

        private void Update()
        {
            if (callBack == null)
            {
                return;
            }
            if (particle == null)
            {
                particle = gameObject.GetComponent<ParticleSystem>();
            }
            if (particle != null && particle.isPlaying)
            {
                return;
            }
            Action call = callBack;
            callBack = null;
            call();
        }
    }
}
