/*
 * Runs the in-race HUD as a timed gear-shift minigame built around a needle on a dial. Before the
 * start, holding the shift button drives the needle one way and releasing lets it drift back. The
 * race then starts, and each later press grades the needle angle against threshold angles, picks
 * that gear's speed and timing from the car config, and tweens the needle back and forward again.
 * Update drives three things each frame: the needle tween held in currTime, the hand-held needle
 * of the ready phase, and the minimap markers. QTEFont shows a short-lived rating label, and the
 * mChangeTypeBase subclasses supply the tween curves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace HotFix_Project
{
	/// <summary>
	/// Angles are Euler z in degrees, normalised to -180..180, with the needle's rest side positive
	/// and its top side negative. Many fields are shared between the tween in UpdateText and the
	/// press handlers, so the order in which they set and clear flags matters.
	/// </summary>
	public class RacingActionUI_UICtrl : UICtrl
	{

        public  ChangeNumber changeNumber;
		GameObject readyTextGo;

		Text speedText;
		Text gearText;

        ILRIPointerTigger ipointer;

		RectTransform pointer;

		Animator anim;

		Image progressImg;

        //画盘的角度
		float minPointer;
		float maxPointer;
		float zeroPointer;
		float QTE_Start = 0;

		/// <summary>
		/// readyMin (35) is where the needle rests in the ready phase. perfectPointer is assigned
		/// but never read in this class.
		/// </summary>
		float readyMin;
		float perfectPointer;

		/// <summary>
		/// The dial ends used by PointerP; their magnitudes add up to a 239-degree span.
		/// </summary>
		float minRot;
		float maxRot;

		int gearNum = 0;

		bool isShowBtn;

		bool isRun;

        bool isShowProgress;
        public float racingTime;

        Image  whiteImg;
        Image yellowImg;
        Image redImg;
        Image orangeImg;
        Image greenImg;

        public GameObject guidePerfect;
        bool isReady = false;

        GameObject clickGo;

		/// <summary>
		/// Grading thresholds, tested in descending order by GetQTEResult. SetQte widens the
		/// nice/perfect pair according to the car's QTE stat.
		/// </summary>
		float badOne;
		float nice;
		float perfect;
		float just;
		float bad;
		Animator perfectAnim;
		Animator niceAnim;

		Animator pickAnim;		

        RacingCarData racingCarData;

        int carIndex;

        Button testWinBtn;
        Button testLoseBtn;

        bool isPickOver;

        GameObject qteGo;

        Transform playerMapTs;
        Transform aiMapTs;
        float start_z;
        float end_z;
        Rect playerMapRect;
        Rect aiMapRect;


        GameObject mapGo;
        PlayRacingGuide racingGuide;
        bool achievementPerfect;
        public bool isEnd;

        /// <summary>
        /// One {low, high} pair per gear, parsed from the player car's RacingCarRMP strings; the
        /// list stays empty when that component is absent.
        /// </summary>
        List<int[]> gearRPMs;

        /// <summary>
        /// Latched while the held ready needle sits at one end. Each flag stops UpdateReadyPointer
        /// and hands the needle to the RepeatePointer jitter until the next press or release.
        /// </summary>
        bool isMin;
        bool isMax;

        bool isGuidePerfect;

        /// <summary>
        /// Ready-phase needle speed in degrees per second; releasing moves it at half this rate.
        /// </summary>
        float carPointerSpeed;
        bool isCarPointerUp;

        QTEType qteType;

        GameObject fontGo;


        public override void Awake()
		{
			base.Awake();
            changeNumber= gameObject.GetComponent<ChangeNumber>();

            if(changeNumber==null)
            {
                changeNumber = gameObject.AddComponent<ChangeNumber>();
            }

			readyTextGo = view["Countdown_Text"]; 


            speedText = view["Code_Table/CodeTable_Number01"].GetComponent<Text>();
            gearText = view["Code_Table/CodeTable_Number02"].GetComponent<Text>();
            pointer = view["Code_Table/Pointer"].GetComponent<RectTransform>();
            anim = gameObject.GetComponent<Animator>();

			progressImg = view["Code_Table/CodeTable01_Ring"].GetComponent<Image>();

			progressImg.fillAmount = 0f;

            ipointer = view["ChangeGear_Button"].AddComponent<ILRIPointerTigger>();

			ipointer.Init(OnPointerDown, OnPointerUp);

			    qteGo = view["Code_Table/CodeTable_Color"];
			whiteImg = view["Code_Table/CodeTable_Color/White"].GetComponent<Image>();

			yellowImg = view["Code_Table/CodeTable_Color/Yellow"].GetComponent<Image>();

			redImg = view["Code_Table/CodeTable_Color/Red"].GetComponent<Image>();

			orangeImg = view["Code_Table/CodeTable_Color/Orange"].GetComponent<Image>();

			greenImg = view["Code_Table/CodeTable_Color/Green"].GetComponent<Image>();

			perfectAnim = view["Code_Table/Hit/Hit_Perfect"].GetComponent<Animator>();
			niceAnim = view["Code_Table/Hit/Hit_Nice"].GetComponent<Animator>();

		 	pickAnim= view["Pick"].GetComponent<Animator>();

            guidePerfect = view["Code_Table/CodeTable_Color/GuidePerfect"];

            playerMapTs = view["Map/You/bg/Image"].transform;
            aiMapTs = view["Map/Opponent/bg/Image"].transform;
            playerMapRect = view["Map/You/bg"].GetComponent<RectTransform>().rect;
            aiMapRect = view["Map/Opponent/bg"].GetComponent<RectTransform>().rect;

            mapGo = view["Map"];

			speedText.text = "0";
			gearText.text = "0";		
			// currTime and startNum both begin at 119.5, equal to minRot, so the first tween
			// starts from the needle's rest angle and PointerP reads 0 there.
			currTime=130-10.5f;
			startNum= 130 -10.5f;
			 minPointer = 60+ 11;
			 maxPointer = -120+ 0.5f;
			QTE_Start = -0f;
			zeroPointer = 130 -10.5f;
			perfectPointer = -55f;
			readyMin = 35;


			minRot = 119.5f;
			maxRot = -119.5f;



            badOne = -45.8f;
            nice = -65.42f;
            perfect = -65.43f;
            just = -91.2f;
            bad = -119.2f;

            // The minimap maps world z onto the track: start_z is the last child of the start
            // path, and end_z is the finish trigger.
            Transform racingStart = RacingMgr.Instance.FindPath("race_start_1").transform;
            start_z = racingStart.GetChild(racingStart.childCount - 1).position.z;
            end_z = GameObject.Find("FinishTrigger").transform.position.z;

            carPointerSpeed = 70;

			 gearNum = 0;

            // The player car's index comes from whichever mode's data matches. If no branch
            // matches, carIndex keeps its default of 0.
            if (GameDataMgr.Instance.playerData.isChallengeRacing)
            {
                carIndex = GameDataMgr.Instance.challengeRacingData.carIndex;
            }
            else
            {
                if(GameDataMgr.Instance.playerData.currentRacing==RacingType.GROUP_RACING)
                {
                    carIndex = GameDataMgr.Instance.groupMatchData.player.carIndex;
                }
                else if (GameDataMgr.Instance.playerData.currentRacing == RacingType.KNOCKOUT)
                {
                    carIndex = GameDataMgr.Instance.knockoutData.player.carIndex;
                }
                else if (GameDataMgr.Instance.playerData.currentRacing == RacingType.SUPER_CITY_RACING)
                {
                    carIndex = GameDataMgr.Instance.superCityRacingData.player.carIndex;
                }
            }
           


			// Built after carIndex is known. SetQte and ChangeGear read its stats.
			racingCarData= new RacingCarData(carIndex);

            //新手引导
            if (!GameDataMgr.Instance.playerData.guideData.isPlayRacing)
            {
                GuideMgr.Instance.DoGuideByType(GUIDE_TYPE.PLAY_RACING);
                racingGuide = GuideMgr.Instance.guideGo.GetComponent<PlayRacingGuide>();
                racingGuide.Init(this);
                readyTextGo.SetActive(false);
            }


            gearRPMs = new List<int[]>();

            RacingCarRMP rMP = RacingMgr.Instance.racingCtrl.playerCar.gameObject.GetComponent<RacingCarRMP>();

            if(rMP!=null)
            { 
                foreach (string str in rMP.gearRPM)
                {
                    // A string such as "1000-6500" becomes {1000, 6500}. Parts after the second
                    // are ignored, and a non-numeric part makes int.Parse throw.
                    string[] na = str.Split('-');
                    int[] intArray = new int[] { int.Parse(na[0]), int.Parse(na[1]) };
                    gearRPMs.Add(intArray);
                }
            }
            
            

            // OnReady sets isReady and the countdown, PointerReadyChange starts the first needle
            // tween, and SetQte shifts the grading thresholds. All three must run before the first
            // shift is graded.
            OnReady();
			PointerReadyChange();
			SetQte();
            achievementPerfect = true;
            AddEvent();
		}

        void AddEvent()
        {
            // The win and lose shortcut buttons are shown and wired only when the player's
            // isRacingSkill flag is set.
            if (GameDataMgr.Instance.playerData.isRacingSkill)
            {
                view["WinButton"].SetActive(true);
                view["LoseButton"].SetActive(true);
                AddButtonListener("WinButton",TestWin);
                AddButtonListener("LoseButton",TestLose);
            }
            EventMgr.Instance.AddListener("RACE_END", OnRaceEnd);
        }

        /// <summary>
        /// Unhooks RACE_END so the event manager holds no handler into a destroyed object.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            EventMgr.Instance.RemoveListener("RACE_END", OnRaceEnd);
        }

        //当前指针角度百分比
        public float PointerP
        {
            get
            {
                float currPointer = pointer.eulerAngles.z;
                if (currPointer > 180)
                {
                    currPointer = currPointer - 360;
                }
                return  Mathf.Abs( minRot - currPointer) / (Mathf.Abs(minRot) + Mathf.Abs(maxRot));
            }
        }

        //当前档位的rpm
        public int[] CurrentRPM
        {
            get
            {
                if (gearRPMs.Count == 0)
                    return null;

                int num = Mathf.Clamp(gearNum, 0, gearRPMs.Count - 1);

                return gearRPMs[num];
            }
        }

        /// <summary>
        /// Any press removes the tap hint. In the ready phase it starts raising the needle; after
        /// the start it performs a shift.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if(clickGo!=null)
            {
                Destroy(clickGo);
            }
            if (isReady)
            {
				Ready();
            }
            else
            {
				ChangeGear();
            }
        }

		/// <summary>
		/// Moves the needle by hand during the ready phase. While the button is held it moves
		/// toward maxPointer at 70 degrees per second; when released it falls back toward readyMin
		/// at 35 degrees per second.
		/// </summary>
		void UpdateReadyPointer()
		{		


			if(!isReady || isMin ||isMax|| isGuidePerfect)
			{
				return;
			}
            // Read back from the transform each frame, because the tween in UpdateText may also
            // have moved it.
            float currPointer = pointer.eulerAngles.z;
         
            if (isCarPointerUp)
			{
                currPointer -= Time.deltaTime * carPointerSpeed;
                // eulerAngles.z comes back in 0..360, so values above 180 are shifted to negative,
                // making 350 into -10 before comparing against negative thresholds.
                if (currPointer > 180)
                {
                    currPointer = currPointer - 360;
                }
                if (currPointer <= maxPointer&&!isMax)
				{
					isMax = true;
					isMin = false;
					// currTime is synced to the hand-driven angle so the jitter tween starts from
					// where the needle really is.
					currTime = currPointer;
					RepeatePointer(maxPointer);
				}
			}
			else
			{
                currPointer += Time.deltaTime * carPointerSpeed/2;
                if (currPointer > 180)
				{
                    currPointer = currPointer - 360;
				}
                if (currPointer >= readyMin &&!isMin)
				{
					isMin = true;
					isMax = false;
					currTime = currPointer;
					RepeatePointer(readyMin);
				}
			}
            pointer.eulerAngles = new Vector3(0, 0, currPointer);

            //游戏新手引导 准备时的perfect
            if (!GameDataMgr.Instance.playerData.guideData.isPlayRacing && racingGuide != null)
            {
                if (currPointer > 180)
                {
                    currPointer = currPointer - 360;
                }
                if (currPointer < nice)
                {
                    isGuidePerfect = true;
                    racingGuide.OnReadyPerfect();
                }
            }
		}

        /// <summary>
        /// Release lets the needle fall. Clearing isStartChange stops any jitter tween at
        /// maxPointer, and since its completion callback never runs, the RepeatePointer loop ends
        /// there.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (!isReady)
                return;

			isCarPointerUp = false;
			isMax = false;
			isStartChange  = false;
        }

		//开始竞速
		void	Ready()
		{
			isCarPointerUp = true;
			isMin =false;
			isStartChange  = false;
		}

		//竞速准备
		void	OnReady()
		{
            // The race timer restarts here and accumulates in UpdateText once isRun is set.
            racingTime = 0;

            // A countdown with a 3-second start runs only after the guide has been played;
            // otherwise GoGoGo has to be called from outside.
            if (GameDataMgr.Instance.playerData.guideData.isPlayRacing)
            {
                UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEReady());
                SoundMgr.Instance.PlaySound("Sounds/CountDown.wav");
            }

            isReady = true;

            clickGo = Object.Instantiate(ResMgr.Instance.GetAssetCache<GameObject>("GUI/UIItem/Click.prefab"),transform);
            pickAnim.Play("Pick_Start");
		}

        IEnumerator IEReady()
        {
            yield return new WaitForSeconds(3);
            GoGoGo();

        }

		/// <summary>
		/// Starts the race. The first shift is graded on the angle the player held the needle at
		/// when the countdown ended.
		/// </summary>
		public void GoGoGo()
		{	
            gearText.text = gearNum.ToString();
            isRun = true;
            
            pickAnim.Play("Pick_Shift");

            EventMgr.Instance.DispatchEvent("RACE_START",null);

            changeNumber.StopChange();

            isReady = false;


            // currTime is taken from the actual needle, not from the tween, because the ready
            // phase may have moved the needle by hand.
            currTime = pointer.eulerAngles.z;
            if(currTime > 180)
            {
                currTime  =currTime - 360;
            }
            ChangeGear();

            if(clickGo!=null)
            {
                Destroy(clickGo);
            }

            SoundMgr.Instance.PlaySound("Sounds/GOGOGO.wav");
            SoundMgr.Instance.PlaySound("Sounds/BurningTires.wav");
		}

		/// <summary>
		/// Sweeps the needle to readyMin and fills the ring over the same 0.5 seconds.
		/// </summary>
		void PointerReadyChange()
		{
			progressImg.fillAmount = 0;
			PointerChangeTo(readyMin, 0.5f, ChangeType.Linear, () =>
			{
				isReady = true;
			});
			UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine (IE_ReadyFillAmount ());

		}

		IEnumerator IE_ReadyFillAmount()
		{
			// The step is fixed from the frame time of the first frame. At 60 fps it is about
			// 0.033, filling the ring in roughly 30 frames, so uneven frame rates change the real
			// duration.
			float t=1f/(0.5f/Time.deltaTime);
			while(progressImg.fillAmount<1)
			{
				progressImg.fillAmount+=t;
				yield return null;
			}		
		}

        /// <summary>
        /// Gear progress plus 1, for example 2 of 5 gears gives 1.4.
        /// </summary>
        public float pitchMulipliter
        {
            get
            {
                return (float)gearNum / (float)RacingMgr.Instance.racingCtrl.m_raceCarConfig.Count + 1;
            }
        }

        //加速
        void SpeedUp(float duration,float targetNum =-1)
		{
            if (targetNum == -1)
            {
                targetNum = maxPointer;
            }

			// The progress ring is driven only while gears remain.
			if (gearNum < RacingMgr.Instance.racingCtrl.m_raceCarConfig.Count)
			{
				isShowProgress = true;
			}

			// The callback sets the speed display to its maximum and starts the jitter loop at
			// maxPointer.
			PointerChangeTo(targetNum, duration, ChangeType.Linear, () =>
			{
				changeNumber.MaxSpeed();
				RepeatePointer();
			});


			// addTime and subTime are computed from the last grade but are not used further in
			// this method.
			float addTime = 0f;

			float subTime = duration;

			//一挡给补偿
			if (gearNum == 1)
			{
				addTime = 4f;
				subTime = 1.5f;
			}
            else if (qteType == QTEType.Bad||qteType== QTEType.BadOne)
			{
				addTime = 0f;
			}
			else if (qteType == QTEType.Just)
			{
				addTime = 0f;
			}
			else if (qteType == QTEType.Nice)
			{
				addTime = 1.2f;
			}
			else if (qteType == QTEType.Perfect)
			{
				addTime =2.2f;
			}
			if (addTime > 0 && subTime > 1)
			{
				subTime = 1f;
			}


		}




		//换挡
		public void ChangeGear()
        {			
            SoundMgr.Instance.PlaySound("Sounds/Shift01.wav");

			progressImg.fillAmount = 0;
			anim.Play("CodeTable_Complete");

			 gearText.text = (gearNum+1).ToString();
			gearText.GetComponent<Animator>().Play("ChangeGear");
		
			//打击的结果
			qteType = GetQTEResult();
			EventMgr.Instance.DispatchEvent("RACE_HANDLE",(int)qteType);
            float upTime = 0;
			float topSpeed =0;
			float addSpeed = 0;

            // The gear's SpeedUpTime is parsed with InvariantCulture so decimal points read the
            // same on any device locale.
            upTime = float.Parse(RacingMgr.Instance.racingCtrl.m_raceCarConfig[gearNum].SpeedUpTime, CultureInfo.InvariantCulture);
            topSpeed = int.Parse(RacingMgr.Instance.racingCtrl.m_raceCarConfig[gearNum].TopSpeed);

			//加上喷气背包的减少时间
			upTime -= racingCarData.decTime;
			topSpeed += racingCarData.upTopspeed;

          

			// Index order used by ShowQTE: 0 BadOne, 1 Bad, 2 Perfect, 3 Nice, 4 Just.
			int index = 0;

			switch(qteType)
			{
                case QTEType.BadOne:
                    addSpeed = float.Parse(RacingMgr.Instance.racingCtrl.m_raceCarConfig[gearNum].BadOne, CultureInfo.InvariantCulture);
                    index = 0;
                    break;
				case QTEType.Bad:
                    addSpeed = float.Parse(RacingMgr.Instance.racingCtrl.m_raceCarConfig[gearNum].Bad, CultureInfo.InvariantCulture);
					index = 1;
					break;
				case QTEType.Perfect:
                    addSpeed = float.Parse(RacingMgr.Instance.racingCtrl.m_raceCarConfig[gearNum].Perfect, CultureInfo.InvariantCulture);
					index = 2;
					perfectAnim.Play("Hit_Perfect");
                    SoundMgr.Instance.PlaySound("Sounds/Shift_Perfect.wav");
					break;
				case QTEType.Nice:
                    addSpeed = float.Parse(RacingMgr.Instance.racingCtrl.m_raceCarConfig[gearNum].Nice, CultureInfo.InvariantCulture);
					index = 3;
					niceAnim.Play("Hit_Perfect");
					break;
				case QTEType.Just:
                    addSpeed = float.Parse(RacingMgr.Instance.racingCtrl.m_raceCarConfig[gearNum].Just, CultureInfo.InvariantCulture);
					index = 4;
					break;
			}

            // The grade's config value is added to the acceleration time, so the config decides
            // how much a rating lengthens or shortens the next climb.
            upTime += addSpeed;

            //速度++
            changeNumber.ChangeTo(speedText, changeNumber.currTime + UnityEngine.Random.Range(3, 5), RacingMgr.Instance.racingCtrl.pointerBackTime, null);


            ShowQTE(index);
        
			// The button stays hidden until the needle has fallen back and crossed QTE_Start
			// again.
			ipointer.gameObject.SetActive(false);
			isShowBtn = false;

			// The needle falls back to minPointer plus -5..4 degrees. Only after it lands, and
			// only if the race is still running, does the gear's climb and speed ramp begin; a
			// finish during the fall cancels both.
			PointerChangeTo(minPointer + UnityEngine.Random.Range(-5, 5), RacingMgr.Instance.racingCtrl.pointerBackTime, ChangeType.Linear,()=>
			{	
				if(isRun)
				{
					isShowBtn =true;
					SpeedUp(upTime);
                    changeNumber.ChangeTo(speedText, (int)topSpeed, upTime);
				}
			});

			gearNum++;

			// After the last gear, the coloured bands are hidden and the shift hint plays its
			// closing animation.
			if(gearNum==RacingMgr.Instance.racingCtrl.m_raceCarConfig.Count)
			{
                whiteImg.gameObject.SetActive(false);
                yellowImg.gameObject.SetActive(false);
                orangeImg.gameObject.SetActive(false);
                greenImg.gameObject.SetActive(false);

				pickAnim.Play("Pick_Over");
                isPickOver = true;
			}

            // Achievement "12" is counted only if every shift in the race graded Perfect, because
            // one miss clears achievementPerfect for the rest of the race.
            if(!GameDataMgr.Instance.playerData.achievementDatas["12"].isUnlock)
            {
                if (qteType!= QTEType.Perfect)
                {
                    achievementPerfect = false;
                }
                if(gearNum==RacingMgr.Instance.racingCtrl.m_raceCarConfig.Count&& achievementPerfect)
                    GameDataMgr.Instance.AddAchievement("12", 1);
            }
                

        }

        /// <summary>
        /// Closes any label still on screen before creating a new one, so labels never stack. Shift
        /// 0, the launch, uses its own prefab and its own strings.
        /// </summary>
        void ShowQTE(int i)
        {
           if(fontGo!=null)
            {
                fontGo.GetComponent<QTEFont>().CloseFont();
            }

			string  qteStr ="";
			if ( gearNum == 0)
			{

				switch (i)
				{
                    case 0:
                    case 1:
						qteStr = LanMgr.Instance.GetStr("2010202002");
                        // A bad launch raises this flag on the race controller.
                        RacingMgr.Instance.racingCtrl.isAchievementID25 = true;
						break;
					case 2:
						qteStr = LanMgr.Instance.GetStr("2010202005");
						break;
					case 3:
						qteStr = LanMgr.Instance.GetStr("2010202003");
						break;
					case 4:
						qteStr = LanMgr.Instance.GetStr("2010202004");
						break;
					default:
						break;
				}

               fontGo =  Object.Instantiate(ResMgr.Instance.GetAssetCache<GameObject>("GUI/UIItem/DynamicFont_Start.prefab"), transform);

			}
			else
			{
				switch (i)
				{
                    case 0:
                    case 1:
						qteStr = LanMgr.Instance.GetStr("2010202006");
						break;
					case 2:
						qteStr = LanMgr.Instance.GetStr("2010202009");
						break;
					case 3:
						qteStr = LanMgr.Instance.GetStr("2010202007");
						break;
					case 4:
						qteStr = LanMgr.Instance.GetStr("2010202008");
						break;
					default:
						break;
				}
                fontGo = Object.Instantiate(ResMgr.Instance.GetAssetCache<GameObject>("GUI/UIItem/DynamicFont_Shift.prefab"), transform);

			}
            // The label removes itself after a timed close, or earlier when the next shift closes
            // it.
            QTEFont QTEFont = fontGo.AddComponent<QTEFont>();
            QTEFont.ShowFont(qteStr);
        }

        /// <summary>
        /// Ends input at once, then after a 0.8-second delay clears the racing flag and opens the
        /// result screen.
        /// </summary>
        public void OnFinished(bool isWin)
        {
            isRun = false;
            ipointer.gameObject.SetActive(false);

            if (!isPickOver)
            {
                pickAnim.Play("Pick_Over");
            }
            view["Code_Table"].SetActive(false);

            GameUtils.DelayCall(() =>
            {
                RacingMgr.Instance.racingCtrl.isRacing = false;            
                ShowRacingFinishUI(isWin);
            }, 0.8f);
        }

        void ShowRacingFinishUI(bool isWin)
        {
            //隐藏竞速主页ui--重新开始竞速时
            UIMgr.Instance.ShowRacingHomeUI();

            mapGo.SetActive(false);
            //展现竞速结果ui
            RacingResult_UICtrl resultUICtrl = UIMgr.Instance.ShowUIViewNew("RacingResultUI").AddComponent<RacingResult_UICtrl>();
            resultUICtrl.Init(carIndex,racingTime,isWin);
        }

        /// <summary>
        /// RACE_END tears down this HUD by destroying its GameObject.
        /// </summary>
        public void OnRaceEnd(string evt, object obj)
        {
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Jitters the needle near a target by chaining 0.2-second tweens, each to target + 6 + a
        /// random -6..6. Around maxPointer that means -119.5..-107.5. The loop keeps going until
        /// something clears isStartChange or starts another tween.
        /// </summary>
        void RepeatePointer(float targetNum=-1)
        {
            float target;
            if (targetNum == -1)
            {
                target = maxPointer + 6 + UnityEngine.Random.Range(-6f, 6f);
            }
            else
            {
                target = targetNum + 6 + UnityEngine.Random.Range(-6f, 6f);
            }
           
            PointerChangeTo(target, 0.2f, ChangeType.Linear, () =>
			{
				// Passes the original argument along so the -1 default keeps meaning maxPointer on
				// every step.
				RepeatePointer(targetNum);
			});
        }

        /// <summary>
        /// Grades currTime against the thresholds from the top down. For example, -50 is not above
        /// -45.8 but is above nice (-65.42 before SetQte), so it is Nice, while -100 falls through
        /// to Bad.
        /// </summary>
        QTEType GetQTEResult()
        {
            if (currTime > badOne)
            {
                return QTEType.BadOne;
            }
            if (currTime > nice)
            {
                return QTEType.Nice;
            }
            else if (currTime > perfect)
            {
                RacingAchievement();
                return QTEType.Perfect;
            }else if(currTime>just)
            {

                return QTEType.Just;
            }
            else
            {
                return QTEType.Bad;
            }
        }

        /// <summary>
        /// Grants achievements "9", "10" and "11" on a Perfect, but only after the guide has been
        /// played.
        /// </summary>
        void RacingAchievement()
        {
            if (!GameDataMgr.Instance.playerData.guideData.isPlayRacing)
                return;

            GameDataMgr.Instance.AddAchievement("9", 1);
            GameDataMgr.Instance.AddAchievement("10", 1);
            GameDataMgr.Instance.AddAchievement("11", 1);
        }
	#region 转速
	/// <summary>
	/// currTime is the needle angle, read by the grading and drawn each frame. The other fields
	/// hold one active tween, replaced by each PointerChangeTo call.
	/// </summary>
	float currTime;
	float startNum;
	float time;
	float targetNum;
	bool isStartChange;

	float duration;

	System.Action callBack;

	mChangeTypeBase changeText;
        /// <summary>
        /// Advances the active needle tween by one frame and also keeps the race timer. Both pause
        /// while the guide's racing-perfect prompt is up.
        /// </summary>
        void UpdateText()
        {
            if (!GameDataMgr.Instance.playerData.guideData.isPlayRacing && racingGuide != null && racingGuide.isRacingPrefect)
            {
                return;
            }
            if (isRun)
            {
                racingTime += Time.deltaTime;
            }

            if (!isStartChange)
                return;



			time += Time.deltaTime;
			// On completion the needle snaps to the target and the tween state is cleared before
			// the callback runs. That lets a callback start a new tween, which is how
			// RepeatePointer chains itself.
			if (time >= duration)
			{
				currTime = targetNum;
				startNum = targetNum;
				changeText = null;
				time = 0;

				isStartChange = false;

				if (callBack !=null)
				{
					callBack();	
				}
			}
			else
			{
				// changeText returns an offset from startNum, not an absolute angle.
				float startTime = startNum + changeText.ChangeText(time);

				if (startTime == currTime)
					return;

				currTime = startTime;

				// The shift button appears once the needle reaches QTE_Start (0) on its climb,
				// provided the gear's climb has begun, the race is running and gears remain.
				if (currTime <= QTE_Start&&isShowBtn&&isRun&& gearNum<RacingMgr.Instance.racingCtrl.m_raceCarConfig.Count)
				{
                    ipointer.gameObject.SetActive(true);
				}

                //进度条
				if (isShowProgress)
				{
					// Fill = (71 - angle) / 71, so 35.5 gives 0.5 and 0 gives 1. The ring then
					// stops updating until the next SpeedUp.
					float fillP = (minPointer - currTime) / (minPointer - QTE_Start);

					progressImg.fillAmount = fillP;
					if(fillP>=1)
					{
						isShowProgress =false;
					}
				}

				pointer.eulerAngles = new Vector3(0, 0, currTime);


                //游戏新手引导 竞速时的perfect
                if (!GameDataMgr.Instance.playerData.guideData.isPlayRacing && racingGuide != null)
                {
                    float curr = currTime;
                    if(curr > 180)
                    {
                        curr = curr- 360;
                    }
                    if (curr < nice)
                    {
                        racingGuide.OnRacingPerfect();
                    }
                }
            } 
        }

		/// <summary>
		/// Starts a tween from the current needle angle and discards any running tween together
		/// with its callback. Only the three listed curves create a curve object.
		/// </summary>
		void	PointerChangeTo(float targetNum, float duration, ChangeType changeType,	System.Action callBack		)
		{
			this.targetNum = targetNum;
			startNum = currTime;

			this.duration = duration;
			this.callBack= callBack;

			time = 0;

			isStartChange = true;
			switch (changeType)
			{
				case ChangeType.Linear:
					{
						changeText = new mLinearType(startNum, targetNum, duration);
					}
					break;
				case ChangeType.Easein:
					{
						changeText = new mEaseinType(startNum, targetNum, duration);
					}
					break;
				case ChangeType.Easeout:
					{
						changeText = new mEaseoutType(startNum, targetNum, duration);
					}
					break;
			}
		} 
		#endregion




		/// <summary>
		/// UpdateText runs before UpdateReadyPointer, so a tween that finishes this frame hands
		/// over its flags before the hand-driven needle is checked.
		/// </summary>
		void Update()
		{
			UpdateText();
			UpdateReadyPointer();

            UpdateMap();
		}

		/// <summary>
		/// Scales the car's QTE stat by its level state percentage. For example, value 100 grows
		/// the green band's fill by 0.033, takes half that from yellow and from orange, and moves
		/// nice up and perfect down by 6 degrees each, widening the Perfect window.
		/// </summary>
		void SetQte()
		{
            float value = racingCarData.qte;
            float num = GameDataMgr.Instance.playerData.carLevelUpDatas[carIndex].stateValue/100f;

            value *= num;
			float add = value * 0.00033f;

			greenImg.fillAmount += add;

			Vector3 v3 = greenImg.transform.eulerAngles;
			v3.z += value * 0.06f;
			greenImg.rectTransform.localEulerAngles = v3;

			yellowImg.fillAmount -= add / 2;
			orangeImg.fillAmount -= add / 2;

			v3 = orangeImg.transform.eulerAngles;
			v3.z -= value * 0.06f;
			orangeImg.transform.eulerAngles = v3;

			nice += value * 0.06f;
			perfect -= value * 0.06f;
		}

        void TestWin()
        {
            RacingMgr.Instance.racingCtrl.TestWinOrLose(true);
        }

        void TestLose()
        {
           RacingMgr.Instance.racingCtrl.TestWinOrLose(false);
        }

        //更新地图进度
        void UpdateMap()
        {
            // Captured before the markers move, so an overtake is detected when the player goes
            // from behind the opponent to level with or ahead of it in one frame.
            bool b = playerMapTs.localPosition.x < aiMapTs.localPosition.x;
            if (RacingMgr.Instance.racingCtrl.playerCar!=null)
            {
                float p = (RacingMgr.Instance.racingCtrl.playerCar.transform.position.z - start_z)/ (end_z - start_z);
                if (p < 1)
                {
                    playerMapTs.localPosition = new Vector2(playerMapRect.width * p - playerMapRect.width / 2, 0);
                }
                    
            }

            if (RacingMgr.Instance.racingCtrl.AICar != null)
            {
                float p = (RacingMgr.Instance.racingCtrl.AICar.transform.position.z - start_z) / (end_z - start_z);
                if (p < 1)
                {
                    aiMapTs.localPosition = new Vector2(aiMapRect.width * p - aiMapRect.width / 2, 0);
                }
            }

            //当引导结束且不调起终点回调时触发
            if (!isEnd&&GameDataMgr.Instance.playerData.guideData.isPlayRacing)
            {
                if (b && playerMapTs.localPosition.x >= aiMapTs.localPosition.x)
                {
                    GameDataMgr.Instance.AddAchievement("23", 1);
                    GameDataMgr.Instance.AddAchievement("24", 1);
                }
            }
        }
    }

    /// <summary>
    /// A rating label that closes itself. It expects an Animator on a child, and a child named Text
    /// under that Animator.
    /// </summary>
    public class QTEFont : UICtrl
    {
        Animator anim;
        Text fontText;
        Coroutine corou;

        public override void Awake()
        {
            base.Awake();
            anim = gameObject.GetComponentInChildren<Animator>();
            fontText = anim.transform.Find("Text").GetComponent<Text>();
        }

        /// <summary>
        /// The close coroutine runs on the ILRuntimeWrapper singleton, not on this object, so it
        /// can outlive this label; hence the null checks.
        /// </summary>
        public void ShowFont(string str)
        {
            fontText.text = str;
            corou = UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEShow());
        }

        /// <summary>
        /// Only a label that was shown has a coroutine to stop. It then closes early with the same
        /// 0.25-second animation.
        /// </summary>
        public void CloseFont()
        {
            if (corou != null)
            {
                UnitySingleton<ILRuntimeWrapper>.Instance.IStopCoroutine(corou);
                UnitySingleton<ILRuntimeWrapper>.Instance.DoCoroutine(IEClose());
            }                
        }


        IEnumerator IEShow()
        {
            yield return new WaitForSeconds(1);
            if (anim != null)
            {
                anim.Play("StartFont_Close");
                yield return new WaitForSeconds(0.25f);
                // Guards against the label being destroyed by other code during the wait.
                if (this != null && gameObject!=null)
                {
                    GameObject.Destroy(gameObject);
                }

            }
        }

        IEnumerator IEClose()
        {
            anim.Play("StartFont_Close");
            yield return new WaitForSeconds(0.25f);
            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
            }
        }
    }

    #region 改变数值的不同方式
    /// <summary>
    /// Linear offset: start 71, target -119.5, duration 2 and time 0.5 give -190.5 × 0.25 =
    /// -47.625, putting the needle at 23.375.
    /// </summary>
    public class mLinearType : mChangeTypeBase
    {
        public mLinearType(float startNum, float targetNum,float duration) : base(startNum, targetNum,  duration)
        {

        }

        public override float ChangeText(float time)
        {
            return (float)((targetNum - startNum) * (time / duration));
        }
    }

    /// <summary>
    /// Quadratic ease-in: the offset grows with the square of the elapsed fraction, reaching the
    /// full difference at time = duration.
    /// </summary>
    public class mEaseinType : mChangeTypeBase
    {
        public mEaseinType(float startNum, float targetNum, float duration) : base(startNum, targetNum, duration)
        { }

        public override float ChangeText(float time)
        {
            return (float)((targetNum - startNum) * (time / duration) * (time / duration));
        }
    }


    /// <summary>
    /// Sine ease-out: the offset follows sin(fraction × π/2), fast at first and reaching the full
    /// difference at time = duration.
    /// </summary>
    public class mEaseoutType : mChangeTypeBase
    {
        public mEaseoutType(float startNum, float targetNum, float duration) : base(startNum, targetNum, duration)
        { }

        public override float ChangeText(float time)
        {
            return (float)((targetNum - startNum) * (System.Math.Sin(((time / duration) * Mathf.PI) * 0.5f)));
        }
    }

   /// <summary>
   /// Tween curve base. ChangeText returns the offset from startNum after the given elapsed time.
   /// Callers stop asking once time reaches duration, so values beyond that are never used.
   /// </summary>
   public abstract class mChangeTypeBase
    {
        protected float startNum;
        protected float targetNum;
        protected float duration;
        public abstract float ChangeText(float time);

        public mChangeTypeBase(float startNum, float targetNum, float duration)
        {
            this.startNum = startNum;
            this.targetNum = targetNum;
            this.duration = duration;
        }
    }
    #endregion
}
