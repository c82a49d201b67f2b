/*
 * Drives a floating progress bar that follows a target transform while a worker services a car,
 * and pays out when the timer ends. Init works out the duration from config and resets the timer.
 * If the service item is locked, it shows a dialog for 2.5 seconds instead and reports the service
 * as failed. Update runs one of these two paths each frame. Both paths invoke the completion
 * callback and hand this object back to the pool. The two ad events can cut a running timer short,
 * and the bar's button hands the display over to the car's service-type UI.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// 进度条
namespace HotFix_Project
{
    public class WorkProgressUI : UICtrl
    {
        private Transform targetTs;
        private Image progressBar;
        private Image serviceIcon;

        /// <summary>
        /// Length of the job in seconds, compared against nowTime, the seconds elapsed so far,
        /// which Update advances.
        /// </summary>
        private float workTime;
        private float nowTime;
        /// <summary>
        /// Countdown for the locked-item dialog; Update ends the failure path when it reaches zero.
        /// </summary>
        private float cannotTime;
        /// <summary>
        /// Guards the failure path so the callback and pool recovery run once, although cannotTime
        /// keeps falling below zero.
        /// </summary>
        private bool showText;

        /// <summary>
        /// Three localized message templates; the service name is passed to string.Format as their
        /// argument.
        /// </summary>
        private List<string> dialogStr;

        private ServiceData serviceData;

        private GameObject dialogGo;
        public GameObject progressGO;
        private Text dialogText;

        private Button progressBtn;

        private Action OnCompleted;

        private WorkerCtrl worker;

        /// <summary>
        /// Set once an ad speed-up has been applied, so the matching event cannot restart the short
        /// timer.
        /// </summary>
        private bool isTestSpeed;
        private bool isAdTeam;
        private bool canService;

        private Animator progressAnim;

        /// <summary>
        /// Set when the timer finishes, so the payout does not repeat during the 0.15 s close delay
        /// before recycling.
        /// </summary>
        private bool isComplete;

        /// <summary>
        /// Localized name of the serviced item, used in the locked dialog text.
        /// </summary>
        private string serviceStr;

        public override void Awake()
        {
            base.Awake();
            progressBar = view["ProgressGo/Progress_Bar"].GetComponent<Image>();
            serviceIcon = view["ProgressGo/Testing_Icon"].GetComponent<Image>();
            progressGO = view["ProgressGo"];
            dialogGo = view["Dialog_Frame"];

            progressGO.SetActive(true);
            progressAnim = view["ProgressGo"].GetComponent<Animator>();
            progressBtn = progressGO.GetComponent<Button>();
            // The dialog stays hidden until Init finds a locked item.
            dialogGo.SetActive(false);

            dialogText = view["Dialog_Frame/Text"].GetComponent<Text>();
            dialogStr = new List<string> {
                LanMgr.Instance.GetStr("4000000071"),
                LanMgr.Instance.GetStr("4000000072"),
                LanMgr.Instance.GetStr("4000000073")
            };

            // The event listeners registered here are removed in OnDestroy.
            AddEvent();
        }

        private void AddEvent()
        {
            EventMgr.Instance.AddListener("AD_CHECKOUTSPEED", OnADTestWorkSpeed);
            EventMgr.Instance.AddListener("AD_TEAM", OnADTeam);
            progressBtn.onClick.AddListener(OnProgressBtnClick);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            EventMgr.Instance.RemoveListener("AD_CHECKOUTSPEED", OnADTestWorkSpeed);
            EventMgr.Instance.RemoveListener("AD_TEAM", OnADTeam);
            progressBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Returns false when the item is locked, and the object then shows the dialog and fails
        /// the service instead of timing it. _repairTime left at float.MaxValue means no override,
        /// so the duration comes from config.
        /// </summary>
        public bool Init(WorkerCtrl worker, Transform target,  Action onComplete, ServiceData serviceData = null, float _repairTime = float.MaxValue)
        {
            this.serviceData = serviceData;
            this.worker = worker;
            canService = true;
            progressBar.fillAmount = 0f;
            targetTs = target;

            // Places the bar over the target at once, so it does not sit at a stale position until
            // the first Update.
            GameUtils.SetUIItemPosition(targetTs, transform);

            nowTime = 0;
            if(serviceData != null)
            {
                if(serviceData.serviceType == SERVICE_TYPE.TEST)
                {
                    serviceIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/Testing_Icon.png");
                    // Example: a WaitTime of 10 with diamondTestworkEfficiency 0.2 gives 10 × 0.8
                    // = 8 seconds.
                    workTime = float.Parse(GameDataMgr.Instance.testWorkLevelUpConfiges[GameDataMgr.Instance.playerData.testWorkIndex].WaitTime, CultureInfo.InvariantCulture);
                    workTime *= (1 - GameDataMgr.Instance.diamondTestworkEfficiency);
                    if(GameMgr.Instance.isAdTestWork)
                    {
                        isTestSpeed = true;
                        // An active ad speed-up replaces the computed time with half a second.
                        workTime = 0.5f;
                    }
                    else
                    {
                        isTestSpeed = false;
                    }
                }
                else
                {
                    serviceIcon.overrideSprite = GameMgr.Instance.gamePool.GetSprite(GameDataMgr.Instance.ItemIconStr(serviceData.serviceType, serviceData.typeItemIndex));
                    switch (serviceData.serviceType)
                    {
                        case SERVICE_TYPE.REPAIR:
                            serviceStr = LanMgr.Instance.GetStr(GameDataMgr.Instance.repairConfigs[serviceData.typeItemIndex].Name);
                            // Each branch differs only in its config table and unlock list, and a
                            // locked index in any of them switches to the dialog path.
                            if (!GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Contains(serviceData.typeItemIndex))
							{
								progressGO.SetActive(false);
								dialogGo.SetActive(true);
								// Random.Range with int arguments excludes the upper bound, so any
								// of the three templates can be chosen.
								dialogText.text = string.Format(dialogStr[UnityEngine.Random.Range(0, dialogStr.Count)], serviceStr);
								cannotTime = 2.5f;
								showText = true;
								canService = false;
                            }
                            break;
                        case SERVICE_TYPE.WASH:
                            serviceStr = LanMgr.Instance.GetStr(GameDataMgr.Instance.washConfigs[serviceData.typeItemIndex].Name);
                            if (!GameDataMgr.Instance.workshopData.washItemUnlockIndex.Contains(serviceData.typeItemIndex))
							{
								progressGO.SetActive(false);
								dialogGo.SetActive(true);
								dialogText.text = string.Format(dialogStr[UnityEngine.Random.Range(0, dialogStr.Count)], serviceStr);
								cannotTime = 2.5f;
								showText = true;
								canService = false;
							}
                            break;
                        case SERVICE_TYPE.PAINT:
                            serviceStr = LanMgr.Instance.GetStr(GameDataMgr.Instance.paintConfigs[serviceData.typeItemIndex].Name);
							if (!GameDataMgr.Instance.workshopData.paintItemUnlockIndex.Contains(serviceData.typeItemIndex))
							{
								progressGO.SetActive(false);
								dialogGo.SetActive(true);
								dialogText.text = string.Format(dialogStr[UnityEngine.Random.Range(0, dialogStr.Count)], serviceStr);
								cannotTime = 2.5f;
								showText = true;
								canService = false;
							}
                            break;
                        case SERVICE_TYPE.PERFORMANCE:
                            serviceStr = LanMgr.Instance.GetStr(GameDataMgr.Instance.performanceConfigs[serviceData.typeItemIndex].Name);
                            if (!GameDataMgr.Instance.workshopData.performanceItemUnlockIndex.Contains(serviceData.typeItemIndex))
							{
								progressGO.SetActive(false);
								dialogGo.SetActive(true);
								dialogText.text = string.Format(dialogStr[UnityEngine.Random.Range(0, dialogStr.Count)], serviceStr);
								cannotTime = 2.5f;
								showText = true;
								canService = false;
							}
                            break;
                    }
                    // This duration is still computed for a locked item, but Update never uses it
                    // because canService is false.
                    workTime = float.Parse(GameDataMgr.Instance.ItemTime(serviceData.serviceType, serviceData.typeItemIndex), CultureInfo.InvariantCulture);
                    workTime *= (1 - GameDataMgr.Instance.diamondRepairEfficiency);
                    if(GameMgr.Instance.isAdTeam)
                    {
                        isAdTeam = true;
                        workTime = 0.5f;
                    }
                    else
                    {
                        isAdTeam = false;
                    }
                }
            }

            if(worker != null)
            {
                // The worker's level further scales the time. Example: 8 seconds with Reducetime
                // 0.25 becomes 6. The ad value of 0.5 seconds is scaled too.
                float rt = float.Parse(GameDataMgr.Instance.workerLevelUpConfigs[GameDataMgr.Instance.workshopData.workerDatas[worker.workerIndex].levelIndex].Reducetime, CultureInfo.InvariantCulture);
                workTime *= (1 - rt);
            }
            OnCompleted = onComplete;
            if(_repairTime != float.MaxValue)
            {
                // An explicit duration overrides every reduction above, including the ad
                // half-second.
                workTime = _repairTime;
            }

            return canService;
        }

        private void OnADTestWorkSpeed(string evt, object obj)
        {
            if(serviceData != null && serviceData.serviceType == SERVICE_TYPE.TEST && !isTestSpeed)
            {
                isTestSpeed = true;
                // The test now ends half a second from the current moment, whatever time was left.
                workTime = nowTime + 0.5f;
            }
        }

        private void OnADTeam(string evt, object obj)
        {
            if(serviceData == null)
            {
                return;
            }
            if(serviceData.serviceType == SERVICE_TYPE.REPAIR || serviceData.serviceType == SERVICE_TYPE.WASH || serviceData.serviceType == SERVICE_TYPE.PAINT || serviceData.serviceType == SERVICE_TYPE.PERFORMANCE)
            {
                if(!isAdTeam)
                {
                    isAdTeam = true;
                    // isAdTeam is set even during the locked dialog, but the timer only changes
                    // when the service is actually running.
                    if(canService)
                    {
                        workTime = nowTime + 0.5f;
                    }
                }
            }
        }

        private void Update()
        {
            // Both references are checked so the bar stops tracking and timing once the target is
            // gone.
            if (transform != null && targetTs != null)
            {
                GameUtils.SetUIItemPosition(targetTs, transform);
                if (!canService)
                {
                    cannotTime -= Time.deltaTime;
                    // The failure path reveals the progress bar again before recycling.
                    if (cannotTime <= 0 && showText)
					{
                        showText = false;
						dialogGo.SetActive(false);
						progressGO.SetActive(true);

                        // For a car, the failed service marks it not perfect and reports a
                        // negative result to its service-type UI.
                        if(targetTs.gameObject.GetComponent<CarCtrl>() != null)
                        {
                            targetTs.gameObject.GetComponent<CarCtrl>().isPerfect = false;
                            targetTs.gameObject.GetComponent<CarCtrl>().serviceTypeUI.ServiceResult(false);
                        }

						OnCompleted?.Invoke();
						GameMgr.Instance.gamePool.RecoveryProgressUI(gameObject);
					}
                }
                else
                {
                    if(!isComplete)
                    {
                        nowTime += Time.deltaTime;
                        // Example: 3 of 6 seconds gives a half-filled bar. Image.fillAmount is
                        // clamped to the range 0 to 1.
                        progressBar.fillAmount = nowTime / workTime;
                        if (nowTime >= workTime)
                        {
                            isComplete = true;
                            if (targetTs.gameObject.GetComponent<CarCtrl>() != null)
                            {
                                // Money and popularity are paid only when the target is a car.
                                // Both are zero for test or empty services.
                                long elec = ServiceMoney();
                                int pop = ServicePopularity();
                                if (elec > 0)
                                {
                                    // The amount goes through GameUtils' list form both for the
                                    // popup text and for adding to myMoney.
                                    List<int> _get = GameUtils.NumToList(elec);
                                    string str = GameUtils.ListToStr(_get);
                                    GetMoneyUIItem uiItem = GameMgr.Instance.gamePool.GetUIItem("GetMoneyUIItem", true).AddComponent<GetMoneyUIItem>();
                                    Transform target = targetTs.GetComponent<CarCtrl>().currentPlace.transform;
                                    uiItem.Init(target, str);
                                    if(GameMgr.Instance.isAdDoubleCheckout)
                                    {
                                        // With double checkout, a second money popup appears 0.3 s
                                        // later, and both the money and the popularity are
                                        // doubled. This doubling happens only when money is
                                        // greater than zero.
                                        GameUtils.DelayCall(() => {
                                            // The delayed call is skipped if the game has left the
                                            // main state.
                                            if (GameDataMgr.Instance.gameState != GameState.MAIN) { return; }
											uiItem = GameMgr.Instance.gamePool.GetUIItem("GetMoneyUIItem", true).AddComponent<GetMoneyUIItem>();
											uiItem.Init(target, str);
										}, 0.3f);
                                        _get = GameUtils.Mult(_get, 2);
                                        pop *= 2;
                                    }
                                    GameDataMgr.Instance.myMoney = GameUtils.Add(GameDataMgr.Instance.myMoney, _get);
									GameMgr.Instance.gamePool.PlayReipairCollectMoney(targetTs.GetComponent<CarCtrl>().currentPlace.transform.position);

                                }
                                if (pop > 0)
                                {
                                    GameDataMgr.Instance.popularity += pop;
                                }
                                targetTs.gameObject.GetComponent<CarCtrl>().ServiceResult(true);
                                targetTs.gameObject.GetComponent<CarCtrl>().RemoveCarEffect(serviceData.serviceType);
							}

							// The close animation plays first. The callback and pool recovery wait
							// 0.15 s for it, and are skipped outside the main state.
							progressAnim.Play("ServiceUIClose");
							GameUtils.DelayCall(() => {
                                if (GameDataMgr.Instance.gameState != GameState.MAIN) { return; }
								OnCompleted?.Invoke();
								GameMgr.Instance.gamePool.RecoveryProgressUI(gameObject);
							}, 0.15f);
                        }
                    }
                }
            }
        }

        private int ServicePopularity()
        {
            int popularity = 0;
            // NONE and TEST services earn no popularity.
            if(serviceData == null || serviceData.serviceType == SERVICE_TYPE.NONE || serviceData.serviceType == SERVICE_TYPE.TEST)
            {
                return 0;
            }
            popularity = GameDataMgr.Instance.ItemGetPopularity(serviceData.serviceType, serviceData.typeItemIndex);
            return popularity;
        }

        private long ServiceMoney()
        {
            // ServicePopularity and this method exclude the same service types.
            if(serviceData == null || serviceData.serviceType == SERVICE_TYPE.NONE || serviceData.serviceType == SERVICE_TYPE.TEST)
            {
                return 0;
            }
            string str = "服务名称：" + serviceStr;
            long money = GameDataMgr.Instance.ItemGetMoney(serviceData.serviceType, serviceData.typeItemIndex);
            str += ("  基础收益金钱：" + money.ToString());
            // The worker's skill level sets the money bonus ratio.
            float wsl = float.Parse(GameDataMgr.Instance.workersSkillLevelConfigs[GameDataMgr.Instance.workshopData.workerDatas[worker.workerIndex].skillIndex].MoneyPromotionRatio, CultureInfo.InvariantCulture);
            str += ("  技能收益加成：" + (1 + wsl).ToString());
            // Example: base 100 with a skill ratio of 0.5 gives CeilToInt(150) = 150. A popularity
            // multiplier of 2 then gives 300, and a diamond revenue of 0.5 gives 450. The later
            // casts to long truncate.
            money = Mathf.CeilToInt(money * (1 + wsl));
            str += ("  实际金钱收益：" + money.ToString());
            float pm = GameDataMgr.Instance.GetMoneyByPopularty();
            str += ("  声望等级获取金钱比例：" + pm.ToString());
            money = (long)(money * GameDataMgr.Instance.GetMoneyByPopularty());
            str += ("钻石获取金钱比例：" + (1 + GameDataMgr.Instance.diamondAllRevenue).ToString());
            money = (long)(money * (1 + GameDataMgr.Instance.diamondAllRevenue));
            str += ("  最终获取金钱：" + money.ToString());
            str += ("  获得声望：" + ServicePopularity().ToString());
            return money;
        }

        /// <summary>
        /// The click does nothing unless the target is a car with a service-type UI.
        /// </summary>
        private void OnProgressBtnClick()
        {
            if (targetTs.gameObject.GetComponent<CarCtrl>() != null && targetTs.gameObject.GetComponent<CarCtrl>().serviceTypeUI != null)
			{
                progressAnim.Play("ServiceUIClose");
                GameUtils.DelayCall(()=> {
                    if (GameDataMgr.Instance.gameState != GameState.MAIN) { return; }
					// The car's service-type UI takes over, and when it finishes the bar's open
					// animation plays again.
					targetTs.gameObject.GetComponent<CarCtrl>().serviceTypeUI.ProgressShow(()=> {
                        // This Unity null check skips the animation if the progress object was
                        // destroyed while the other UI was shown.
                        if (this != null && gameObject != null)
                        {
						    progressAnim.Play("ServiceUI");
                        }
                    });
				}, 0.15f);
			}
		}
    }
}
