/*
 * Shows a "+amount" label with an icon, placed either against a target transform or at a fixed
 * position, and hands itself back to the game pool one second later. The transform overload stores
 * the target and the follow flag that Update uses each frame; the position overload sets
 * transform.position directly and uses the icon path it is given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 收益UI
namespace HotFix_Project
{
    public class GetMoneyUIItem : UICtrl
    {
        private Transform targetTs;
        private Transform item;
        private bool isFollow;
        public override void Awake()
        {
            base.Awake();
        }

        public void Init(Transform target, string moneyStr, bool is_follow = true)
        {
            isFollow = is_follow;
            targetTs = target;
            GameUtils.SetUIItemPosition(targetTs, transform);
            // Either overload caches the inner item so IEShow can reset it before recycling.
            item = view["item"].transform;
            view["item/moneyNum_Text"].GetComponent<Text>().text = string.Format("+{0}", moneyStr);
            view["item/Image"].GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/GoldSmall.png");
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEShow());
        }

        public void Init(Vector2 pos, string moneyStr, string iconStr = "Sprite/New/Icon/GoldSmall.png")
        {
            transform.position = pos;
            item = view["item"].transform;
            view["item/moneyNum_Text"].GetComponent<Text>().text = string.Format("+{0}", moneyStr);
            view["item/Image"].GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite(iconStr);
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEShow());
        }

		private IEnumerator IEShow()
		{
			yield return new WaitForSeconds(1f);
			if (GameDataMgr.Instance.gameState != GameState.MAIN) { yield break; }
			// Resets the inner item's offset before the object goes back to the pool; if gameState
			// has left MAIN, the object is not returned.
			item.localPosition = Vector3.zero;
			GameMgr.Instance.gamePool.RecoveryGetMoneyUIItem(gameObject);
        }

		private void Update()
		{
			// With isFollow false the label stays where Init first put it.
			if (transform != null && targetTs != null && isFollow)
			{
				GameUtils.SetUIItemPosition(targetTs, transform);
			}
		}
    }
}
