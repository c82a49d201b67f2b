/*
 * Keeps a pool of inactive GameObjects for reuse, keyed by GameObject.name and shared by cars,
 * roles, effects and UI items, plus a cache of Sprites built from textures. Each Get method takes
 * the oldest pooled instance for a name and reactivates it. If there is none, it instantiates the
 * prefab from ResMgr's asset cache under a category path and names the clone after the prefab, so
 * a later Recovery call files it under the same key. Recovery methods append the object to its
 * name's list, mostly remove a type-specific controller component with DestroyImmediate, and
 * deactivate it. PlayEffect links the two halves through a ParticleCtrl callback that returns the
 * effect to the pool.
 */
namespace HotFix_Project
{ 
    using LitJson;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public class GamePool : MonoBehaviour
    {
        /// <summary>
        /// Maps an object name to its idle instances. Get reads and removes index 0 and Recovery
        /// appends, so instances are reused oldest first. All categories share this one dictionary,
        /// so a car and an effect with the same name would draw from the same list.
        /// </summary>
        private Dictionary<string, ArrayList> pool;
        /// <summary>
        /// Sprites keyed by their asset path; each path is turned into a Sprite once and then
        /// reused.
        /// </summary>
        private Dictionary<string, Sprite> spritePool;

        /// <summary>
        /// Both dictionaries are created only here, so no Get or Recovery call can run before this
        /// component's Awake.
        /// </summary>
        private void Awake()
        {
            pool = new Dictionary<string, ArrayList>();
            spritePool = new Dictionary<string, Sprite>();
        }


        /// <summary>
        /// 拿汽车
        /// </summary>
        /// <param name="prefabName"></param>
        /// <returns></returns>
        public GameObject GetCar(string prefabName)
        {
            GameObject go;
            // Reuse needs both a list for the name and at least one entry; an empty list left
            // behind by earlier gets falls through to instantiation.
            if (pool.ContainsKey(prefabName) && pool[prefabName].Count > 0)
            {
                // ArrayList holds plain objects, so each entry is cast back to GameObject.
                go = pool[prefabName][0] as GameObject;
                pool[prefabName].RemoveAt(0);
                go.SetActive(true);
            }
            else
            {
                // For prefabName "Bus" the asset path is "GamePrefabs/CarPrefabs/Bus.prefab"; new
                // cars are parented under this pool's transform.
                go = GameObject.Instantiate(UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/CarPrefabs/" + prefabName + ".prefab"), this.transform);
                // Unity names clones with a "(Clone)" suffix; renaming to prefabName makes go.name
                // match the key that GetCar reads, so recycling works.
                go.name = prefabName;
            }
            return go;
        }

        /// <summary>
        /// 取效果
        /// </summary>
        /// <param name="prefabName"></param>
        /// <returns></returns>
        public GameObject GetEffect(string prefabName)
        {
            GameObject go;
            if (pool.ContainsKey(prefabName) && pool[prefabName].Count > 0)
            {
                go = pool[prefabName][0] as GameObject;
                pool[prefabName].RemoveAt(0);
                go.SetActive(true);
            }
            else
            {
                // Effects load from "Effects/<name>.prefab", the same path PlayEffect uses, so
                // both share one pool list per effect name.
                go = GameObject.Instantiate(UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("Effects/" + prefabName + ".prefab"), this.transform);
                go.name = prefabName;
            }
            return go;
        }

        /// <summary>
        /// 销毁物体
        /// </summary>
        /// <param name="go"></param>
        public void DestoryGo(GameObject go)
        {
            // The object is taken out of its pool list first so the list never keeps a destroyed
            // reference; it is destroyed whether or not it was pooled.
            if (pool.ContainsKey(go.name) && pool[go.name].Contains(go))
            {
                pool[go.name].Remove(go);
            }
            GameObject.Destroy(go);
        }


        /// <summary>
        /// 回收特效
        /// </summary>
        /// <param name="obj"></param>
        public GameObject RecoveryEffect(GameObject obj)
        {
            // The object is filed under its name before the null checks below run.
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            // When the object or this pool's GameObject is already gone, null is returned and
            // nothing is deactivated or reparented.
            if (obj == null || this.gameObject == null)
            {
                return null;
            }
            obj.SetActive(false);
            // Reparenting under the pool brings back effects that callers moved elsewhere while
            // they were in use.
            obj.transform.SetParent(this.transform);
            return obj;
        }


        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="effectName"></param>
        /// <param name="pos"></param>
        /// <param name="call"></param>
        /// <returns></returns>
        public GameObject PlayEffect(string effectName, Vector3 pos, System.Action call = null)
        {
            GameObject effect;
            if (pool.ContainsKey(effectName) && pool[effectName].Count > 0)
            {
                effect = pool[effectName][0] as GameObject;
                pool[effectName].RemoveAt(0);
                effect.SetActive(true);
            }
            else
            {
                effect = GameObject.Instantiate(UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("Effects/" + effectName + ".prefab"), this.transform);
                effect.name = effectName;
            }
            // A ParticleCtrl is added the first time a prefab lacks one, so every played effect
            // can report its end through callBack.
            var ctrl = effect.GetComponent<ParticleCtrl>();
            if (ctrl == null)
            {
                ctrl = effect.AddComponent<ParticleCtrl>();
            }
            // The caller's callback runs first, then the effect is returned to the pool, so the
            // callback still sees it active. Assigning callBack on every play replaces the
            // callback from the effect's previous use.
            Action action = () =>
            {
                call?.Invoke();
                RecoveryEffect(effect);
            };
            ctrl.callBack = action;
            // Position is set before Play so the particles start at pos; the prefab root must
            // carry a ParticleSystem.
            effect.transform.position = pos;
            effect.GetComponent<ParticleSystem>().Play();
            return effect;
        }

        /// <summary>
        /// 回收汽车
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public GameObject RecoveryCar(GameObject obj)
        {
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            // RemoveAllEffect runs while the CarCtrl still exists. DestroyImmediate then strips
            // the controller at once instead of at frame end, so a car handed out again by GetCar
            // comes back with no CarCtrl.
            var ctrl = obj.GetComponent<CarCtrl>();
            if (ctrl != null)
            {
                ctrl.RemoveAllEffect();
                GameObject.DestroyImmediate(ctrl);
            }
            obj.SetActive(false);
            return obj;
        }

        /// <summary>
        /// 回收NPC车
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public GameObject RecoveryNPCCar(GameObject obj)
        {
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            // Same as RecoveryCar but for CarNPCCtrl, with no effect cleanup; NPC cars keep their
            // current parent.
            var ctrl = obj.GetComponent<CarNPCCtrl>();
            if (ctrl != null)
            {
                GameObject.DestroyImmediate(ctrl);
            }
            obj.SetActive(false);
            return obj;
        }


        /// <summary>
        /// 拿UI特效
        /// </summary>
        /// <param name="prefabName"></param>
        /// <returns></returns>
        public GameObject GetUIEffect(string prefabName)
        {
            GameObject go;
			if (pool.ContainsKey(prefabName) && pool[prefabName].Count > 0)
            {
                go = pool[prefabName][0] as GameObject;
                pool[prefabName].RemoveAt(0);
                go.SetActive(true);
            }
            else
            {
                // New UI effects are parented under UIMgr's UIEffectContent; reused ones are not
                // reparented and keep whatever parent they had.
                go = GameObject.Instantiate(UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("Effects/UIEffects/" + prefabName + ".prefab"), UIMgr.Instance.UIEffectContent.transform);
                go.name = prefabName;
            }
            return go;
        }

        /// <summary>
        /// 回收UI特效
        /// </summary>
        /// <param name="obj"></param>
        public GameObject RecoveryUIEffect(GameObject obj)
        {
            // `this == null` uses Unity's overloaded equality, so it catches a destroyed pool. The
            // checks run before the dictionary is touched, so nothing is pooled in that case.
            if (this == null || obj == null || this.gameObject == null)
            {
                return null;
            }
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            obj.SetActive(false);
            return obj;
        }

        /// <summary>
        /// 拿人
        /// </summary>
        /// <param name="prefabName"></param>
        /// <returns></returns>
        public GameObject GetRole(string prefabName)
        {
            GameObject go;
			if (pool.ContainsKey(prefabName) && pool[prefabName].Count > 0)
            {
                go = pool[prefabName][0] as GameObject;
                pool[prefabName].RemoveAt(0);
                go.SetActive(true);
            }
            else
            {
                // Roles load from "GamePrefabs/RolePrefabs/<name>.prefab"; workers and customers
                // both come from here.
                go = GameObject.Instantiate(UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GamePrefabs/RolePrefabs/" + prefabName + ".prefab"), this.transform);
                go.name = prefabName;
            }
            return go;
        }

        /// <summary>
        /// 回收工人
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public GameObject RecoveryWorker(GameObject obj)
        {
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            // The WorkerCtrl is removed so that a role taken again by GetRole carries no worker
            // controller.
            var ctrl = obj.GetComponent<WorkerCtrl>();
            if (ctrl != null)
            {
                GameObject.DestroyImmediate(ctrl);
            }
            obj.SetActive(false);
            return obj;
        }

        /// <summary>
        /// 回收顾客
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public GameObject RecoveryCunstomer(GameObject obj)
        {
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            // Same clean-up as RecoveryWorker, but the component removed is CustomerCtrl.
            var ctrl = obj.GetComponent<CustomerCtrl>();
            if (ctrl != null)
            {
                GameObject.DestroyImmediate(ctrl);
            }
            obj.SetActive(false);
            return obj;
        }


        /// <summary>
        /// 拿UI脚本
        /// </summary>
        /// <param name="prefabName"></param>
        /// <param name="isItem"></param>
        /// <returns></returns>
        public GameObject GetUIItem(string prefabName, bool isItem = true)
        {
            GameObject go;
			// isItem true uses UIMgr's UIItemContent and false uses the root canvas. Unlike the
			// other getters, a reused instance is reparented here on every get.
			Transform parent = isItem ? UIMgr.Instance.UIItemContent.transform : UIMgr.Instance.canvas.transform;
            if (pool.ContainsKey(prefabName) && pool[prefabName].Count > 0)
            {
                go = pool[prefabName][0] as GameObject;
                pool[prefabName].RemoveAt(0);
                go.transform.SetParent(parent);
                go.SetActive(true);
            }
            else
            {
                go = GameObject.Instantiate(UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>("GUI/UIItem/" + prefabName + ".prefab"), parent);
                go.name = prefabName;
            }
            return go;
        }

        /// <summary>
        /// 回收进度ui
        /// </summary>
        /// <param name="obj"></param>
        public void RecoveryProgressUI(GameObject obj)
        {
            // A null object returns before any pool change; unlike most Recovery methods this one
            // returns nothing.
            if (obj == null)
            {
                return;
            }
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            var iprogress = obj.GetComponent<WorkProgressUI>();
            if (iprogress != null)
            {
                GameObject.DestroyImmediate(iprogress);
            }
            obj.SetActive(false);
        }

        /// <summary>
        /// 回收工作台ui
        /// </summary>
        /// <param name="obj"></param>
        public GameObject RecoveryServiceTypeUI(GameObject obj)
        {
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            // The ServiceTypeUI component is removed with DestroyImmediate before the object is
            // pooled.
            var iprogress = obj.GetComponent<ServiceTypeUI>();
            if (iprogress != null)
            {
                GameObject.DestroyImmediate(iprogress);
            }
            obj.SetActive(false);
            return obj;
        }

        /// <summary>
        /// 回收表情ui
        /// </summary>
        /// <param name="obj"></param>
        public GameObject RecoveryExpressionUI(GameObject obj)
        {
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            // Removing CarExpression here means each reuse of the bubble runs that component's
            // set-up again only if it is added anew.
            var iprogress = obj.GetComponent<CarExpression>();
            if (iprogress != null)
            {
                GameObject.DestroyImmediate(iprogress);
            }
            obj.SetActive(false);
            return obj;
        }


        /// <summary>
        /// 回收获得金币ui
        /// </summary>
        /// <param name="obj"></param>
        public GameObject RecoveryGetMoneyUIItem(GameObject obj)
        {
            if (pool.ContainsKey(obj.name))
            {
                pool[obj.name].Add(obj);
            }
            else
            {
                pool[obj.name] = new ArrayList() { obj };
            }
            var ctrl = obj.GetComponent<GetMoneyUIItem>();
            if (ctrl != null)
            {
                GameObject.DestroyImmediate(ctrl);
            }
            // The item is moved back under UIItemContent before it is deactivated.
            obj.transform.SetParent(UIMgr.Instance.UIItemContent.transform);
            obj.SetActive(false);
            return obj;
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="spritename"></param>
        /// <returns></returns>
        public Sprite GetSprite(string spritename)
        {
            // A null or empty name returns null and caches nothing.
            if (string.IsNullOrEmpty(spritename))
            {
                return null;
            }

            if (spritePool.ContainsKey(spritename))
            {
                return spritePool[spritename];
            }

            // A missing texture returns null without caching, so the next call for that path tries
            // to load it again.
            var tex = UnitySingleton<ResMgr>.Instance.GetAssetCache<Texture2D>(spritename);
            if (tex == null)
            {
                return null;
            }

            // The rect covers the whole texture, for example Rect(0, 0, 128, 64) for a 128x64
            // image. Vector2.zero puts the pivot at the bottom-left corner.
            Sprite s = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
            spritePool[spritename] = s;

            return s;
        }


        /// <summary>
        /// 爆炸金币效果
        /// </summary>
        /// <param name="pos"></param>
        public void PlayCollectMoney(Vector3 pos)
        {
            // The coin effect always plays; the sound plays only when pos is on screen.
            PlayEffect("CollectMoney", pos);
            if (GameUtils.IsInScreen(pos))
            {
                SoundMgr.Instance.PlaySound("Sounds/RES_GoldCoins.wav");
            }
        }

        /// <summary>
        /// 维修完成金币效果
        /// </summary>
        /// <param name="pos"></param>
        public void PlayReipairCollectMoney(Vector3 pos)
        {
            // Uses the same "CollectMoney" effect as PlayCollectMoney, but a different sound clip,
            // also gated on being on screen.
            PlayEffect("CollectMoney", pos);
            if (GameUtils.IsInScreen(pos))
            {
                SoundMgr.Instance.PlaySound("Sounds/RepairComplete.ogg");
            }
        }


    }
}
