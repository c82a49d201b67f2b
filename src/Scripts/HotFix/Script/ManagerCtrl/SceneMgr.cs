/*
 * Caches handles on the scene's speed-up particle effects and its per-language sign texts, then
 * exposes switches for them. Awake looks everything up by fixed child paths under this object, so
 * a renamed or absent child makes that lookup throw. It then calls SetSceneText once, which shows
 * only the signs matching the launch language. ADSpeed_StopEff and ADSpeedEff are called later
 * from outside to turn the emission of the cached effects on or off, and GetScene gives raw access
 * to any child by path.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class SceneMgr : MonoBehaviour
    {
        /// <summary>
        /// Emission modules for the five Effect groups; each pair is the Strip and Spot systems of
        /// one group, and the repair group has a second pair from ADSpeedUp1. Setting enabled on a
        /// cached module acts on its particle system directly.
        /// </summary>
        ParticleSystem.EmissionModule emssionStop1, emssionStop2;
        ParticleSystem.EmissionModule emssionRepair1, emssionRepair1_1;
        ParticleSystem.EmissionModule emssionRepair2, emssionRepair2_1;
        ParticleSystem.EmissionModule emssionWash1, emssionWash2;
        ParticleSystem.EmissionModule emssionPaint1, emssionPaint2;
        ParticleSystem.EmissionModule emssionPerformance1, emssionPerformance2;


        /// <summary>
        /// Each sign has three text objects, one per language; the _TD fields are bound to children
        /// named Text_TC.
        /// </summary>
        private GameObject usedcarMarketText_CN;
        private GameObject usedcarMarketText_EN;
        private GameObject usedcarMarketText_TD;

        private GameObject repairText_CN;
        private GameObject repairText_EN;
        private GameObject repairText_TD;

        private GameObject paintText_CN;
        private GameObject paintText_EN;
        private GameObject paintText_TD;


        private GameObject performanceText_CN;
        private GameObject performanceText_EN;
        private GameObject performanceText_TD;

        private GameObject washText_CN;
        private GameObject washText_EN;
        private GameObject washText_TD;

        private GameObject showroomText_CN;
        private GameObject showroomText_EN;
        private GameObject showroomText_TD;

        private GameObject shopText_CN;
        private GameObject shopText_EN;
        private GameObject shopText_TD;

        private GameObject superMarketText_CN;
        private GameObject superMarketText_EN;
        private GameObject superMarketText_TD;

        //加油站
        private GameObject gasstationText_CN;
        private GameObject gasstationText_EN;
        private GameObject gasstationText_TD;


        private void Awake()
        {
            // Group 1 feeds ADSpeed_StopEff; groups 2 to 5 feed ADSpeedEff.
            emssionStop1 = transform.Find("Effect/1/ADSpeedUp/Strip").GetComponent<ParticleSystem>().emission;
            emssionStop2 = transform.Find("Effect/1/ADSpeedUp/Spot").GetComponent<ParticleSystem>().emission;

            // Group 2 has two emitter sets, ADSpeedUp and ADSpeedUp1, so ADSpeedEff switches four
            // modules for repair.
            emssionRepair1 = transform.Find("Effect/2/ADSpeedUp/Strip").GetComponent<ParticleSystem>().emission;
            emssionRepair2 = transform.Find("Effect/2/ADSpeedUp/Spot").GetComponent<ParticleSystem>().emission;
            emssionRepair1_1 = transform.Find("Effect/2/ADSpeedUp1/Strip").GetComponent<ParticleSystem>().emission;
            emssionRepair2_1 = transform.Find("Effect/2/ADSpeedUp1/Spot").GetComponent<ParticleSystem>().emission;

            emssionWash1 = transform.Find("Effect/3/ADSpeedUp/Strip").GetComponent<ParticleSystem>().emission;
            emssionWash2 = transform.Find("Effect/3/ADSpeedUp/Spot").GetComponent<ParticleSystem>().emission;

            emssionPaint1 = transform.Find("Effect/4/ADSpeedUp/Strip").GetComponent<ParticleSystem>().emission;
            emssionPaint2 = transform.Find("Effect/4/ADSpeedUp/Spot").GetComponent<ParticleSystem>().emission;

            emssionPerformance1 = transform.Find("Effect/5/ADSpeedUp/Strip").GetComponent<ParticleSystem>().emission;
            emssionPerformance2 = transform.Find("Effect/5/ADSpeedUp/Spot").GetComponent<ParticleSystem>().emission;

            //二手车
            usedcarMarketText_CN = transform.Find("UsedCar/Unlock/Repair/Text_CN").gameObject;
            usedcarMarketText_EN = transform.Find("UsedCar/Unlock/Repair/Text_EN").gameObject;
            usedcarMarketText_TD = transform.Find("UsedCar/Unlock/Repair/Text_TC").gameObject;

            repairText_CN = transform.Find("Scenes/Repair/Text_CN").gameObject;
            repairText_EN = transform.Find("Scenes/Repair/Text_EN").gameObject;
            repairText_TD = transform.Find("Scenes/Repair/Text_TC").gameObject;

            paintText_CN = transform.Find("Scenes/Painting/Text_CN").gameObject;
            paintText_EN = transform.Find("Scenes/Painting/Text_EN").gameObject;
            paintText_TD = transform.Find("Scenes/Painting/Text_TC").gameObject;

            performanceText_CN = transform.Find("Scenes/PerformanceTesting/Text_CN").gameObject;
            performanceText_EN = transform.Find("Scenes/PerformanceTesting/Text_EN").gameObject;
            performanceText_TD = transform.Find("Scenes/PerformanceTesting/Text_TC").gameObject;

            washText_CN = transform.Find("Scenes/Wash/Text_CN").gameObject;
            washText_EN = transform.Find("Scenes/Wash/Text_EN").gameObject;
            washText_TD = transform.Find("Scenes/Wash/Text_TC").gameObject;
            
            //展厅
            showroomText_CN = transform.Find("Scenes/RestCenter/Text_CN").gameObject;
            showroomText_EN = transform.Find("Scenes/RestCenter/Text_EN").gameObject;
            showroomText_TD = transform.Find("Scenes/RestCenter/Text_TC").gameObject;

            // The shop signs live under a second rest-center node whose name carries the " (1)"
            // suffix, so that exact name must stay in the hierarchy.
            shopText_CN = transform.Find("Scenes/RestCenter (1)/Text_CN").gameObject;
            shopText_EN = transform.Find("Scenes/RestCenter (1)/Text_EN").gameObject;
            shopText_TD = transform.Find("Scenes/RestCenter (1)/Text_TC").gameObject;

            //超市
            superMarketText_CN = transform.Find("AutoParts_Supermarket/Unlock/Supermarket/Text_CN").gameObject;
            superMarketText_EN = transform.Find("AutoParts_Supermarket/Unlock/Supermarket/Text_EN").gameObject;
            superMarketText_TD = transform.Find("AutoParts_Supermarket/Unlock/Supermarket/Text_TC").gameObject;

            //加油站
            gasstationText_CN = transform.Find("GasStation/Unlock/GasStation_Build/GasStation/Text_CN").gameObject;
            gasstationText_EN = transform.Find("GasStation/Unlock/GasStation_Build/GasStation/Text_EN").gameObject;
            gasstationText_TD = transform.Find("GasStation/Unlock/GasStation_Build/GasStation/Text_TC").gameObject;

            // Runs after every text field is bound, since SetSceneText dereferences them all.
            SetSceneText();
        }

        private void SetSceneText()
        {
            // At most one flag is true; if the launch language is none of the three, every sign
            // text is hidden.
            bool isCN = GameLaunch.Instance.lanType == LanType.CHINESE;
            bool isEN = GameLaunch.Instance.lanType == LanType.ENGLISH;
            bool isTD = GameLaunch.Instance.lanType == LanType.TRADITIONAL;

            //二手车
            usedcarMarketText_CN.SetActive(isCN);
            usedcarMarketText_EN.SetActive(isEN);
            usedcarMarketText_TD.SetActive(isTD);

            repairText_CN.SetActive(isCN);
            repairText_EN.SetActive(isEN);
            repairText_TD.SetActive(isTD);

            paintText_CN.SetActive(isCN);
            paintText_EN.SetActive(isEN);
            paintText_TD.SetActive(isTD);

            performanceText_CN.SetActive(isCN);
            performanceText_EN.SetActive(isEN);
            performanceText_TD.SetActive(isTD);

            washText_CN.SetActive(isCN);
            washText_EN.SetActive(isEN);
            washText_TD.SetActive(isTD);

            //展厅
            showroomText_CN.SetActive(isCN);
            showroomText_EN.SetActive(isEN);
            showroomText_TD.SetActive(isTD);

            shopText_CN.SetActive(isCN);
            shopText_EN.SetActive(isEN);
            shopText_TD.SetActive(isTD);

            //超市
            superMarketText_CN.SetActive(isCN);
            superMarketText_EN.SetActive(isEN);
            superMarketText_TD.SetActive(isTD);

            //加油站
            gasstationText_CN.SetActive(isCN);
            gasstationText_EN.SetActive(isEN);
            gasstationText_TD.SetActive(isTD);
        }

        public GameObject GetScene(string str)
        {
            // transform.Find takes a relative path such as "Scenes/Wash"; an unknown path gives
            // null and reading gameObject from it throws.
            return transform.Find(str).gameObject;
        }

        /// <summary>
        /// 停车位加速特效
        /// </summary>
        public void ADSpeed_StopEff(bool b)
        {
            // Independent of ADSpeedEff, which never touches group 1. Passing false stops new
            // particles while ones already emitted finish their lifetime.
            emssionStop1.enabled = b;
            emssionStop2.enabled = b;
        }


        /// <summary>
        /// 加速特效
        /// </summary>
        public void ADSpeedEff(bool b)
        {
            emssionRepair1.enabled = b;
            emssionRepair2.enabled = b;
            emssionRepair1_1.enabled = b;
            emssionRepair2_1.enabled = b;
            emssionWash1.enabled = b;
            emssionWash2.enabled = b;
            // Paint and performance effects are touched only once that workshop is unlocked (index
            // above 0). With unlockCarPaintIndex 0 and b true, repair and wash start emitting
            // while the paint pair keeps its previous state; a later call with false leaves it
            // alone too.
            if (GameDataMgr.Instance.workshopData.unlockCarPaintIndex > 0)
            {
                emssionPaint1.enabled = b;
                emssionPaint2.enabled = b;
            }

            if (GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex > 0)
            {
                emssionPerformance1.enabled = b;
                emssionPerformance2.enabled = b;
            }

        }
    }
}
