/*
 * A popup for buying one workspace. Awake wires the backdrop, close and unlock buttons and hides
 * the home screen's normal UI; Close shows that UI again. Init chooses the name, cost,
 * description, icon and camera target from the WORK_SPACE value. For numbered spaces these come
 * from the current unlock index in workshopData. OnUnlockBtn checks money, subtracts the cost,
 * calls that space's controller OnUnlock, saves workshop data and closes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UnlockSpace_UICtrl : UICtrl
    {
        GameObject needMoneyGo;
        GameObject noMoneyGo;

        Text typeNameText;
        Text btnText;
        Text descText;
        Image icon;

        /// <summary>
        /// Set by Init and read by OnUnlockBtn, so Init must run before the unlock button is used.
        /// </summary>
        long needMoney;

        WORK_SPACE workSpace;

        public override void Awake()
        {
            base.Awake();
            // A Button is added to the backdrop at runtime, so clicking outside the content closes
            // the popup.
            view[ "BG" ].AddComponent<Button>();
            AddButtonListener( "BG", OnClose );

            typeNameText = view[ "Content/NameText" ].GetComponent<Text>();
            btnText = view[ "Content/UnlockButton/NeedMoney/NeedText" ].GetComponent<Text>();
            descText = view[ "Content/Desc" ].GetComponent<Text>();
            needMoneyGo = view[ "Content/UnlockButton/NeedMoney" ];
            noMoneyGo = view[ "Content/UnlockButton/NotMoney" ];
            icon = view[ "Content/Icon" ].GetComponent<Image>();
            AddButtonListener( "Content/UnlockButton", OnUnlockBtn );
            AddButtonListener( "Content/CloseButton", OnClose );

            // Plays the button sound on open, since this popup opens from a tap.
            SoundMgr.Instance.PlaySound( "Sounds/Button.wav" );

            UIMgr.Instance.homeUI?.HideNomalUI();
        }

        void OnClose()
        {
            Close();
            SoundMgr.Instance.PlaySound( "Sounds/Button.wav" );
        }

        public override void Close()
        {
            base.Close();

            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        public void Init( WORK_SPACE space )
        {
            // 10000 is kept as the cost only when space matches no case below.
            needMoney = 10000;
            workSpace = space;
            string spriteName = "";
            Vector3 cameraPos = Vector3.zero;
            string name = "";
            string desc = "";
            switch( space )
            {
                case WORK_SPACE.STOP:
                {
                    // The displayed number is 1-based. For example, unlockCarStopIndex 2 shows
                    // slot 3, while the same index 2 picks the cost entry and the spaceGo used as
                    // the camera target.
                    name = string.Format( LanMgr.Instance.GetStr( "4000000028" ), GameDataMgr.Instance.workshopData.unlockCarStopIndex + 1 );
                    needMoney = GameDataMgr.Instance.unlockStopNeedMoney[ GameDataMgr.Instance.workshopData.unlockCarStopIndex ];
                    desc = LanMgr.Instance.GetStr( "4000000029" );
                    cameraPos = WorkSpaceMgr.Instance.carStopCtrl.spaceGo[ GameDataMgr.Instance.workshopData.unlockCarStopIndex ].transform.position;
                    break;
                }

                case WORK_SPACE.REPAIR:
                {
                    name = string.Format( LanMgr.Instance.GetStr( "4000000030" ), GameDataMgr.Instance.workshopData.unlockCarRepairIndex + 1 );
                    needMoney = GameDataMgr.Instance.unlockRepairNeedMoney[ GameDataMgr.Instance.workshopData.unlockCarRepairIndex ];
                    desc = LanMgr.Instance.GetStr( "4000000031" );
                    cameraPos = WorkSpaceMgr.Instance.repairCtrl.spaceGo[ GameDataMgr.Instance.workshopData.unlockCarRepairIndex ].transform.position;
                    break;
                }

                case WORK_SPACE.WASH:
                {
                    name = string.Format( LanMgr.Instance.GetStr( "4000000032" ), GameDataMgr.Instance.workshopData.unlockCarWashIndex + 1 );
                    needMoney = GameDataMgr.Instance.unlockWashNeedMoney[ GameDataMgr.Instance.workshopData.unlockCarWashIndex ];
                    desc = LanMgr.Instance.GetStr( "4000000074" );
                    cameraPos = WorkSpaceMgr.Instance.washCtrl.spaceGo[ GameDataMgr.Instance.workshopData.unlockCarWashIndex ].transform.position;
                    break;
                }

                case WORK_SPACE.PAINT:
                {
                    name = string.Format( LanMgr.Instance.GetStr( "4000000033" ), GameDataMgr.Instance.workshopData.unlockCarPaintIndex + 1 );
                    needMoney = GameDataMgr.Instance.unlockPaintNeedMoney[ GameDataMgr.Instance.workshopData.unlockCarPaintIndex ];
                    desc = LanMgr.Instance.GetStr( "4000000034" );
                    cameraPos = WorkSpaceMgr.Instance.paintCtrl.spaceGo[ GameDataMgr.Instance.workshopData.unlockCarPaintIndex ].transform.position;
                    break;
                }

                case WORK_SPACE.PERFORMANCE:
                {
                    name = string.Format( LanMgr.Instance.GetStr( "4000000035" ), GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex + 1 );
                    needMoney = GameDataMgr.Instance.unlockPerformanceNeedMoney[ GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex ];
                    desc = LanMgr.Instance.GetStr( "4000000036" );
                    cameraPos = WorkSpaceMgr.Instance.performanceCtrl.spaceGo[ GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex ].transform.position;
                    break;
                }

                case WORK_SPACE.MARKET:
                {
                    name = LanMgr.Instance.GetStr( "1030302001" );
                    // MARKET and GASSTATION read their cost from GameLaunch rather than from the
                    // GameDataMgr tables.
                    needMoney = GameLaunch.Instance.unlockUsedcarMarketNeedMoney;
                    desc = LanMgr.Instance.GetStr( "1010101021" );
                    spriteName = "Sprite/WorkshopIcon/Automarket.png";
                    cameraPos = WorkSpaceMgr.Instance.marketCtrl.addBuildGo.transform.position;
                    break;
                }

                case WORK_SPACE.GASSTATION:
                {
                    name = LanMgr.Instance.GetStr( "1030303001" );
                    needMoney = GameLaunch.Instance.unlockGasStationNeedMoney;
                    desc = LanMgr.Instance.GetStr( "1010101037" );
                    spriteName = "Sprite/WorkshopIcon/GasStation.png";
                    cameraPos = WorkSpaceMgr.Instance.gasStationCtrl.addBuildGo.transform.position;
                    break;
                }
                case WORK_SPACE.USEDCARMARKET:
                {
                    name = LanMgr.Instance.GetStr( "3010302001" );
                    // A cost of 0 switches the button to the NotMoney display (see the needMoney
                    // check at the end of Init).
                    needMoney = 0;
                    desc = LanMgr.Instance.GetStr( "1010101040" );
                    spriteName = "Sprite/WorkshopIcon/UsedCarMarket.png";
                    cameraPos = WorkSpaceMgr.Instance.usedCarMarketCtrl.addBuildGo.transform.position;
                    break;
                }
                case WORK_SPACE.RACING:
                {
                    name = LanMgr.Instance.GetStr( "4000000037" );
                    needMoney = 0;
                    desc = LanMgr.Instance.GetStr( "4000000038" );
                    spriteName = "Sprite/WorkshopIcon/Racing.png";
                    break;
                }
            }

            typeNameText.text = name;
            descText.text = desc;

            // The camera moves smoothly toward the chosen space's position.
            GameMgr.Instance.cameraCtrl.MoveToBySmoothDamp( cameraPos, null, 0.15f );
            icon.overrideSprite = GameMgr.Instance.gamePool.GetSprite( spriteName );
            btnText.text = GameUtils.NumToStr( needMoney );

            // Only the zero-cost case switches objects here; otherwise the prefab's default
            // visibility stays.
            if( needMoney == 0 )
            {
                needMoneyGo.SetActive( false );
                noMoneyGo.SetActive( true );
            }
        }

        public void OnUnlockBtn()
        {
            // needMoney is converted with GameUtils.NumToList so it matches the form of myMoney
            // that Compare and Sub take.
            if( GameUtils.Compare( GameDataMgr.Instance.myMoney, GameUtils.NumToList( needMoney ) ) )
            {
                // Money is subtracted before the controller's OnUnlock runs and before the save.
                GameDataMgr.Instance.myMoney = GameUtils.Sub( GameDataMgr.Instance.myMoney, GameUtils.NumToList( needMoney ) );
                SoundMgr.Instance.PlaySound( "Sounds/Unlock01.mp3", false );
                switch( workSpace )
                {
                    case WORK_SPACE.STOP:
                        WorkSpaceMgr.Instance.carStopCtrl.OnUnlock();
                        break;
                    case WORK_SPACE.REPAIR:
                        WorkSpaceMgr.Instance.repairCtrl.OnUnlock();
                        break;
                    case WORK_SPACE.WASH:
                        WorkSpaceMgr.Instance.washCtrl.OnUnlock();
                        break;
                    case WORK_SPACE.PAINT:
                        WorkSpaceMgr.Instance.paintCtrl.OnUnlock();
                        break;
                    case WORK_SPACE.PERFORMANCE:
                        WorkSpaceMgr.Instance.performanceCtrl.OnUnlock();
                        break;
                    case WORK_SPACE.GASSTATION:
                        WorkSpaceMgr.Instance.gasStationCtrl.OnUnlock();
                        break;
                    case WORK_SPACE.MARKET:
                        WorkSpaceMgr.Instance.marketCtrl.OnUnlock();
                        break;
                    case WORK_SPACE.USEDCARMARKET:
                        WorkSpaceMgr.Instance.usedCarMarketCtrl.OnUnlock();
                        break;
                }

                // SaveWorkshopData runs after the controller's OnUnlock call and before the popup
                // closes.
                GameDataMgr.Instance.SaveWorkshopData();
                Close();
            }
            else
            {
                UIMgr.Instance.ShowTips( LanMgr.Instance.GetStr( "4000000002" ), -1 );
                SoundMgr.Instance.PlaySound( "Sounds/NotUnlocked.wav", false );
            }
        }
    }
}
