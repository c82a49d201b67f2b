/*
 * Runs an expression bubble that follows a target GameObject, shows a sprite picked at random for
 * an ExpressionType, and returns itself to GamePool after a delay. ShowCarExpression stores the
 * target, places the bubble over it, starts IERemove through ILRuntimeWrapper, and loads the
 * chosen sprite through GamePool.GetSprite. IERemove waits three seconds, plays "ExpressionClose",
 * waits 0.29 seconds more, then calls RecoveryExpressionUI, which destroys this component. Update
 * keeps the bubble over the target and hides it as soon as the target goes inactive. Awake needs a
 * child named "Image" with an Image and an Animator on this object.
 */
namespace HotFix_Project
{
    using LitJson;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class CarExpression : MonoBehaviour
    {
        private GameObject go;
        private Image expressionImg;

        private Animator anim;

        private void Awake()
        {
            expressionImg = transform.Find("Image").GetComponent<Image>();

            anim = this.gameObject.GetComponent<Animator>();
        }

        public void ShowCarExpression(GameObject go, ExpressionType expressionType)
        {
            this.go = go;
            GameUtils.SetUIItemPosition(this.go.transform, transform);

            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IERemove());
            // r stays 1 when expressionType matches none of the four cases.
            int r = 1;
            switch (expressionType)
            {
                case ExpressionType.LEAVE:
                    // Random.Range with int bounds excludes the maximum, so a list of Count 3
                    // yields index 0, 1 or 2. Each list must be non-empty for the indexing to
                    // succeed.
                    r = GameDataMgr.Instance.leaveExpressionIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.leaveExpressionIndex.Count)];
                    break;
                case ExpressionType.PERFECT:
                    r = GameDataMgr.Instance.perfectExpressionIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.perfectExpressionIndex.Count)];
                    break;
                case ExpressionType.UNREPAIR:
                    r = GameDataMgr.Instance.unrepairExpressionIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.unrepairExpressionIndex.Count)];
                    break;
                case ExpressionType.INSTOP:
                    r = GameDataMgr.Instance.inExpressionIndex[UnityEngine.Random.Range(0, GameDataMgr.Instance.inExpressionIndex.Count)];
                    break;

            }

            // With r = 4 the path is "Sprite/NPCExpression/CarExpression4.png"; GetSprite caches
            // it, so repeated expressions reuse one Sprite.
            expressionImg.sprite = GameMgr.Instance.gamePool.GetSprite("Sprite/NPCExpression/CarExpression" + r + ".png");
        }

        IEnumerator IERemove()
        {
            yield return new WaitForSeconds(3);
            // The game state is checked after each wait. Leaving MAIN stops the coroutine, so the
            // bubble is neither closed nor recycled.
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            anim.Play("ExpressionClose");

            yield return new WaitForSeconds(0.29f);
            if (GameDataMgr.Instance.gameState != GameState.MAIN)
            {
                yield break;
            }
            // Recycling happens 0.29 seconds after the close animation starts.
            GameMgr.Instance.gamePool.RecoveryExpressionUI(this.gameObject);
        }

        private void Update()
        {
            if (go != null)
            {
                // When the target is inactive the bubble hides itself without being returned to
                // the pool.
                if (!go.activeSelf)
                {
                    this.gameObject.SetActive(false);
                    return;
                }
                GameUtils.SetUIItemPosition(go.transform, transform);
            }
        }
    }
}
