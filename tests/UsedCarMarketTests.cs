using System;
using System.Collections.Generic;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The used-car market: a car bought on the buying page goes into stock, a buyer comes for it after a while, the sale pays and shows in the records.
    [Collection("Game")]
    public class UsedCarMarketTests : GameTest
    {
        private const string Main = "UIContent/AutomarketMainUI/Content/Scroll View/Viewport/Content/";
        private const string Items = "UIContent/AutomarketUI/Content/Scroll View/Viewport/Content/";

        public UsedCarMarketTests()
        {
            // a player past every guide, with the used-car market built and the popularity it needs
            PlayerPrefs.SetString("PLAYER_DATA", "{" + PastGuides + ",\"usedCarMarketData\":{\"levelIndex\":0,\"money\":[0],\"isUnlock\":true}}");
            // Money is held as a list, as the game stores it.
            PlayerPrefs.SetString("PlayerResData", "{\"money\":[0,0,1],\"popularity\":200}");
            //what the start guide leaves in the workshop: the first repair station and its first two items
            PlayerPrefs.SetString("WorkshopData", "{\"unlockCarRepairIndex\":1,\"repairItemUnlockIndex\":[0,1],"
                + "\"repairItems\":[{\"index\":0,\"level\":1},{\"index\":1,\"level\":1}]}");

            host.Start(folder, false);
            Assert.True(host.RunUntilHome());
            host.Wait(1f);
        }

        /// <summary>
        /// Quits the game before the base clean-up runs.
        /// </summary>
        public override void Dispose()
        {
            host.Quit();
            base.Dispose();
        }

        private void OpenPage(string page)
        {
            host.Tap("UsedCarMarket");
            host.Wait(1f);
            Assert.True(host.Click(Main + page));
            host.Wait(1f);
        }

        private void ClosePage()
        {
            Assert.True(host.Click("UIContent/AutomarketUI/Content/CloseButton"));
            host.Wait(1f);
            Assert.True(host.Click("UIContent/AutomarketMainUI/Content/CloseButton"));
            host.Wait(1f);
        }

        private string TextAt(string path)
        {
            return host.FindUI(path).GetComponent<Text>().text;
        }

        // The first car on offer is bought through its order tips.
        private UsedCarItemData BuyFirstCar()
        {
            UsedCarItemData offer = GameDataMgr.Instance.automarketData.buyItemDatas[0];
            // A copy, so the expected prices do not follow the offer entry after the purchase.
            UsedCarItemData bought = new UsedCarItemData();
            bought.CopyData(offer);
            Assert.True(host.Click(Items + "BuyItem(Clone)/Buy/Button"));
            host.Wait(0.5f);
            Assert.True(host.Click("UIContent/BuyOrderTipsUI/Content/BuyButton"));
            host.Wait(1f);
            return bought;
        }

        [Fact]
        public void BuyingACarTakesItsPriceAndPutsItInStock()
        {
            OpenPage("Buy");
            List<int> before = GameDataMgr.Instance.myMoney;
            UsedCarItemData offer = GameDataMgr.Instance.automarketData.buyItemDatas[0];
            Assert.Equal(UsedCarItemData.STATE.FULL, offer.state);
            Assert.Equal(GameUtils.NumToStr(offer.buyMoney), TextAt(Items + "BuyItem(Clone)/Buy/Button/NeedText"));

            UsedCarItemData bought = BuyFirstCar();

            Assert.Equal(GameUtils.Sub(before, GameUtils.NumToList(bought.buyMoney)), GameDataMgr.Instance.myMoney);
            UsedCarItemData stock = GameDataMgr.Instance.automarketData.sellItemDatas[0];
            Assert.Equal(UsedCarItemData.STATE.FULL, stock.state);
            Assert.Equal(bought.carIndex, stock.carIndex);
            Assert.Equal(bought.buyMoney, stock.buyMoney);
            Assert.Equal(1, GameDataMgr.Instance.automarketData.todayBuyNum);
            Assert.Equal("1", TextAt("UIContent/AutomarketUI/Content/Top/Info/BuyNum/Text"));

            //the car is on the selling page at its price
            ClosePage();
            OpenPage("Sell");
            Assert.Equal(GameUtils.NumToStr(bought.sellMoney), TextAt(Items + "SellItem(Clone)/Sell/SellPrice/Text"));
        }

        [Fact]
        public void CarForSaleIsSoldWhenABuyerComesAndTheRecordShowsIt()
        {
            OpenPage("Buy");
            UsedCarItemData bought = BuyFirstCar();
            ClosePage();

            //a buyer comes after the buyers' time
            Assert.False(GameDataMgr.Instance.automarketData.IsChat());
            // IsChat was false just before, so a buyer shows up only after this wait.
            host.Wait(31f);
            Assert.True(GameDataMgr.Instance.automarketData.sellItemDatas[0].isChat);

            OpenPage("Sell");
            //the money just before and just after the sale's payment (cars served meanwhile pay too)
            List<int> last = GameDataMgr.Instance.myMoney, previous = null, before = null, after = null;
            Action<string, object> onMoney = (evt, obj) => { previous = last; last = GameDataMgr.Instance.myMoney; };
            Action<string, object> onSold = (evt, obj) => { before = previous; after = last; };
            EventMgr.Instance.AddListener("UPDATE_MONEY", onMoney);
            EventMgr.Instance.AddListener("ADD_SELLED_CAR", onSold);
            Assert.True(host.Click(Items + "SellItem(Clone)/Sell/SaleButton"));
            string scroll = "UIContent/TransactionProcessUI/Content/Scroll View/Viewport/Content/";
            // At most 60 seconds, answering whichever choice the buyer puts up.
            for (int i = 0; i < 60 && host.FindUI(scroll + "OrderDetails(Clone)") == null; i++)
            {
                host.Wait(1f);
                //the buyer takes the price asked, or makes an offer that the player takes
                if (host.FindUI(scroll + "CheckSell(Clone)/OkButton") != null)
                {
                    host.Click(scroll + "CheckSell(Clone)/OkButton");
                }
                else if (host.FindUI(scroll + "SelectTransaction(Clone)/SellButton") != null)
                {
                    host.Click(scroll + "SelectTransaction(Clone)/SellButton");
                }
            }
            Assert.NotNull(host.FindUI(scroll + "OrderDetails(Clone)"));
            // Removed so the listeners do not outlive the test.
            EventMgr.Instance.RemoveListener("UPDATE_MONEY", onMoney);
            EventMgr.Instance.RemoveListener("ADD_SELLED_CAR", onSold);

            List<UsedCarItemData> records = GameDataMgr.Instance.automarketData.records;
            Assert.Single(records);
            long sale = records[0].currSellMoney;
            // A sale lands between 80% of the asking price and the full price. Example: asking
            // 1000 allows 800 to 1000.
            Assert.InRange(sale, (long)(bought.sellMoney * 0.8f), bought.sellMoney);
            //the sale pays its price and 2% of it for each car in the handbook
            int shown = GameDataMgr.Instance.playerData.autoguideDatas.FindAll(d => d.isShow).Count;
            // Example: a sale of 1000 with 3 cars shown pays 1000 + 60 = 1060. The bonus is
            // truncated.
            Assert.Equal(GameUtils.Add(before, GameUtils.NumToList(sale + (long)(sale * shown * 0.02f))), after);
            Assert.Equal(UsedCarItemData.STATE.EMPTY, GameDataMgr.Instance.automarketData.sellItemDatas[0].state);

            Assert.True(host.Click(scroll + "OrderDetails(Clone)/CloseButton"));
            host.Wait(1f);
            ClosePage();

            //the record shows what was paid and what it sold for
            OpenPage("Record");
            string record = Items + "RecordItem(Clone)/";
            Assert.Equal(GameUtils.NumToStr(bought.buyMoney), TextAt(record + "BuyPrice/Text"));
            Assert.Equal(GameUtils.NumToStr(sale), TextAt(record + "SalePrice/Text"));
            // The count of cars bought today is unchanged by the sale.
            Assert.Equal("1", TextAt("UIContent/AutomarketUI/Content/Top/Info/BuyNum/Text"));
        }

        // The third buying space unlocked with all the money there is: the offer it shows can be bought once the money comes.
        [Fact]
        public void AnOfferOnASpaceJustUnlockedCanBeBoughtOnceTheMoneyComes()
        {
            GameDataMgr mgr = GameDataMgr.Instance;
            // Exactly the unlock's popularity and money, so nothing is left once the space is
            // unlocked.
            mgr.popularity = mgr.unlockBuyParkingDatas[2].unlockNeed;
            mgr.myMoney = GameUtils.NumToList(mgr.unlockBuyParkingDatas[2].needMoney);
            OpenPage("Buy");
            Assert.True(host.Click(Items + "BuyItem(Clone)#2/Unlock/Button"));
            host.Wait(1f);
            Assert.Equal(UsedCarItemData.STATE.FULL, mgr.automarketData.buyItemDatas[2].state);

            // Money equal to the price is enough to pass the money check.
            mgr.myMoney = GameUtils.NumToList(mgr.automarketData.buyItemDatas[2].buyMoney);
            Assert.True(host.Click(Items + "BuyItem(Clone)#2/Buy/Button"));
            host.Wait(0.5f);
            Assert.NotNull(host.FindUI("UIContent/BuyOrderTipsUI"));
        }

        [Fact]
        public void TooLittleMoneyRefusesThePurchase()
        {
            GameDataMgr.Instance.myMoney = new List<int>() { 1 };
            OpenPage("Buy");

            Assert.True(host.Click(Items + "BuyItem(Clone)/Buy/Button"));
            host.Wait(0.2f);

            Assert.Equal(LanMgr.Instance.GetStr("4000000002"), TextAt("TipsUI/Content/content_Text"));
            Assert.Null(host.FindUI("UIContent/BuyOrderTipsUI"));
            Assert.Equal(new List<int>() { 1 }, GameDataMgr.Instance.myMoney);
            // Stock stays empty.
            Assert.Equal(UsedCarItemData.STATE.EMPTY, GameDataMgr.Instance.automarketData.sellItemDatas[0].state);
        }
    }
}
