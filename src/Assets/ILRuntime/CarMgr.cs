/*
 * Spawns customer cars and routes each one through the garage. A car first takes a parking spot or
 * joins the entrance queue, then visits the service stations named in its serviceDatas (repair,
 * wash, paint, performance), then the workshop exit and a checkout slot. Update produces cars on
 * timers taken from the current passenger-flow config, and the event handlers registered in
 * AddEvent move cars onward. Each stage follows one pattern: take the lowest-indexed unlocked,
 * unused slot if there is one, otherwise append the car to a FIFO list; when a "NEW_*" event
 * reports a freed slot index, the head of that list goes there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

namespace HotFix_Project{
    // 车辆管理 
    public class CarMgr : MonoBehaviour
    {
        /// <summary>
        /// Accumulates seconds toward the next UpdateCar call in Update and is reset to 0 each time
        /// it fires.
        /// </summary>
        private float nowTime; // 等待时间
        private List<CarCtrl> waitStopList; // 等待停车位的车列表
        private List<CarCtrl> waitRepairList; // 等待维修的车列表
        private List<CarCtrl> waitWashList; // 等待洗车的车列表
        private List<CarCtrl> waitPaintList; //等待喷漆的车列表
        private List<CarCtrl> waitPerformanceList;//等待性能的车辆列表
        /// <summary>
        /// Cars sent toward the workshop exit that have not yet been given a checkout slot.
        /// GoToWorkerout caps this list at 6, and its count decides whether further finished cars
        /// must queue in waitWorkerOut.
        /// </summary>
        private List<CarCtrl> waitCheckoutList; // 等待结账的车列表
        private List<CarCtrl> waitGoToWorkerOut; // 等待去车间出口的车列表
        /// <summary>
        /// Number of cars waiting for a parking spot, including ones not yet spawned because at
        /// most 5 waiting cars are shown. WaitCarStop raises it; it drops when a waiting car leaves
        /// or gets a spot.
        /// </summary>
        private int waitStopCount; // 等待停靠车位数量 
        /// <summary>
        /// Finished cars held back because waitCheckoutList already has 6 entries; MOVE_TO_CHECKOUT
        /// releases them one at a time.
        /// </summary>
        private List<CarCtrl> waitWorkerOut;//等待车间完成工作的车
        /// <summary>
        /// Cars that reached the checkout stage with no free checkout slot, served FIFO by
        /// NEW_CHECKOUT.
        /// </summary>
        private List<CarCtrl> checkOutCarList;//等待结账的车
        private List<CustomerCtrl> customerCtrls;//客户列表
        private bool isStart; // 是否开始生成车辆
        /// <summary>
        /// Accumulates seconds between spawns of extra visible waiting cars; one is created each
        /// time it reaches 0.6.
        /// </summary>
        private float waitTime;

        void Awake(){
            // Listeners are registered before the lists exist; Init allocates the lists right
            // after, in the same Awake call.
            AddEvent();
            Init();
        }

        /// <summary>
        /// Each handler receives the event name and an object payload, which it casts to either a
        /// CarCtrl or an int slot index. Senders must pass the matching type or the cast throws.
        /// </summary>
        void AddEvent(){
            EventMgr.Instance.AddListener ("CAR_LEAVE", OnCarLeave);
            EventMgr.Instance.AddListener ("NEW_CARSTOP", OnNewCarstop);
            EventMgr.Instance.AddListener ("NEW_REPAIR", OnNewRepair);
            EventMgr.Instance.AddListener ("TEST_COMPLETE", OnTestComplete);
            EventMgr.Instance.AddListener ("REPAIR_COMPLETE", OnRepairComplete);
            EventMgr.Instance.AddListener ("NEW_WASH", OnNewWash);
            EventMgr.Instance.AddListener ("WASH_COMPLETE", OnWashComplete);
            EventMgr.Instance.AddListener ("NEW_CHECKOUT", OnNewCheckout);
			EventMgr.Instance.AddListener ("CUSTOMER_ARRIVED", OnCustomerArrived);
			EventMgr.Instance.AddListener ("MOVE_TO_CHECKOUT", OnMoveToCheckout);
            EventMgr.Instance.AddListener ("PAINT_COMPLETE", OnPaintComplete);
            EventMgr.Instance.AddListener ("NEW_PAINT", OnNewPaint);
            // 改装
            EventMgr.Instance.AddListener ("NEW_PERFORMANCE", OnNewPerformance);
            EventMgr.Instance.AddListener ("PERFORMANCE_COMPLETE", OnPerformanceComplete);
            EventMgr.Instance.AddListener("CAR_MOVE_OUT", OnMoveOut);
        }

        /// <summary>
        /// Must mirror AddEvent, name for name and handler for handler, so the destroyed component
        /// is unsubscribed from every event it added.
        /// </summary>
        void OnDestroy(){
            EventMgr.Instance.RemoveListener ("CAR_LEAVE", OnCarLeave);
            EventMgr.Instance.RemoveListener ("NEW_CARSTOP", OnNewCarstop);
            EventMgr.Instance.RemoveListener ("NEW_REPAIR", OnNewRepair);
            EventMgr.Instance.RemoveListener ("TEST_COMPLETE", OnTestComplete);
            EventMgr.Instance.RemoveListener ("REPAIR_COMPLETE", OnRepairComplete);
            EventMgr.Instance.RemoveListener ("NEW_WASH", OnNewWash);
            EventMgr.Instance.RemoveListener ("WASH_COMPLETE", OnWashComplete);
            EventMgr.Instance.RemoveListener ("NEW_CHECKOUT", OnNewCheckout);
            EventMgr.Instance.RemoveListener ("CUSTOMER_ARRIVED", OnCustomerArrived);
            EventMgr.Instance.RemoveListener ("MOVE_TO_CHECKOUT", OnMoveToCheckout);
            EventMgr.Instance.RemoveListener ("PAINT_COMPLETE", OnPaintComplete);
            EventMgr.Instance.RemoveListener ("NEW_PAINT", OnNewPaint);
            // 改装
            EventMgr.Instance.RemoveListener ("NEW_PERFORMANCE", OnNewPerformance);
            EventMgr.Instance.RemoveListener ("PERFORMANCE_COMPLETE", OnPerformanceComplete);
            EventMgr.Instance.RemoveListener("CAR_MOVE_OUT", OnMoveOut);
        }

        /// <summary>
        /// 变量初始化
        /// </summary>
        void Init(){  
            waitStopCount = 0;
            // The timer starts at the full configured interval, so with ad self-driving off, the
            // first UpdateCar runs on the first frame generation is allowed. The config string is
            // parsed with the invariant culture so a decimal point reads the same on every device
            // locale.
            nowTime =  float.Parse(GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].WaitTime, CultureInfo.InvariantCulture); 
            if(waitStopList == null){
                waitStopList = new List<CarCtrl>();
            }
            if(waitRepairList == null){
                waitRepairList = new List<CarCtrl>();
            }
            if(waitWashList == null){
                waitWashList = new List<CarCtrl>();
            }
            if(waitCheckoutList == null){
                waitCheckoutList = new List<CarCtrl>();
            }
            // 喷漆
            if(waitPaintList == null){
                waitPaintList = new List<CarCtrl>();
            }
            // 改装
            if(waitPerformanceList == null){
                waitPerformanceList = new List<CarCtrl>();
            }
            if(waitWorkerOut == null){
                waitWorkerOut = new List<CarCtrl>();
            }
            if(waitGoToWorkerOut == null){
                waitGoToWorkerOut = new List<CarCtrl>();
            }
            if(checkOutCarList == null){
                checkOutCarList = new List<CarCtrl>();
            }
			customerCtrls = new List<CustomerCtrl>();


			// The coroutine runs on the ILRuntimeWrapper singleton rather than on this component.
			UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IE_StartGame());
        }

		IEnumerator IE_StartGame()
		{
			// The two yields hold back car generation for two frames after Init before isStart
			// becomes true.
			yield return null;
			yield return null;
			isStart = true;
		}

        void Update(){
            // 如果引导完成，并开始生成车辆
            if(GameDataMgr.Instance.playerData.guideData.isStart && isStart){
            //  如果等待车辆数大于已显示的等待车辆数，且显示数小于5
            if(waitStopCount > waitStopList.Count && waitStopList.Count < 5){
                    // This branch fills the visible queue. While more cars are counted as waiting
                    // than are shown, and fewer than 5 are shown, one more is spawned every 0.6
                    // seconds.
                    waitTime += Time.deltaTime;
                    if(waitTime >= 0.6f){
                        CreateWaitStopCar();
                        waitTime = 0;
                    }
                    // Returning here pauses the regular spawn timer until the visible queue has
                    // caught up with waitStopCount.
                    return;
                }
                // 如果等待车辆数小于等于车辆等待数
                if(waitStopCount <= GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].WaitNumber)
                {
                    // Regular spawning continues only while the waiting count is within the
                    // configured WaitNumber.
                    nowTime += Time.deltaTime;
                    // 如果开启广告自动驾驶，间隔为一秒
                    float addTime;
                    if (GameMgr.Instance.isAdSelfDriving)
                    {
                        addTime = 1;
                    }
                    else
                    {
                        addTime = float.Parse(GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].WaitTime, CultureInfo.InvariantCulture);
                    }
                    // Example: with WaitTime "3" and no ad self-driving, nowTime must reach 3
                    // seconds; with ad self-driving the interval is 1 second whatever the config
                    // says.
                    if (nowTime >= addTime)
                    {
                        nowTime = 0;
                        UpdateCar();
                    }
                }
            }           
        }

        // 生成车辆
        void UpdateCar(){
            // 获取一个空闲的车位停车
            GameObject go = GetCarStop();
            // 如果存在车位,直接停
            if(go != null){
                // A free spot was found, so the car is initialised straight onto it without
                // joining the entrance queue.
                CarCtrl car = CreateCar();
                car.Init(go);
            }else{ // 将车辆放在路口等待
                // With no spot, the car is counted as waiting and is shown at the entrance only if
                // fewer than 5 are already shown.
                WaitCarStop();    
            }
        }
        /// <summary>
        /// Spawns one more visible waiting car for a car already counted in waitStopCount, so
        /// unlike WaitCarStop it does not raise the count.
        /// </summary>
        void CreateWaitStopCar()
        {
            CarCtrl car =  CreateCar(); 
            PathData carPath = new PathData ();
            carPath.pathGo.Add (GameMgr.Instance.FindCarPath ("start"));
            carPath.callAction = () => {
                car.ReadyLeave();
            };             
            car.StartMove (carPath);
            waitStopList.Add (car);
        }

        // 创建一辆车
        CarCtrl CreateCar(){
            // Collects the indexes of autoguide entries whose isShow is set. The same index picks
            // the model from autoGuideConfigs, so the two lists must stay aligned.
            List<int> guideCarIndexs = new List<int>();
            for (int i = 0; i < GameDataMgr.Instance.playerData.autoguideDatas.Count; i++)
            {
                if (GameDataMgr.Instance.playerData.autoguideDatas[i].isShow)
                {
                    guideCarIndexs.Add(i);
                }
            }
            // The int overload of Random.Range excludes its upper bound, so any collected index
            // can be chosen. At least one entry must be shown; otherwise Range(0,0) returns 0 and
            // indexing the empty list throws.
            int index = guideCarIndexs[Random.Range(0,guideCarIndexs.Count)];
            // 获取车辆预制件
            string mCarName = GameDataMgr.Instance.autoGuideConfigs[index].ModelName;
            // Cars come from the game pool by model name and start at the first waypoint of the
            // "start" path.
            GameObject go = GameMgr.Instance.gamePool.GetCar (mCarName);
            // 选择停车起点
            go.transform.position = GameMgr.Instance.carWaypoint.transform.Find("start/Waypoint 0").position;
            CarCtrl car = go.GetComponent<CarCtrl> ();
            // A pooled object may lack the CarCtrl component, in which case it is added here.
            if (car == null) {
                car = go.AddComponent<CarCtrl> ();
            }
            return car;
        }

        // 获取可用车位 如果没有返回null
        GameObject GetCarStop(){
            GameObject go = null;
            List<WorkSpaceData> datas = WorkSpaceMgr.Instance.carStopCtrl.spaceDatas;
            // Scans in index order and returns the first unlocked, unused spot, so lower-indexed
            // spots fill first.
            for(int i = 0; i < datas.Count; i++){
                if(datas[i].isUnlock && !datas[i].isUsed){
                    go = WorkSpaceMgr.Instance.carStopCtrl.spaceGo[i];
                    break;
                }
            }
            return go;
        }

        // 没有车位让车辆等待
        void WaitCarStop(){

            // 如果当前等待数量大于车辆等待数加一（车辆数量满）
            if(waitStopCount > GameDataMgr.Instance.passengerLevelUpConfigs[GameDataMgr.Instance.playerData.passengerFlowIndex].WaitNumber + 1)
            {
                // The guard lets the count grow until it exceeds WaitNumber + 1. Example: with
                // WaitNumber 3, a count of 4 passes and becomes 5, and a count of 5 returns here.
                // Update itself stops calling UpdateCar once the count passes WaitNumber.
                return;
            }
            waitStopCount++;
            // Only 5 waiting cars are shown; cars counted beyond that are spawned later by
            // CreateWaitStopCar from Update.
            if(waitStopList.Count < 5){
            CarCtrl car =  CreateCar(); 
            List<GameObject> paths = new List<GameObject>{
                GameMgr.Instance.carWaypoint.transform.Find("start").gameObject
            };
            PathData carPath = new PathData ();
            carPath.pathGo = paths;
            // When the car finishes the "start" path it calls ReadyLeave.
            carPath.callAction = () => {
                car.ReadyLeave();
            }; 
            car.StartMove (carPath);
            waitStopList.Add (car);
            }
        }

        // 车辆离开
        void OnCarLeave(string evtName, object obj){
            // A waiting car has left, so it is dropped from the visible queue and from the count
            // together, keeping the two in step.
            CarCtrl car = (CarCtrl)obj;
            waitStopList.Remove (car);
            waitStopCount--;
        }

        // 通知有车位
        void OnNewCarstop(string evt, object obj){
            // obj is the index of the freed parking spot; with no visible waiting car the event is
            // ignored.
            if (waitStopList.Count > 0) {
                int index = (int)obj;
                CarCtrl car = waitStopList [0];
                // Spot paths are numbered from 1, so spot index 0 uses "stop_in_1".
                List<GameObject> paths = new List<GameObject> {
                    GameMgr.Instance.FindCarPath ("stop_in_" + (index + 1))
                }; 
                GameObject spaceGo = WorkSpaceMgr.Instance.carStopCtrl.spaceGo [index];
                car.MoveToStop (paths, spaceGo);
                waitStopList.RemoveAt (0);
                waitStopCount--;
                // The spot is marked used with the car attached, so GetCarStop will not hand it
                // out again.
                WorkSpaceMgr.Instance.carStopCtrl.SetUsed (index, car);
            }
        }

        // 新修车位
        void OnNewRepair(string evt, object obj){
            // obj is the freed repair station index, and the longest-waiting car goes there. The
            // wash, paint and performance handlers below follow the same FIFO rule.
            int index = (int)obj;
            if (waitRepairList.Count > 0) {
                waitRepairList [0].MoveToRepair (index);
                waitRepairList.RemoveAt (0);
            }
        }

        // 新洗车位
        void OnNewWash(string e, object obj){
            int index = (int)obj;
            if (waitWashList.Count > 0) {
                waitWashList [0].MoveToWash (index);
                waitWashList.RemoveAt (0);
            }
        }

        // 新喷漆位置（有新喷漆车间）
        void OnNewPaint(string e, object obj){
            int index = (int)obj;
            if (waitPaintList.Count > 0) {
                waitPaintList [0].MoveToPaint (index);
                waitPaintList.RemoveAt (0);
            }
        }

        // 新改装位（有新改装车间）
        void OnNewPerformance(string evt , object obj )
        {
            int index = (int)obj;
            if ( waitPerformanceList.Count > 0 )
            {
                waitPerformanceList[0].MoveToPerformance( index );
                waitPerformanceList.RemoveAt( 0 );
            }
        }

        // 新结账位（有新结账车间）
        void OnNewCheckout(string e, object obj){
            // The head of checkOutCarList takes the freed checkout slot. It is also removed from
            // waitCheckoutList, which frees room under the 6-car exit cap in GoToWorkerout.
            int index = (int)obj;
            if (checkOutCarList.Count > 0) {
                CarCtrl car = checkOutCarList[0];
                car.MoveToCheckout (index) ;
                if (waitCheckoutList.Contains (car)) {
                    waitCheckoutList.Remove (car);
                }
                checkOutCarList.RemoveAt(0);
            }
        }
        // 检车完成，去下一项服务
        void OnTestComplete(string evt, object obj){
            CarCtrl car = (CarCtrl)obj;
            // Reads the first remaining service without a count check, so a car reaching this
            // event must have at least one service left.
            switch (car.serviceDatas[0].serviceType) {
            case SERVICE_TYPE.REPAIR:
                GoToRepair (car);
                break;
            case SERVICE_TYPE.WASH:
                GoToWash (car);
                break;
            case SERVICE_TYPE.PAINT:
                GoToPaint (car);
                break;
            case SERVICE_TYPE.PERFORMANCE:
                GoToPerformance( car );
                break;
            }
        }


        // 检修完成，去洗车、喷漆、改装或车间出口
        void OnRepairComplete(string e, object obj){
            // After repair, an empty serviceDatas means the car is done and heads to the workshop
            // exit; otherwise the first remaining service chooses the next station.
            CarCtrl car = (CarCtrl)obj;
            if (car.serviceDatas.Count > 0) {           
                switch (car.serviceDatas[0].serviceType) {
                case SERVICE_TYPE.WASH:
                    GoToWash (car);
                    break;
                case SERVICE_TYPE.PAINT:
                    GoToPaint (car);
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    GoToPerformance( car );
                    break;
                }
            }else{
                GoToWorkerout (car);
            }
        }

        // 洗车完成，去下一项服务或车间出口
        void OnWashComplete(string e, object obj){
            CarCtrl car = (CarCtrl)obj;
            if (car.serviceDatas.Count > 0) {
                // Unlike the repair and paint completions, washing may be followed by any service
                // type, including another wash or a repair.
                switch (car.serviceDatas[0].serviceType) {
                case SERVICE_TYPE.REPAIR:
                    GoToRepair (car);
                    break;
                case SERVICE_TYPE.WASH:
                    GoToWash (car);
                    break;
                case SERVICE_TYPE.PAINT:
                    GoToPaint (car);
                    break;
                case SERVICE_TYPE.PERFORMANCE:
                    GoToPerformance( car );
                    break; 
                }
            }else{
                GoToWorkerout (car);
            }
        }

        // 喷漆完成之后继续 
        void OnPaintComplete(string e , object obj){
            CarCtrl car = (CarCtrl)obj;
            if (car.serviceDatas.Count > 0) {
                // When services remain after painting, only PERFORMANCE and WASH are routed.
                switch(car.serviceDatas[0].serviceType)
                {
                case SERVICE_TYPE.PERFORMANCE:
                    GoToPerformance( car );
                    break;
                case SERVICE_TYPE.WASH:
                    GoToWash(car);
                    break; 
                }
            }else{
                GoToWorkerout (car);
            } 

        }

        void OnPerformanceComplete( string evt , object obj )
        {
            CarCtrl car = ( CarCtrl )obj;
            if ( car.serviceDatas.Count > 0 )
            {             
                // When services remain after performance work, only WASH is routed.
                switch ( car.serviceDatas[0].serviceType )
                {
                case SERVICE_TYPE.WASH:
                    GoToWash( car );
                    break;
                }
            }
            else
            {
                GoToWorkerout( car );
            }
        }

        // 去检修
        void GoToRepair(CarCtrl car){
            // Takes the first unlocked, unused repair station; if all are busy or locked, the car
            // waits for a NEW_REPAIR event. The wash, paint and performance methods below work the
            // same way on their own station lists.
            List<WorkSpaceData> datas = WorkSpaceMgr.Instance.repairCtrl.spaceDatas;
            for (int i = 0; i < datas.Count; i++) {
                if (datas [i].isUnlock && !datas [i].isUsed) {
                    car.MoveToRepair (i);
                    return;
                }
            }
            waitRepairList.Add (car);
        }

        // 去洗车
        void GoToWash(CarCtrl car){
            List<WorkSpaceData> datas = WorkSpaceMgr.Instance.washCtrl.spaceDatas;
            for (int i = 0; i < datas.Count; i++) {
                if (datas [i].isUnlock && !datas [i].isUsed) {
                    car.MoveToWash (i);
                    return;
                }
            }
            waitWashList.Add (car);
        }

        // 去喷漆
        void GoToPaint(CarCtrl car){
            List<WorkSpaceData> datas = WorkSpaceMgr.Instance.paintCtrl.spaceDatas;
            for (int i = 0; i < datas.Count; i++) {
                if (datas [i].isUnlock && !datas [i].isUsed) {
                    car.MoveToPaint (i);
                    return;
                }
            }
            waitPaintList.Add (car);
        }

        // 去改装
        void GoToPerformance( CarCtrl car )
        {
            List<WorkSpaceData> datas = WorkSpaceMgr.Instance.performanceCtrl.spaceDatas;
            for ( int i = 0; i < datas.Count; i++)
            {
                if ( datas[i].isUnlock && !datas[i].isUsed )
                {
                    car.MoveToPerformance( i );
                    return;
                }
            }
            waitPerformanceList.Add (car);
        }

        // 去车间出口结账
        void GoToWorkerout(CarCtrl car){
            // At most 6 cars are sent to the exit at once. Example: with 6 cars already there, a
            // seventh goes to waitWorkerOut until MOVE_TO_CHECKOUT releases it.
            if (waitCheckoutList.Count < 6) {
                car.MoveToWorkerOut ();
                waitCheckoutList.Add (car);
            } else {
                waitWorkerOut.Add (car);
            }
        }
		void OnCustomerArrived(string evt, object obj)
		{
			CarCtrl car = (CarCtrl)obj;
			// Both CUSTOMER_ARRIVED and CAR_MOVE_OUT lead to the same checkout assignment.
			GoToCheckout (car);
		}

		void OnMoveToCheckout(string evt, object obj)
		{
			// Releases the oldest held car to the exit and counts it back into waitCheckoutList,
			// so the cap check in GoToWorkerout stays accurate.
			if (waitWorkerOut.Count > 0) {
				CarCtrl car = waitWorkerOut [0];
				car.MoveToWorkerOut ();
                waitWorkerOut.RemoveAt(0);
                waitCheckoutList.Add (car);
			}
		}

        // 离开车间
        void OnMoveOut( string evt , object obj )
        {
            CarCtrl car = (CarCtrl)obj;
            GoToCheckout( car );
        }

        // 去结账
        public void GoToCheckout(CarCtrl car){
            // Checkout slots come from checkoutDatas rather than spaceDatas. A car given a slot
            // leaves waitCheckoutList at once. A car with no slot is queued in checkOutCarList
            // and, if it was in waitCheckoutList, stays there until NEW_CHECKOUT assigns it a
            // slot.
            List<WorkSpaceData> datas = WorkSpaceMgr.Instance.checkoutCtrl.checkoutDatas;
            for (int i = 0; i < datas.Count; i++) {
                if (datas [i].isUnlock && !datas [i].isUsed) {
                    car.MoveToCheckout (i);	
					if (waitCheckoutList.Contains (car)) {
						waitCheckoutList.Remove (car);
					}
                    return;
                }
            }
            checkOutCarList.Add(car);
        }
    }
}
