/*
 * Shows one workshop service row; Init maps index 0 to 3 to repair, wash, paint or performance. If
 * at least one slot of that service is unlocked, the row shows the unlocked count, the revenue and
 * a button that dispatches GOTO_WORKSHOP. Otherwise it shows the money and popularity needed, with
 * a button that tries UNLOCK_WORKSPACE. Awake subscribes to popularity and money updates for the
 * object's whole life, and OnDestroy removes them. The handlers re-check the canMoney and
 * canPopularity flags only while the row is locked, and those flags gate both the button's enabled
 * state and OnUnlockWorkSpace.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class OperationItem : UICtrl
    {
        Text revenueText;
        Text stateText;
        Text needMoneyText;
        Text needPopularityText;
        Text btnText;

        GameObject needGo;
        GameObject profitHigh;
        GameObject profitLow;
        public Button unlock_goto_Btn;

        SERVICE_TYPE TYPE;
        int index;
        public int averageNum = 0;
        bool isUnlock;

        /// <summary>
        /// Captured from the prefab in Awake, so requirement texts can return to their original
        /// color once a requirement is met.
        /// </summary>
        Color baseColor;
        bool canMoney;
        bool canPopularity;

        GameObject tipsGo;

        public override void Awake()
        {
            base.Awake();

            revenueText = view[ "Revenue/Text" ].GetComponent<Text>();
            stateText = view[ "OpenParking/Text/Text" ].GetComponent<Text>();
            needGo = view[ "UnlockNeed" ];
            needMoneyText = view[ "UnlockNeed/Money/Text" ].GetComponent<Text>();
            needPopularityText = view[ "UnlockNeed/Popularity/Text" ].GetComponent<Text>();
            btnText = view[ "Unlock_GoTo_Button/Text" ].GetComponent<Text>();
            unlock_goto_Btn = view[ "Unlock_GoTo_Button" ].GetComponent<Button>();

            profitHigh = view[ "Profit/High" ];
            profitLow = view[ "Profit/Low" ];
            tipsGo = view[ "TipsImage" ];
            EventMgr.Instance.AddListener( "UPDATE_POPULARITY", OnUpdatePopularity );
            EventMgr.Instance.AddListener( "UPDATE_MONEY", OnUpdateMoney );

            baseColor = needMoneyText.color;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            EventMgr.Instance.RemoveListener( "UPDATE_POPULARITY", OnUpdatePopularity );
            EventMgr.Instance.RemoveListener( "UPDATE_MONEY", OnUpdateMoney );
            unlock_goto_Btn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Any index other than 0 to 3 leaves stateNum at 0 and TYPE unchanged, so the locked
        /// branch runs.
        /// </summary>
        public void Init( int index, long average = 0 )
        {
            this.index = index;

            int stateNum = 0;
            switch( index )
            {
                case 0:
                    TYPE = SERVICE_TYPE.REPAIR;
                    stateNum = GameDataMgr.Instance.workshopData.unlockCarRepairIndex;
                    break;
                case 1:
                    TYPE = SERVICE_TYPE.WASH;
                    stateNum = GameDataMgr.Instance.workshopData.unlockCarWashIndex;
                    break;
                case 2:
                    TYPE = SERVICE_TYPE.PAINT;
                    stateNum = GameDataMgr.Instance.workshopData.unlockCarPaintIndex;
                    break;
                case 3:
                    TYPE = SERVICE_TYPE.PERFORMANCE;
                    stateNum = GameDataMgr.Instance.workshopData.unlockCarPerformanceIndex;
                    break;
            }
            if( stateNum > 0 )
            {
                stateText.text = stateNum.ToString();
                btnText.text = LanMgr.Instance.GetStr( "1090101012" );
                // The average argument is used only here; with the default of 0, the revenue line
                // shows 0.
                revenueText.text = string.Format( LanMgr.Instance.GetStr( "1090101007" ), GameUtils.NumToStr( average ) );
                // Listeners are cleared before adding, so calling Init again does not stack click
                // handlers.
                unlock_goto_Btn.onClick.RemoveAllListeners();
                unlock_goto_Btn.onClick.AddListener( () => { GotoWorkShop(); } );
                needGo.SetActive( false );
                isUnlock = true;
                tipsGo.SetActive( false );
            }
            else
            {
                stateText.text = "0";
                revenueText.text = "-";
                btnText.text = LanMgr.Instance.GetStr( "4000000008" );
                unlock_goto_Btn.onClick.RemoveAllListeners();
                unlock_goto_Btn.onClick.AddListener( OnUnlockWorkSpace );
                // Both lookups index dictionaries by TYPE, so TYPE needs entries in
                // unlockSpaceNeedPopularity and unlockSpaceNeedMoney.
                needPopularityText.text = string.Format( "{0}", GameUtils.NumToStr( GameDataMgr.Instance.unlockSpaceNeedPopularity[ TYPE ] ) );
                needMoneyText.text = string.Format( "{0}", GameUtils.NumToStr( GameDataMgr.Instance.unlockSpaceNeedMoney[ TYPE ] ) );
                isUnlock = false;
                // Order matters here. The two Buy checks set the flags that UpdateBuyBtn reads.
                // UpdateTips runs last and resets tipsGo from popularity alone, replacing the
                // state UpdateBuyBtn just set.
                BuyNeedMoney();
                BuyNeedPopularity();
                UpdateBuyBtn();
                UpdateTips();
            }
        }

        void GotoWorkShop()
        {
            EventMgr.Instance.DispatchEvent( "GOTO_WORKSHOP", TYPE );
        }

        /// <summary>
        /// Only dispatches UNLOCK_WORKSPACE with TYPE; no money is taken here. When a requirement
        /// is missing, it picks the message for both missing, popularity missing or money missing.
        /// </summary>
        public void OnUnlockWorkSpace()
        {
            if( canPopularity && canMoney )
            {
                EventMgr.Instance.DispatchEvent( "UNLOCK_WORKSPACE", TYPE );
            }
            else
            {
                string value = "";
                if( !canPopularity && !canMoney )
                {
                    value = LanMgr.Instance.GetStr( "4000000009" );
                }
                else if( !canPopularity )
                {
                    value = LanMgr.Instance.GetStr( "4000000010" );
                }
                else if( !canMoney )
                {
                    value = LanMgr.Instance.GetStr( "4000000002" );
                }
                UIMgr.Instance.ShowTips( value, -1 );
                SoundMgr.Instance.PlaySound( "Sounds/NotUnlocked.wav", false );
            }
        }

        /// <summary>
        /// MIDDLE hides both the high and low profit markers.
        /// </summary>
        public void SetProfit( FUNCTION_ITEM_LEVEL order )
        {
            switch( order )
            {
                case FUNCTION_ITEM_LEVEL.LOW:
                {
                    profitHigh.SetActive( false );
                    profitLow.SetActive( true );
                    break;
                }
                case FUNCTION_ITEM_LEVEL.MIDDLE:
                {
                    profitHigh.SetActive( false );
                    profitLow.SetActive( false );
                    break;
                }
                case FUNCTION_ITEM_LEVEL.HIGH:
                {
                    profitHigh.SetActive( true );
                    profitLow.SetActive( false );
                    break;
                }
            }
        }

        void OnUpdatePopularity( string evt, object obj )
        {
            if( isUnlock )
            {
                return;
            }

            BuyNeedPopularity();
            UpdateBuyBtn();
            UpdateTips();
        }

        /// <summary>
        /// Unlike the popularity handler, this one does not call UpdateTips, so tipsGo stays as
        /// UpdateBuyBtn set it.
        /// </summary>
        void OnUpdateMoney( string evt, object obj )
        {
            if( isUnlock )
            {
                return;
            }

            BuyNeedMoney();
            UpdateBuyBtn();
        }

        void BuyNeedMoney()
        {
            // If TYPE has no money entry, the method returns early and leaves canMoney and the
            // text color unchanged.
            if( !GameDataMgr.Instance.unlockSpaceNeedMoney.ContainsKey( TYPE ) )
            {
                return;
            }

            if( isUnlock )
            {
                return;
            }

            // A true result from GameUtils.Compare marks money as enough and restores the base
            // color; otherwise the text turns red.
            if( GameUtils.Compare( GameDataMgr.Instance.myMoney, GameDataMgr.Instance.unlockSpaceNeedMoney[ TYPE ] ) )
            {
                needMoneyText.color = baseColor;
                canMoney = true;
            }
            else
            {
                needMoneyText.color = GameDataMgr.Instance.redColor;
                canMoney = false;
            }
        }

        void BuyNeedPopularity()
        {
            // The early return checks keys in unlockSpaceNeedMoney, then reads
            // unlockSpaceNeedPopularity below; canPopularity stays unchanged on return.
            if( !GameDataMgr.Instance.unlockSpaceNeedMoney.ContainsKey( TYPE ) )
            {
                return;
            }

            if( isUnlock )
            {
                return;
            }

            // For example, popularity 1200 against a need of 1000 gives the base color and
            // canPopularity true; popularity 900 gives red and false.
            if( GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpaceNeedPopularity[ TYPE ] )
            {
                needPopularityText.color = baseColor;
                canPopularity = true;
            }
            else
            {
                needPopularityText.color = GameDataMgr.Instance.redColor;
                canPopularity = false;
            }
        }

        void UpdateBuyBtn()
        {
            // The button is enabled, and tipsGo shown, only when both requirements are met.
            bool isEnable = canMoney && canPopularity;

            GameUtils.SetButtonEnable( unlock_goto_Btn, isEnable, false );
            tipsGo.SetActive( isEnable );
        }

        /// <summary>
        /// Depends only on popularity; money is not checked here.
        /// </summary>
        void UpdateTips()
        {
            if( GameDataMgr.Instance.popularity >= GameDataMgr.Instance.unlockSpaceNeedPopularity[ TYPE ] )
            {
                if( !tipsGo.activeSelf )
                {
                    tipsGo.SetActive( true );
                }
            }
            else
            {
                if( tipsGo.activeSelf )
                {
                    tipsGo.SetActive( false );
                }
            }
        }
    }
}
