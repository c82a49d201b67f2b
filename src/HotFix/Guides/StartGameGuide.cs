/*
 * Runs the twelve-step first-play tutorial. A scripted car arrives, is inspected at a parking
 * space, repaired and washed, then leaves, and the player is steered through the operation-status,
 * workshop and handbook panels before the login view opens. Steps chain through callbacks, so each
 * action starts only when the previous camera move, walk, fade or click finishes. The car and the
 * workers are kept in fields because later steps act on what earlier steps created. Step 3 must
 * run before the car-based steps, and Step 8 before the repair-workshop coroutines. The exit
 * button gives a debug shortcut that applies the tutorial's lasting results directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace HotFix_Project
{
    public class StartGameGuide : GuideCtrl
    {
        /// <summary>
        /// Created in Step3 and used by every later car step. It stays null until then, which is
        /// why OnExitGuide checks it.
        /// </summary>
        private CarCtrl car;
        /// <summary>
        /// Set in Step4's arrival callback and driven in Step5, so Step5 depends on Step4's car
        /// having parked.
        /// </summary>
        private WorkerCtrl stopWorker;
        private WorkerCtrl repairWorker;
        private WorkerCtrl washWorker;
        /// <summary>
        /// Created when the player taps the highlighted button in Step7, and read by
        /// IE_OperationStatusUI.
        /// </summary>
        private OperationStatus_UICtrl status_UICtrl;
        /// <summary>
        /// Created in Step9 and used by the three IE_UnlockItem coroutines that follow.
        /// </summary>
        private WorkShop_UICtrl repairUI;
        /// <summary>
        /// Only IE_UnlockItem3 assigns this field. Step5 and Step10 use locals of the same name for
        /// their pooled progress bars.
        /// </summary>
        private WorkProgressUI progressUI;

        public override void Awake()
        {
            base.Awake();
            _TYPE = GUIDE_TYPE.START_GAME;
            // Entry i of the list runs Step(i+1), so the order here is the tutorial order.
            StepActions = new List<Action>()
            {
                () =>{Step1();},
                () =>{Step2();},
                () =>{Step3();},
                () =>{Step4();},
                () =>{Step5();},
                () =>{Step6();},
                () =>{Step7();},
                () =>{Step8();},
                () =>{Step9();},
                () =>{Step10();},
                () =>{Step11();},
                () =>{Step12();}
            };
        }

        /// <summary>
        /// Shows the first localized line. In debug builds it also exposes the exit button, while
        /// the normal flow carries on.
        /// </summary>
        protected override void Step1()
        {
            ShowNPC(LanMgr.Instance.GetStr("1010101001"));
            if (GameLaunch.Instance.isDebug)
            {
                ExitGuide();
            }
        }

        private void Step2()
        {
            HideNPC(() => {
                // The camera sweep is a coroutine, so it is started through the ILRuntime wrapper
                // once the NPC panel has hidden.
                UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEMoveCamera());
            });
        }

        private IEnumerator IEMoveCamera()
        {
            yield return new WaitForSeconds(0.2f);
            // The camera position is captured before the first move so the second move can return
            // to the starting view.
            Vector3 pos = Camera.main.transform.position;
            // The camera flies to the StartCameraMove marker over 1.5 s, then back to the saved
            // position over 1.5 s. Only after the return does it show the top bar and the next
            // line.
            GameMgr.Instance.cameraCtrl.MoveTo(WorkSpaceMgr.Instance.GetWorkSpace("Guide/StartCameraMove").transform.position, 1.5f, () => {
                GameMgr.Instance.cameraCtrl.MovePos(pos, 1.5f, () => {
                    UIMgr.Instance.homeUI?.ShowTop();
                    string str = LanMgr.Instance.GetStr("1010101002");
                    ShowNPC(str);
                });
            }, 0.5f);
        }

        /// <summary>
        /// Each call adds another OnExitGuide listener to the same button.
        /// </summary>
        private void ExitGuide()
        {
            exitGuideBtn.gameObject.SetActive(true);
            exitGuideBtn.onClick.AddListener(OnExitGuide);
        }

        /// <summary>
        /// Applies the tutorial's end state without playing it. The guide car is removed if it was
        /// spawned, the repair workspace is unlocked, and repair items 0 and 1 are unlocked at
        /// level 1. The started flag is set and the guide is handed back to GuideMgr.
        /// </summary>
        private void OnExitGuide()
        {
            if (car != null && car.gameObject != null)
            {
                GameObject.Destroy(car.gameObject);
            }
            UIMgr.Instance.ShowHomeUI(true);
            WorkSpaceMgr.Instance.repairCtrl.OnUnlock();
            // The Contains checks keep the unlock index list free of duplicates if either item was
            // already unlocked.
            if (!GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Contains(0))
            {
                GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Add(0);
            }
            if (!GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Contains(1))
            {
                GameDataMgr.Instance.workshopData.repairItemUnlockIndex.Add(1);
            }
            // Both items are set to level 1 directly, whatever level they had before.
            GameDataMgr.Instance.workshopData.repairItems[0].level = 1;
            GameDataMgr.Instance.workshopData.repairItems[1].level = 1;
            GameDataMgr.Instance.playerData.guideData.isStart = true;
            Close();
            UIMgr.Instance.homeUI.missionBtn.gameObject.SetActive(true);
            UIMgr.Instance.homeUI.operationStatusBtn.gameObject.SetActive(true);
            GuideMgr.Instance.ExitGuide();
        }

        /// <summary>
        /// Spawns the tutorial car and drives it in along the "start" path. The camera pans to the
        /// path end while the car is still moving.
        /// </summary>
        private void Step3()
        {
            HideNPC(() =>
            {
                string path = "GamePrefabs/CarPrefabs/Car_1.prefab";
                // The prefab must already be in ResMgr's asset cache, because GetAssetCache is
                // used rather than a load.
                GameObject go = GameObject.Instantiate(ResMgr.Instance.GetAssetCache<GameObject>(path));
                car = go.AddComponent<CarCtrl>();
                car.transform.position = GameMgr.Instance.carWaypoint.transform.Find("start/Waypoint 0").position;
                // The order matters. Entry 0 is the repair service that IE_UnlockItem3 passes to
                // its progress bar, and entry 1 is the wash.
                car.serviceDatas = new List<ServiceData>()
                {
                    new ServiceData()
                    {
                        serviceType = SERVICE_TYPE.REPAIR,
                        typeItemIndex = 0
                    },
                    new ServiceData(){
                        serviceType = SERVICE_TYPE.WASH,
                        typeItemIndex = 0
                    }
                };
                GameObject go1 = GameMgr.Instance.FindCarPath("start");
                PathData pathData = new PathData()
                {
                    pathGo = new List<GameObject>()
                    {
                        go1
                    },
                    callAction = () =>
                    {
                        // On arrival the camera switches from the pan to following the car (the
                        // argument 6 is passed through to FollowTo), and the next line is shown.
                        GameMgr.Instance.cameraCtrl.FollowTo(car.transform, 6);
                        string str = LanMgr.Instance.GetStr("1010101003");
                        ShowNPC(str);
                    }
                };
                car.StartMove(pathData);
                // The pan target is the last child of the path object.
                GameMgr.Instance.cameraCtrl.MoveTo(go1.transform.GetChild(go1.transform.childCount - 1).position, 1);
            });
        }

        private void Step4()
        {
            // The car parks at the first stop space, and the first worker of the stop area becomes
            // the inspector.
            GameObject placeGo = WorkSpaceMgr.Instance.carStopCtrl.spaceGo[0];
            PathData pathData = new PathData()
            {
                pathGo = new List<GameObject>()
                {
                    GameMgr.Instance.FindCarPath("stop_in_1")
                },
                placeGo = placeGo,
                callAction = () =>
                {
                    ShowNPC(LanMgr.Instance.GetStr("1010101004"));
                    // Stopping this worker's patrol frees it to be scripted in Step5.
                    stopWorker = WorkSpaceMgr.Instance.carStopCtrl.workerCtrls[0];
                    stopWorker.StopPatrol();
                }
            };
            car.StartMove(pathData);
            // The NPC is hidden at once while the car drives. The next line appears from the
            // arrival callback.
            HideNPC();
        }

        /// <summary>
        /// Plays the inspection. The camera eases to the stop worker and follows it along the
        /// worker_stop_1 Bézier path. The worker turns to face the car and works under a TEST-type
        /// progress bar, and the car's service state advances when the bar completes.
        /// </summary>
        private void Step5()
        {
            HideNPC(() =>
            {
                GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(stopWorker.transform.position, () =>
                {
                    GameMgr.Instance.cameraCtrl.FollowTo(stopWorker.transform, 6);
                    Transform workerPath = GameMgr.Instance.FindWorkerPath("worker_stop_1").transform;
                    Vector3 pos = workerPath.GetChild(0).position;
                    stopWorker.BezierMove(workerPath, () =>
                    {
                        GameMgr.Instance.cameraCtrl.StopFollow();
                        // Turns the worker to a world Y rotation of 180° over 0.15 s, so the work
                        // animation faces the parked car.
                        DoTweenCtrl.Instance.TweenRotate(stopWorker.transform, new Vector3(0, 180, 0), 0.15f, () => {
                            stopWorker.DoAnimation(WORKER_STATE.WORK);
                            // The bar comes from the pool, and a WorkProgressUI component is added
                            // only if the pooled object lacks one.
                            GameObject gameObject = GameMgr.Instance.gamePool.GetUIItem("WorkProgressUI", true);
                            WorkProgressUI progressUI = gameObject.GetComponent<WorkProgressUI>();
                            if (progressUI == null)
                            {
                                progressUI = gameObject.AddComponent<WorkProgressUI>();
                            }
                            ServiceData data = new ServiceData()
                            {
                                serviceType = SERVICE_TYPE.TEST
                            };
                            progressUI.Init(stopWorker, stopWorker.transform, () =>
                            {
                                car.SetService();
                                stopWorker.DoAnimation(WORKER_STATE.STAND);
                                // After the bar finishes, a 0.5 s delay lets the stand animation
                                // start before the line appears. WORKER_TEST_COMPLETE is then
                                // broadcast with the worker as its argument.
                                GameUtils.DelayCall(() =>{
                                    string str = LanMgr.Instance.GetStr("1010101005");
                                    ShowNPC(str);
                                    EventMgr.Instance.DispatchEvent("WORKER_TEST_COMPLETE", stopWorker);
                                }, 0.5f);
                            }, data);
                        });
                    });
                }, 0.25f);
            });
        }

        private void Step6()
        {
            string str = LanMgr.Instance.GetStr("1010101006");
            ShowNPC(str);
        }

        /// <summary>
        /// Frames the repair area, darkens the screen to 0.5, and puts a 250×250 circular hotspot
        /// over the RepairLog marker. Tapping the hotspot opens the operation-status panel and
        /// continues in IE_OperationStatusUI.
        /// </summary>
        private void Step7()
        {
            HideNPC(() =>
            {
                GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(WorkSpaceMgr.Instance.GetWorkSpace("Repair/ViewPos").transform.position, () =>
                {
                    SetImgFade(maskImg, 0.5f, fadeTime, () =>
                    {
                        // The guide button is moved to the screen position of a world object, so
                        // the circle highlight and the pointer sit over the repair log in the
                        // scene.
                        GameUtils.SetUIItemPosition(WorkSpaceMgr.Instance.GetWorkSpace("Repair/RepairLog").transform, guideBtn.transform);
                        ShowPointer(guideBtn.transform.position);
                        GuideButton(new Vector2(250, 250), () =>
                        {
                            status_UICtrl = UIMgr.Instance.ShowUIViewNew("OperationStatusUI").AddComponent<OperationStatus_UICtrl>();
                            Hide(() =>
                            {
                                UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_OperationStatusUI());
                            });
                        });
                        Guide(canvas, guideBtn.GetComponent<RectTransform>(), GuideType.CIRCLE);
                    });
                }, 0.2f);
            });
        }

        private IEnumerator IE_OperationStatusUI()
        {
            // The controller was added in the click handler just before this coroutine starts. The
            // coroutine yields it and then waits ieWaitTime before reading its item list.
            yield return status_UICtrl;
            yield return new WaitForSeconds(ieWaitTime);
            SetImgFade(maskImg, 0.5f, fadeTime, () =>
            {
                // Item 0 of the status list is the workspace unlocked here, and its unlock/go
                // button is the highlighted target.
                RectTransform rect = status_UICtrl.itemList[0].unlock_goto_Btn.GetComponent<RectTransform>();
                Show(rect, () =>
                {
                    // The guide calls the item's unlock handler itself once the highlighted area
                    // is tapped.
                    status_UICtrl.itemList[0].OnUnlockWorkSpace();
                    Hide(() =>
                    {
                        UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_CloseFunctionUI());
                    });
                });
            });
        }

        private IEnumerator IE_CloseFunctionUI()
        {
            // Waits 1.5 s longer than the usual step delay before showing the next line.
            yield return new WaitForSeconds(ieWaitTime + 1.5f);
            string str = LanMgr.Instance.GetStr("1010101007");
            ShowNPC(str);
        }

        /// <summary>
        /// Drives the car from the stop space to the repair_1 station. The first repair worker is
        /// then bound to the car and walked from its patrol start along its work path into
        /// position.
        /// </summary>
        private void Step8()
        {
            Hide();
            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp(car.transform.position, () =>
            {
                GameMgr.Instance.cameraCtrl.FollowTo(car.transform, 6);
                PathData pathData = new PathData()
                {
                    pathGo = new List<GameObject>()
                    {
                        GameMgr.Instance.FindCarPath("stop_repair_1_1")
                    },
                    placeGo = WorkSpaceMgr.Instance.GetWorkSpace("Repair/repair_1"),
                    callAction = () =>
                    {
                        // WaitForService is called on arrival, and again in IE_UnlockItem3 when
                        // the repair ends.
                        car.WaitForService();
                        repairWorker = WorkSpaceMgr.Instance.repairCtrl.workerCtrls[0];
                        repairWorker.targetCar = car;
                        repairWorker.StopPatrol();
                        // The worker first walks to child 0 of its first patrol path (with 2
                        // passed to MoveTo), then follows workPath to the station.
                        Vector3 pos = repairWorker.patrolPath[0].transform.GetChild(0).position;
                        repairWorker.MoveTo(pos, () =>
                        {
                            // isBusy is set before the work path starts, while the worker is still
                            // outside its patrol.
                            repairWorker.isBusy = true;
                            repairWorker.StartMove(repairWorker.workPath, () =>
                            {
                                repairWorker.transform.eulerAngles = new Vector3(0, 180, 0);
                                string str = LanMgr.Instance.GetStr("1010101008");
                                ShowNPC(str);
                            });
                        }, 2);
                    }
                };
                car.StartMove(pathData);
            }, 0.2f);
        }

        /// <summary>
        /// Repeats the hotspot pattern over the repair_1 station. Tapping it opens the workshop
        /// panel for repair item 0 and continues with IE_UnlockItem1.
        /// </summary>
        private void Step9()
        {
            HideNPC(() =>
            {
                SetImgFade(maskImg, 0.5f, fadeTime, () =>
                {
                    GameUtils.SetUIItemPosition(WorkSpaceMgr.Instance.GetWorkSpace("Repair/repair_1").transform, guideBtn.transform);
                    ShowPointer(guideBtn.transform.position);
                    GuideButton(new Vector2(250, 250), () =>
                    {
                        repairUI = UIMgr.Instance.ShowUIViewNew("WorkshopUI").AddComponent<WorkShop_UICtrl>();
                        repairUI.Init(SERVICE_TYPE.REPAIR, 0);
                        Hide(() =>
                        {
                            UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_UnlockItem1());
                        });
                    });
                    Guide(canvas, guideBtn.GetComponent<RectTransform>(), GuideType.CIRCLE);
                });
            });
        }

        private IEnumerator IE_UnlockItem1()
        {
            yield return new WaitForSeconds(ieWaitTime);
            // Yields the panel controller after the wait and before touching its scroll content.
            yield return repairUI;
            SetImgFade(maskImg, 0.5f, fadeTime, () =>
            {
                // The first entry of the scroll content is highlighted, and the guide button takes
                // that entry's size so only the entry is clickable.
                RectTransform rect_target = repairUI.scrollContent.GetChild(0).GetComponent<RectTransform>();
                Guide(canvas, rect_target);
                SetGuideBtnPos(GetRectPos(rect_target));
                ShowPointer(guideBtn.transform.position, false);
                GuideButton(rect_target.sizeDelta, () =>
                {
                    // The detail panel is filled from the SkillItem on the entry's first child, as
                    // tapping the entry itself would do.
                    repairUI.itemInfo.Init(rect_target.GetChild(0).GetComponent<SkillItem>());
                    Hide(() =>
                    {
                        UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_UnlockItem2());
                    });
                }, null);
            });
        }

        private IEnumerator IE_UnlockItem2()
        {
            yield return new WaitForSeconds(ieWaitTime);
            SetImgFade(maskImg, 0.5f, fadeTime, () =>
            {
                // Highlights the detail panel's learn button. Tapping it unlocks the item through
                // the panel and closes the panel, then moves on to the close button.
                RectTransform rect = repairUI.itemInfo.learningBtn.GetComponent<RectTransform>();
                Show(rect, () =>
                {
                    repairUI.itemInfo.OnUnlockItem();
                    repairUI.itemInfo.MClose();
                    Hide(() =>
                    {
                        UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_UnlockItem3());
                    });
                });
            });
        }

        private IEnumerator IE_UnlockItem3()
        {
            yield return new WaitForSeconds(ieWaitTime);
            SetImgFade(maskImg, 0.5f, fadeTime, () =>
            {
                // The final workshop step has the player close the workshop, which starts the
                // actual repair.
                RectTransform rect = repairUI.closeBtn.GetComponent<RectTransform>();
                SetGuideBtnPos(GetRectPos(rect));
                ShowPointer(guideBtn.transform.position, false);
                Guide(canvas, rect);
                GuideButton(rect.sizeDelta, () =>
                {
                    Hide();
                    repairUI.Close();
                    car.HideServiceType();
                    repairWorker.PlayWorkAnim(0);
                    // This progress bar is instantiated from the cached prefab under the UI item
                    // container rather than taken from the pool. It is stored in the field.
                    GameObject go = GameObject.Instantiate(ResMgr.Instance.GetAssetCache<GameObject>("GUI/UIItem/WorkProgressUI.prefab"), UIMgr.Instance.UIItemContent.transform);
                    progressUI = go.GetComponent<WorkProgressUI>();
                    if (progressUI == null)
                    {
                        progressUI = go.AddComponent<WorkProgressUI>();
                    }
                    // It is initialised with car.serviceDatas[0], the repair entry set up in
                    // Step3.
                    progressUI.Init(repairWorker, car.transform, () =>
                    {
                        GameUtils.DelayCall(() => {
                            repairWorker.StopWorkAnim(-1);
                            // When the repair completes, the worker walks its work path with true
                            // passed to StartMove and resumes patrolling 2 s later. The car is put
                            // back into waiting so Step10 can move it on.
                            repairWorker.StartMove(repairWorker.workPath, () =>
                            {
                                GameUtils.DelayCall(repairWorker.Patrol, 2);
                            }, true);
                            car.WaitForService();
                            string str = LanMgr.Instance.GetStr("1010101009");
                            ShowNPC(str);
                        }, 0.5f);
                    }, car.serviceDatas[0]);
                });
            });
        }

        /// <summary>
        /// Takes the car from repair to wash_1 and runs the wash with the first wash worker,
        /// following the same pattern as Step8 and the repair coroutines. The car then drives the
        /// five checkout and exit segments and is destroyed at the end.
        /// </summary>
        private void Step10()
        {
            HideNPC();
            PathData pathData = new PathData()
            {
                pathGo = new List<GameObject>()
                {
                    GameMgr.Instance.FindCarPath("repair_wash_1_1")
                },
                placeGo = WorkSpaceMgr.Instance.GetWorkSpace("Wash/wash_1"),
                callAction = () =>
                {
                    car.WaitForService();
                    washWorker = WorkSpaceMgr.Instance.washCtrl.workerCtrls[0];
                    washWorker.targetCar = car;
                    washWorker.StopPatrol();
                    Vector3 pos = washWorker.patrolPath[0].transform.GetChild(0).position;
                    washWorker.MoveTo(pos, () =>
                    {
                        washWorker.isBusy = true;
                        washWorker.StartMove(washWorker.workPath, () =>
                        {
                            // The wash worker faces a Y rotation of 90°, unlike the repair
                            // worker's 180°.
                            washWorker.transform.eulerAngles = new Vector3(0, 90, 0);
                            washWorker.PlayWorkAnim(0);
                            car.HideServiceType();
                            GameObject go = GameMgr.Instance.gamePool.GetUIItem("WorkProgressUI", true);
                            WorkProgressUI progressUI = go.GetComponent<WorkProgressUI>();
                            if (progressUI == null)
                            {
                                progressUI = go.AddComponent<WorkProgressUI>();
                            }
                            // A new WASH item-0 entry is built here rather than reading
                            // car.serviceDatas[1]. Both describe the same service.
                            ServiceData data = new ServiceData()
                            {
                                serviceType = SERVICE_TYPE.WASH,
                                typeItemIndex = 0
                            };
                            progressUI.Init(washWorker, car.transform, () =>
                            {
                                washWorker.StopWorkAnim(0);
                                GameUtils.DelayCall(() =>
                                {
                                    washWorker.StartMove(washWorker.workPath, () =>
                                    {
                                        // The worker resumes patrol 2 s after walking back, while
                                        // the car leaves at the same time.
                                        GameUtils.DelayCall(washWorker.Patrol, 2);
                                        PathData pd = new PathData()
                                        {
                                            pathGo = new List<GameObject>()
                                        {
                                            GameMgr.Instance.FindCarPath("wash_checkout_1"),
                                            GameMgr.Instance.FindCarPath("checkout_worker"),
                                            GameMgr.Instance.FindCarPath("next_checkout_1"),
                                            GameMgr.Instance.FindCarPath("checkout_end_1"),
                                            GameMgr.Instance.FindCarPath("end"),
                                        },
                                            callAction = () =>
                                            {
                                                // The car is destroyed only when it reaches the end
                                                // of the final path, "end".
                                                GameObject.Destroy(car.gameObject);
                                            }
                                        };
                                        // The camera stops following so it stays put while the car
                                        // drives away.
                                        GameMgr.Instance.cameraCtrl.StopFollow();
                                        car.StartMove(pd);
                                        // A pooled expression bubble shows the PERFECT reaction
                                        // over the departing car.
                                        GameMgr.Instance.gamePool.GetUIItem("CarExpression", true).AddComponent<CarExpression>().ShowCarExpression(car.gameObject, ExpressionType.PERFECT);
                                        ShowNPC(LanMgr.Instance.GetStr("1010101049"));
                                    }, true);
                                }, 0.5f);
                            }, data);
                        });
                    }, 2);
                }
            };
            car.StartMove(pathData);
        }

        /// <summary>
        /// Returns the home UI to its normal layout, then starts the handbook sub-sequence as a
        /// coroutine on this component.
        /// </summary>
        private void Step11()
        {
            UIMgr.Instance.homeUI?.ShowNomalUI();
            Hide(() => {
                StartCoroutine(IE_GuideHandbook());
            });
        }

        private IEnumerator IE_GuideHandbook()
        {
            yield return new WaitForSeconds(ieWaitTime);
            SetImgFade(maskImg, 0.5f, fadeTime, () => {
                // The handbook button is looked up by its path in the home view,
                // "Right/BooksList".
                RectTransform rect = UIMgr.Instance.homeUI.view["Right/BooksList"].GetComponent<RectTransform>();
                string str = LanMgr.Instance.GetStr("点击这里查看车辆图鉴");
                ShowNPC(str, () => {
                    Show(rect, () => {
                        Handbook_UICtrl handbook_UI = UIMgr.Instance.ShowUIViewNew("HandbookUI").AddComponent<Handbook_UICtrl>();
                        // Moves the rest workspace controller into view while the handbook panel
                        // opens.
                        WorkSpaceMgr.Instance.restCtrl.MoveToThis();
                        Hide(() =>
                        {
                            StartCoroutine(IE_ClickHandbookItem(handbook_UI));
                        });
                    });
                });
            });
        }

        private IEnumerator IE_ClickHandbookItem(Handbook_UICtrl handbook_UI)
        {
            yield return new WaitForSeconds(ieWaitTime);
            SetImgFade(maskImg, 0.5f, fadeTime, () => {
                string str = LanMgr.Instance.GetStr("在图鉴中解锁新的车辆");
                ShowNPC(str, () => {
                    // The third car entry (child index 2) is the one the player is guided to
                    // unlock.
                    RectTransform rect = handbook_UI.carContent.GetChild(2).gameObject.GetComponent<RectTransform>();
                    Show(rect, () => {
                        AutoGuideUnlock_UICtrl autoGuideUnlock_UI = rect.gameObject.GetComponent<HandbookItem>().OnGuideClick();
                        // The guide is marked started and removed from GuideMgr here, before the
                        // remaining close-panel highlights run.
                        GameDataMgr.Instance.playerData.guideData.isStart = true;
                        GuideMgr.Instance.RemoveGuide(_TYPE);
                        Hide(() => {
                            StartCoroutine(IE_CloseAutoUnlock(autoGuideUnlock_UI, handbook_UI));
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Highlights the auto-unlock popup's close button, closes it through its guide handler,
        /// then moves on to closing the handbook.
        /// </summary>
        private IEnumerator IE_CloseAutoUnlock(AutoGuideUnlock_UICtrl autoGuideUnlock_UI, Handbook_UICtrl handbook_UI)
        {
            yield return new WaitForSeconds(ieWaitTime);
            SetImgFade(maskImg, 0.5f, fadeTime, () => {
                RectTransform rect = autoGuideUnlock_UI.closeBtn.gameObject.GetComponent<RectTransform>();
                Show(rect, () => {
                    autoGuideUnlock_UI.OnGuideClickClose();
                    Hide(() => {
                        StartCoroutine(IE_CloseHandbook(handbook_UI));
                    });
                });
            });
        }

        private IEnumerator IE_CloseHandbook(Handbook_UICtrl handbook_UI)
        {
            yield return new WaitForSeconds(ieWaitTime);
            SetImgFade(maskImg, 0.5f, fadeTime, () => {
                RectTransform rect = handbook_UI.closeBtn.gameObject.GetComponent<RectTransform>();
                Show(rect, () => {
                    handbook_UI.OnGuideClose();
                    Hide(() => {
                        StartCoroutine(IE_step12());
                    });
                });
            });
        }

        /// <summary>
        /// Ends the coroutine chain by showing the last line. Moving on to Step12 is left to the
        /// guide's normal step flow.
        /// </summary>
        private IEnumerator IE_step12()
        {
            yield return new WaitForSeconds(ieWaitTime);
            string str = LanMgr.Instance.GetStr("展厅中心引导");
            ShowNPC(str);
        }

        /// <summary>
        /// Hides the guide, opens the login view with its controller, and closes the guide.
        /// </summary>
        private void Step12()
        {
            Hide(() => {
                UIMgr.Instance.ShowUIViewNew("LoginUI").AddComponent<Login_UICtrl>();
                Close();
            });
        }
    }
}
