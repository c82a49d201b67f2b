/*
 * Gives each race car two smoke effects, spawned from cached prefabs under Effect/Back_Smoke and
 * Effect/Sparks. The idle smoke emits from the start, while the sprint effect stays off until
 * PlaySmoke turns it on. One second after that, a coroutine stops both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

namespace HotFix_Project
{
    public class RacingCarBase : MonoBehaviour
    {
        /// <summary>
        /// Emission modules are kept so both effects can be switched later without looking up their
        /// particle systems again.
        /// </summary>
        private ParticleSystem.EmissionModule backSmokeEmission;
        private ParticleSystem.EmissionModule smokeEmission;
        
        protected virtual void Awake()
        {
            var backSmokeTrans = transform.Find("Effect/Back_Smoke");
            var smokePerfab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("Effects/IdleSmoke.prefab");
            var backSmoke = Instantiate(smokePerfab, backSmokeTrans);
            backSmokeEmission = backSmoke.GetComponent<ParticleSystem>().emission;

            var smokeTrans = transform.Find("Effect/Sparks");
            var sparkPerfab = UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("Effects/SprintSmoke.prefab");
            var smoke = Instantiate(sparkPerfab, smokeTrans);
            smokeEmission = smoke.GetComponent<ParticleSystem>().emission;

            smokeEmission.enabled = false;
            backSmokeEmission.enabled = true;
        }

        protected void PlaySmoke()
        {
            smokeEmission.enabled = true;
            StartCoroutine(IE_Emission());
        }

        /// <summary>
        /// After the one-second burst the idle smoke is also switched off, and nothing in this
        /// class turns it back on.
        /// </summary>
        IEnumerator IE_Emission()
        {
            yield return new WaitForSeconds(1);
            smokeEmission.enabled = false;
            backSmokeEmission.enabled = false;
        }
    }
}
