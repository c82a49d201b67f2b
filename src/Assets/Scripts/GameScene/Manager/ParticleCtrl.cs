/*
 * Fires a one-time callback when an effect ends: after two seconds, or sooner when there is no
 * ParticleSystem or it stops playing.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class ParticleCtrl : MonoBehaviour
    {
        //特效播放完成回调
        public Action callBack;
        //特效时长
        float lifeTime = 2f;
        float playTime;

        private void OnEnable()
        {
            playTime = 0;
        }

        private void Update()
        {
            if (callBack == null)
            {
                return;
            }
            playTime += Time.deltaTime;
            ParticleSystem particle = gameObject.GetComponent<ParticleSystem>();
            if (playTime < lifeTime && particle != null && particle.isPlaying)
            {
                return;
            }
            // Cleared before running, so it fires once and may set a new one.
            Action call = callBack;
            callBack = null;
            call();
        }
    }
}
