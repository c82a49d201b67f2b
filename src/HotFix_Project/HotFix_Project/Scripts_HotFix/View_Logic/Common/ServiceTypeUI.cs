/*
 * Shows up to three service slots, type_1 to type_3, for a target transform, each with a
 * background set by its state and its item icon, plus a separate current panel holding the icon of
 * the service now in progress. Init copies the list, picks the first NOMAL entry as current,
 * paints the slots and calls ShowServiceType. ShowServiceType and ProgressShow both show the full
 * row, then a coroutine waits 1.9 s, plays a close animation and waits 0.15 s more. The first then
 * swaps to the current panel; the second may hide the object and then invokes a callback. Each
 * delayed step stops early unless gameState is still MAIN, and ServiceResult records outcomes and
 * advances the current entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 服务类型
namespace HotFix_Project
{
    public class ServiceTypeUI : UICtrl
    {
        private Transform targetTs;
        private Button btn;
        public List<ServiceData> serviceDatas;

        private GameObject content;
        private GameObject currentType;
        private Coroutine coroutine;
        /// <summary>
        /// Index into serviceDatas of the entry shown in the current panel; it can reach
        /// serviceDatas.Count once every entry has a result, and then SetCurrent and ServiceResult
        /// return without doing anything.
        /// </summary>
        private int currentIndex;
        private Image currentIcon;
        private Animator contentAnim;
        private Animator currAnim;
        public override void Awake()
        {
            base.Awake();
            currentIcon = view["content/current/type/Icon"].GetComponent<Image>();
            content = view["content/bg"];
            currentType = view["content/current"];
            btn = view["content/current"].GetComponent<Button>();
            // Starts with the row visible; the current panel appears only when IE_ShowCurrent
            // finishes, and clicking it runs ShowServiceType again.
            currentType.SetActive(false);
			btn.onClick.AddListener(OnClick);

            contentAnim = view["content/bg"].GetComponent<Animator>();
            currAnim = view["content/current"].GetComponent<Animator>();

            // Init clears and refills this list from the caller's list instead of keeping the
            // caller's list object.
            serviceDatas = new List<ServiceData>();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            btn.onClick.RemoveAllListeners();
        }

        public void Init(Transform target, List<ServiceData> serviceDatas)
        {
            // Stays 0 when no entry is NOMAL; for example states [SUCCESS, NOMAL, NOMAL] give
            // currentIndex 1.
            currentIndex = 0;
            for(int i = 0; i < serviceDatas.Count; i++)
            {
                if(serviceDatas[i].state == SERVICE_STATE.NOMAL)
                {
                    currentIndex = i;
                    break;
                }
            }

            targetTs = target;
			GameUtils.SetUIItemPosition(targetTs, transform);
            this.serviceDatas.Clear();
			// Entry i maps to the one-based child type_(i+1).
			for (int i = 0; i < serviceDatas.Count; i++)
            {
                this.serviceDatas.Add(serviceDatas[i]);
				if (!view["content/bg/type_" + (i + 1)].activeSelf)
				{
					view["content/bg/type_" + (i + 1)].SetActive(true);
				}
                string spriteStr = "";
                // SUCCESS and FAIL get their own backgrounds; every other state, NOMAL included,
                // uses the BG02 sprite.
                switch (serviceDatas[i].state)
                {
                    case SERVICE_STATE.SUCCESS: spriteStr = "Sprite/New/Progress_BG04.png"; break;
                    case SERVICE_STATE.FAIL: spriteStr = "Sprite/New/Progress_BG03.png"; break;
                    default: spriteStr = "Sprite/New/Progress_BG02.png"; break;
                }
                view["content/bg/type_" + (i + 1)].GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite(spriteStr);
				view["content/bg/type_" + (i + 1) + "/Icon"].GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite(GameDataMgr.Instance.ItemIconStr(serviceDatas[i].serviceType, serviceDatas[i].typeItemIndex));
			}

			// Hides the slots past the list's end, so a two-entry list leaves type_3 hidden.
			for (int i = serviceDatas.Count; i < 3; i++)
			{
				if (view["content/bg/type_" + (i + 1)].activeSelf)
				{
					view["content/bg/type_" + (i + 1)].SetActive(false);
				}
			}

            ShowServiceType();

            SetCurrent();
        }

		private void OnClick()
		{
            ShowServiceType();
		}

        public void ShowServiceType()
        {
            ShowAllType();
            // The handle is kept so HideType can stop this coroutine; the one started by
            // ProgressShow is not stored.
            coroutine = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_ShowCurrent());
        }

        private IEnumerator IE_ShowCurrent()
        {
            // The row stays visible for 1.9 s; if the game has left MAIN by then, the swap is
            // dropped.
            yield return new WaitForSeconds(1.9f);
            if (GameDataMgr.Instance.gameState != GameState.MAIN) { yield break; }
            contentAnim.Play("ServiceUIClose");
            // Gives the close animation 0.15 s to play before the row is deactivated.
            yield return new WaitForSeconds(0.15f);
            if (GameDataMgr.Instance.gameState != GameState.MAIN) { yield break; }
            content.SetActive(false);
            currentType.SetActive(true);
        }

        public void ProgressShow(Action callBack)
        {
			GameUtils.SetUIItemPosition(targetTs, transform);
            ShowAllType();
            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEShowProgress(callBack));
        }

        private IEnumerator IEShowProgress(Action callBack)
        {
            yield return new WaitForSeconds(1.9f);
            if (GameDataMgr.Instance.gameState != GameState.MAIN) { yield break; }
            // The close animation only plays if the row is actually visible in the hierarchy.
            if(content.activeInHierarchy)
            {
                contentAnim.Play("ServiceUIClose");
            }
            yield return new WaitForSeconds(0.15f);
            if (GameDataMgr.Instance.gameState != GameState.MAIN) { yield break; }
            if (gameObject != null && targetTs != null)
            {
                // The object is hidden only when the target has a CarCtrl that is not waiting;
                // otherwise it stays visible. The callback runs in both cases once the gameState
                // checks pass.
                if(targetTs.GetComponent<CarCtrl>() != null && !targetTs.GetComponent<CarCtrl>().isWaiting)
                {
                    gameObject.SetActive(false);
                }
            }
            callBack?.Invoke();
        }

        public void ServiceResult(bool isDone)
        {
            // Once every entry has a result, further calls are ignored.
            if(currentIndex >= serviceDatas.Count)
            {
                return;
            }
            // Example: with three entries and currentIndex 1, ServiceResult(false) sets entry 1 to
            // FAIL, paints type_2 with BG03, moves to index 2 and shows entry 2's icon in the
            // current panel.
            serviceDatas[currentIndex].state = isDone ? SERVICE_STATE.SUCCESS : SERVICE_STATE.FAIL;
            string spriteStr = isDone ? "Sprite/New/Progress_BG04.png" : "Sprite/New/Progress_BG03.png";
            view["content/bg/type_" + (currentIndex + 1)].GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite(spriteStr);
            currentIndex++;
            SetCurrent();
        }

        private void SetCurrent()
        {
            if(currentIndex >= serviceDatas.Count)
            {
                return;
            }
            currentIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite(GameDataMgr.Instance.ItemIconStr(serviceDatas[currentIndex].serviceType, serviceDatas[currentIndex].typeItemIndex));
        }

        private void ShowAllType()
        {
            // Re-activates and repositions only if the object was deactivated earlier, for example
            // by IEShowProgress or HideType.
            if(!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                GameUtils.SetUIItemPosition(targetTs, transform);
            }
            content.SetActive(true);
            currentType.SetActive(false);
        }

        public void HideType()
        {
            if(coroutine != null)
            {
                UnitySingleton<ILRuntimeWrapper>.Instance.IStopCoroutine(coroutine);
            }
            // Plays the close animation on whichever panel is visible, checking the current panel
            // first.
            if(currentType.activeInHierarchy)
            {
                currAnim.Play("ServiceUIClose");
            }
            else if(content.activeInHierarchy)
            {
                contentAnim.Play("ServiceUIClose");
            }
            // Deactivates after the same 0.15 s the close animation is given, unless gameState has
            // left MAIN.
            GameUtils.DelayCall(()=> {
                if (GameDataMgr.Instance.gameState != GameState.MAIN) { return; }
                gameObject.SetActive(false);
            }, 0.15f);
        }

		private void Update()
		{
			// Repositions against the target every frame while it is set.
			if (transform != null && targetTs != null)
			{
                GameUtils.SetUIItemPosition(targetTs, transform);
			}
		}
    }
}
