/*
 * Base behaviour for UI panels. Awake indexes every descendant by its slash-joined path so that
 * subclasses can look widgets up by name, and the class tracks the buttons it wires and the
 * effects it spawns. Close clears button listeners and may play a closing animation before
 * destroying the panel. After that it checks the UI containers' child counts and may trigger a
 * GameMgr event or a GuideMgr guide. OnDestroy returns tracked effects to the pool and clears the
 * listeners again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    //UI控制脚本
    public class UICtrl : MonoBehaviour
    {
        //存一下所有子物体
        public Dictionary<string, GameObject> view;
        //存一下所有特效物体
        List<GameObject> uiEffects;
        public Animator animator;
        private List<Button> buttons;
        /// <summary>
        /// Depth-first walk keyed by path: a child "OkBtn" under "Panel" is stored as
        /// "Panel/OkBtn". If a key already exists, that child and its whole subtree are skipped, so
        /// the first of two same-named siblings wins.
        /// </summary>
        void load_all_object(GameObject root, string path)
        {
            foreach (Transform element in root.transform)
            {
                if (!view.ContainsKey(path + element.gameObject.name))
                {
                    view.Add(path + element.gameObject.name, element.gameObject);
                    load_all_object(element.gameObject, path + element.gameObject.name + "/");
                }
            }
        }

        public virtual void Awake()
        {
            view = new Dictionary<string, GameObject>();
            buttons = new List<Button>();
            load_all_object(gameObject, "");
            uiEffects = new List<GameObject>();
            animator = gameObject.GetComponent<Animator>();
        }
        public virtual void OnDestroy()
        {
            foreach (GameObject item in uiEffects)
            {
                if (item != null)
                {
                    // Live effects go back to the pool rather than being destroyed; ones already
                    // destroyed compare equal to null under Unity's overloaded check and are
                    // skipped.
                    GameMgr.Instance.gamePool.RecoveryUIEffect(item);
                }
            }
            RemoveEvent();
        }
        public GameObject PlayEffect(string effName)
        {
            GameObject go;
            if (GameMgr.Instance.gamePool != null)
            {
                go = GameMgr.Instance.gamePool.GetUIEffect(effName);
            }
            else
            {
                // Without a pool the prefab is instantiated from the ResMgr asset cache under
                // UIEffectContent; for example, effName "Star" loads
                // Effects/UIEffects/Star.prefab.
                go = UnityEngine.Object.Instantiate(UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("Effects/UIEffects/" + effName + ".prefab"), UIMgr.Instance.UIEffectContent.transform);
            }
            if (!this.uiEffects.Contains(go))
            {
                this.uiEffects.Add(go);
            }
            return go;
        }

        public void RemoveEffect(GameObject obj)
        {
            if (uiEffects.Contains(obj))
            {
                this.uiEffects.Remove(obj);
                // Unlike OnDestroy, this destroys the effect instead of returning it to the pool.
                UnityEngine.Object.Destroy(obj);
            }
        }

        //添加按钮监听
        public void AddButtonListener(string view_name, UnityEngine.Events.UnityAction onclick)
        {
            // The dictionary indexer throws KeyNotFoundException when view_name is not a path
            // collected in Awake.
            Button button = view[view_name].GetComponent<Button>();
            if (button == null)
            {
                Debug.LogWarning("UI_manager add_button_listener: not Button Component!");
                return;
            }
            button.onClick.AddListener(onclick);
            // Recording the button lets RemoveEvent clear its listeners later; each button is
            // listed once even when several listeners are added.
            if (!buttons.Contains(button))
            {
                buttons.Add(button);
            }
        }

        //添加滑动条监听
        public void AddSliderListener(string view_name, UnityEngine.Events.UnityAction<float> on_value_changle)
        {
            Slider slider = view[view_name].GetComponent<Slider>();
            if (slider == null)
            {
                return;
            }
            // Slider listeners are not recorded, so RemoveEvent leaves them in place.
            slider.onValueChanged.AddListener(on_value_changle);
        }

        /// <summary>
        /// Callback that Close() runs just before destroying the panel; it is set through
        /// Close(Action).
        /// </summary>
        private Action call;

        public virtual void Close(Action call = null)
        {
            this.call = call;
            Close();
        }
        public virtual void Close()
        {
            // Listeners are cleared first so that buttons cannot fire again during the closing
            // animation.
            RemoveEvent();
            if (animator != null)
            {
                AnimationClip[] clips;
                clips = animator.runtimeAnimatorController.animationClips;
                // Plays the first clip named CloseUI or CloseUI_Item in controller order. If
                // neither exists, nothing plays, but the 0.5 second delay still applies.
                for (int i = 0; i < clips.Length; ++i)
                {
                    AnimationClip clip = clips[i];
                    if (clip != null)
                    {
                        if (clip.name == "CloseUI")
                        {
                            animator.Play("CloseUI");
                            break;
                        }
                        else if (clip.name == "CloseUI_Item")
                        {
                            animator.Play("CloseUI_Item");
                            break;
                        }
                    }
                }
                GameUtils.DelayCall(() =>
                    {
                        if (call != null)
                        {
                            call();
                        }
                        if (this != null && gameObject != null)
                        {
                            Destroy(gameObject);
                        }
                        // Runs right after Destroy, which Unity defers to the end of the frame, so
                        // the counts still include any object awaiting destruction. An
                        // Offline_UICtrl instead requires UIContent to be empty.
                        if ((UIMgr.Instance.UIContent.transform.childCount == 1 && UIMgr.Instance.OffLineContent.transform.childCount == 0) || ((this as Offline_UICtrl) != null && UIMgr.Instance.UIContent.transform.childCount == 0))
                        {
                            // DoGuide runs only when GameMgr is missing or DoEvent returns false.
                            if (GameMgr.Instance == null || !GameMgr.Instance.DoEvent())
                            {
                                if (GuideMgr.Instance != null)
                                {
                                    GuideMgr.Instance.DoGuide();
                                }
                            }
                        }
                    }
                , 0.5f);
            }
            else
            {
                // Without an Animator the same steps run at once, and the container check has no
                // Offline_UICtrl case.
                if (call != null)
                {
                    call();
                }
                if (gameObject != null)
                {
                    Destroy(gameObject);
                }
                if (UIMgr.Instance.UIContent.transform.childCount == 1 && UIMgr.Instance.OffLineContent.transform.childCount == 0)
                {
                    if (GameMgr.Instance == null || !GameMgr.Instance.DoEvent())
                    {
                        if (GuideMgr.Instance != null)
                        {
                            GuideMgr.Instance.DoGuide();
                        }
                    }
                }
            }
        }
        protected virtual void RemoveEvent()
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].onClick.RemoveAllListeners();
            }
        }
    }
}
