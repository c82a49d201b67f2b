/*
 * Shows one handbook cell as either a car entry or an achievement entry, depending on the type
 * passed to Init. Awake caches the child widgets and hooks the cell button. Init fills the cell
 * from GameDataMgr config and player data; for cars it also subscribes to popularity updates so
 * that a locked cell can refresh itself. A normal click and a guide click both run ShowInfo.
 * ShowInfo uses the cell's current visual state, as set by SetShow, to choose between a
 * requirement tip, a first-view unlock panel and the info view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class HandbookItem : UICtrl
    {
        Image icon;
        Text nameText;
        GameObject tipsGo;
        GameObject lockedGo;

        Button selfBtn;
        Text needText;

        /// <summary>
        /// Position into autoGuideConfigs and autoguideDatas for cars, or into achievementConfigs
        /// for achievements.
        /// </summary>
        int index;
        Handbook_UICtrl.HANDBOOK_TYPE type;

        /// <summary>
        /// Result of the last InitCar check. Once it is true, OnUpdatePopularity stops rebuilding
        /// the cell.
        /// </summary>
        bool isCarUnlock;

        public override void Awake()
        {
            base.Awake();
            selfBtn = gameObject.GetComponent<Button>();
            icon = view["Icon/Image"].GetComponent<Image>();
            nameText = view["NameText"].GetComponent<Text>();
            tipsGo = view["Tips"];
            lockedGo = view["Locked"];
            needText = view["Locked/NeedText"].GetComponent<Text>();

            // This listener is removed again in RemoveEvent.
            selfBtn.onClick.AddListener( OnClick );
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            selfBtn.onClick.RemoveAllListeners();
            // Pairs with the AddListener in Init, which is made only for car entries.
            EventMgr.Instance.RemoveListener( "UPDATE_POPULARITY", OnUpdatePopularity );
        }

        /// <summary>
        /// Must run after Awake, because InitCar and InitAchieve write to widgets that Awake looks
        /// up.
        /// </summary>
        public void Init( Handbook_UICtrl.HANDBOOK_TYPE type, int index )
        {
            this.type = type;
            this.index = index;

            switch( type )
            {
                case Handbook_UICtrl.HANDBOOK_TYPE.CAR:
                {
                    InitCar();
                    EventMgr.Instance.AddListener( "UPDATE_POPULARITY", OnUpdatePopularity );
                    break;
                }

                case Handbook_UICtrl.HANDBOOK_TYPE.ACHIEVE:
                {
                    InitAchieve();
                    break;
                }
            }
        }

        /// <summary>
        /// The branch depends on which objects are active (lockedGo, tipsGo), not on the data. It
        /// returns the unlock panel only on the car first-view path and returns null on every other
        /// path.
        /// </summary>
        AutoGuideUnlock_UICtrl ShowInfo()
        {
            AutoGuideUnlock_UICtrl autoGuideUnlock = null;

            if( type == Handbook_UICtrl.HANDBOOK_TYPE.CAR )
            {
                if( lockedGo.activeSelf )
                {
                    // Joins two localized strings with ":" and then formats in the required
                    // popularity for this car using GameUtils.NumToStr.
                    string needStr = string.Format( LanMgr.Instance.GetStr( "3010304009" ) + ":" + LanMgr.Instance.GetStr( "4000000064" ) + "{0}", GameUtils.NumToStr( GameDataMgr.Instance.autoGuideConfigs[ index ].NeedPopularity ) );
                    UIMgr.Instance.ShowTips( needStr, -1 );
                    SoundMgr.Instance.PlaySound( "Sounds/NotUnlocked.wav", false );
                }
                else
                {
                    if( tipsGo.activeSelf )
                    {
                        autoGuideUnlock = UIMgr.Instance.ShowUIViewNew( "AutoGuideUnlockUI" ).AddComponent<AutoGuideUnlock_UICtrl>();
                        autoGuideUnlock.Init( index );
                        // Marking the car as shown makes later SetShow calls draw the viewed
                        // state: white icon, no tips.
                        GameDataMgr.Instance.playerData.autoguideDatas[ index ].isShow = true;
                        EventMgr.Instance.DispatchEvent( "VEHICLE_UNLOCK" );
                        tipsGo.SetActive( false );
                        icon.color = Color.white;
                        SoundMgr.Instance.PlaySound( "Sounds/CarUnlock.wav", false );
						// lockCarList may be null, and the index is added only when the list
						// exists.
						if (WorkSpaceMgr.Instance.restCtrl.lockCarList != null)
						{
							WorkSpaceMgr.Instance.restCtrl.lockCarList.Add(index);
						}

						// Counts every car marked as shown, not just this one. For example, if 3
						// of 10 entries have isShow set, unlockNum is 3, and that same total goes
						// to both mission ids and both assistant ids.
						int unlockNum = 0;
                        for( int i = 0; i < GameDataMgr.Instance.playerData.autoguideDatas.Count; i++ )
                        {
                            if( GameDataMgr.Instance.playerData.autoguideDatas[ i ].isShow )
                            {
                                unlockNum++;
                            }
                        }
                        GameDataMgr.Instance.AddMission( "68", unlockNum, false );
                        GameDataMgr.Instance.AddAssistant( "146", unlockNum, false );
                        GameDataMgr.Instance.AddMission( "67", unlockNum, false );
                        GameDataMgr.Instance.AddAssistant( "145", unlockNum, false );
                    }
                    else
                    {
                        UIMgr.Instance.ShowUIViewNew( "HandbookInfoUI" ).AddComponent<HandbookInfo_UICtrl>().Init( type, index );
                        SoundMgr.Instance.PlaySound( "Sounds/Button.wav", false );
                    }
                }
            }
            else
            {
                // Achievements always open the info view. tipsGo only decides which sound plays
                // and whether the home honor tip event is dispatched.
                UIMgr.Instance.ShowUIViewNew( "HandbookInfoUI" ).AddComponent<HandbookInfo_UICtrl>().Init( type, index );
                if( tipsGo.activeSelf )
                {
                    tipsGo.SetActive( false );
                    icon.color = Color.white;
                    EventMgr.Instance.DispatchEvent( "UPDATE_HOME_HONOR_TIPS" );
                    SoundMgr.Instance.PlaySound( "Sounds/CarUnlock.wav", false );
                }
                else
                {
                    SoundMgr.Instance.PlaySound( "Sounds/Button.wav", false );
                }
            }

            return autoGuideUnlock;
        }

        void OnClick()
        {
            ShowInfo();
        }

        /// <summary>
        /// Entry point for the guide flow, which gets the unlock panel back. The result is null
        /// unless ShowInfo took the car first-view path.
        /// </summary>
        public AutoGuideUnlock_UICtrl OnGuideClick()
        {
            return ShowInfo();
        }

        void InitCar()
        {
            // Unlock status is derived from current popularity. For example, popularity 500
            // against NeedPopularity 800 gives false, so the name shows "???".
            isCarUnlock = GameDataMgr.Instance.popularity >= GameDataMgr.Instance.autoGuideConfigs[ index ].NeedPopularity;

            nameText.text = isCarUnlock ? LanMgr.Instance.GetStr( GameDataMgr.Instance.autoGuideConfigs[ index ].Name ) : "???";
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite( string.Format( "Sprite/CarIcon/{0}.png", GameDataMgr.Instance.autoGuideConfigs[ index ].PicName ) );

            SetShow( isCarUnlock, GameDataMgr.Instance.playerData.autoguideDatas[ index ].isShow );

            // lockedGo has just been set by SetShow, so the requirement text is filled only for
            // locked cars.
            if( lockedGo.activeSelf )
            {
                needText.text = GameUtils.NumToStr( GameDataMgr.Instance.autoGuideConfigs[ index ].NeedPopularity );
            }
        }

        void OnUpdatePopularity( string evt, object obj )
        {
            if( type != Handbook_UICtrl.HANDBOOK_TYPE.CAR )
            {
                return;
            }

            // After a car unlocks, further popularity events leave the cell alone.
            if( isCarUnlock )
            {
                return;
            }

            InitCar();
        }

        void InitAchieve()
        {
            string id = GameDataMgr.Instance.achievementConfigs[ index ].id;
            bool isUnlock = GameDataMgr.Instance.playerData.achievementDatas[ id ].isUnlock;

            nameText.text = LanMgr.Instance.GetStr( GameDataMgr.Instance.achievementConfigs[ index ].Name );

            SetShow( isUnlock, GameDataMgr.Instance.playerData.achievementDatas[ id ].isShow );

            if( lockedGo.activeSelf )
            {
                // Achievement cells show the locked frame without a numeric requirement.
                needText.gameObject.SetActive( false );
            }
        }

        /// <summary>
        /// Sets one of three looks: locked (lock shown, black icon), unlocked but not yet viewed
        /// (tips shown, black icon), or viewed (white icon). The activeSelf checks skip SetActive
        /// calls that would not change anything.
        /// </summary>
        void SetShow( bool isUnlock, bool isShow )
        {
            if( isUnlock )
            {
                if( lockedGo.activeSelf )
                {
                    lockedGo.SetActive( false );
                }

                if( isShow )
                {
                    if( tipsGo.activeSelf )
                    {
                        tipsGo.SetActive( false );
                    }

                    icon.color = Color.white;
                }
                else
                {
                    if( !tipsGo.activeSelf )
                    {
                        tipsGo.SetActive( true );
                    }
                    icon.color = Color.black;
                }
            }
            else
            {
                if( tipsGo.activeSelf )
                {
                    tipsGo.SetActive( false );
                }

                icon.color = Color.black;

                if( !lockedGo.activeSelf )
                {
                    lockedGo.SetActive( true );
                }
            }
        }
    }
}
