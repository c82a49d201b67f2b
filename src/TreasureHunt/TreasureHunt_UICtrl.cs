/*
 * Runs a card-flip treasure hunt panel: the player picks one of four cards each round, a won
 * amount is added to one of five reward slots, and a bomb ends the round. Awake caches the widgets
 * and calls Init; each HUNT_CARD_CLICK event rolls card types, records the reward in HuntData and
 * starts a chain of coroutines (IEWaitCardFlip, FlipAllCard, IEFlipAll) that ends either in the
 * fail panel or in IEFlipToBack, which shuffles the cards and advances the progress strip. The
 * shared fields rewardData, lastIndex, cardDatas and stepNum carry one round's state between these
 * steps. Leaving through the fail or reward buttons goes through Close, which resets HuntData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// Panel controller; huntData holds the running totals, and rewardData describes the card
    /// picked in the current round.
    /// </summary>
    public class TreasureHunt_UICtrl : UICtrl
    {
        /// <summary>
        /// The four clickable cards, in child order, so huntCards[i].index equals i.
        /// </summary>
        List<HuntCard> huntCards;

        Animator cardsAnim;

        GameObject tipsFail;
        GameObject tipsSuccess;

        List<Text> rewardsText;
        List<Transform> rewardsTs;

        /// <summary>
        /// Rebuilt on every card click and read by the coroutines that follow, so a second click
        /// before they finish would overwrite it.
        /// </summary>
        HuntRewardData rewardData;

        ChangeNumber changeNumber;

        Button getBtn;
        List<Text> failTexts;

        Button failBtn;
        Button adBtn;

        Text adBtnText;

        GameObject fileChooseGo;
        GameObject fileOverGo;


        List<Text> successTexts;
        Button diamondGetBtn;
        Button adGetBtn;
        Button successGetBtn;

        /// <summary>
        /// The four progress markers; StepAnim reorders this list so index 0 is always the leftmost
        /// marker.
        /// </summary>
        List<Transform> stepItems;
        /// <summary>
        /// Five fixed slots: pos0 on the left, then the markers' starting positions; marker i moves
        /// to stepPos[i] on each step.
        /// </summary>
        List<Vector3> stepPos;

        HuntData huntData;

        /// <summary>
        /// Index of the card picked in the previous round, or -1 before the first pick of a
        /// session.
        /// </summary>
        int lastIndex;
        List<HuntCardData> cardDatas;
        /// <summary>
        /// Starts at 1 and rises by one per survived round; once it reaches 6, card types come from
        /// GetOtherDatas instead of GetData.
        /// </summary>
        int stepNum;

        Button descBtn;
        Text unuseBtnText;

        /// <summary>
        /// Fetches the widgets by path under view, attaches a HuntCard to each card and wires the
        /// listeners. adBtn gets no listener here; ShowFailTips adds it.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            huntCards = new List<HuntCard>();
            cardsAnim = view["Content/Cards"].GetComponent<Animator>();

            descBtn = view["Content/Title/Button"].GetComponent<Button>();
            // The first four children of the Cards object become the cards; their index is what
            // OnCardClick uses to place results.
            for (int i=0;i<4;i++)
            {
                var card = cardsAnim.transform.GetChild(i).gameObject.AddComponent<HuntCard>();
                card.index = i;
                huntCards.Add(card);
            }

            rewardsText = new List<Text>();
            rewardsTs = new List<Transform>();
            successTexts = new List<Text>();
            failTexts = new List<Text>();
            // Reward slot i has the same position in the bottom bar, the fail panel and the
            // success panel, so one loop fills all four lists.
            for(int i=0;i<5;i++)
            {
                var text = view["Content/Bottom/Rewards/Reward0" + (i + 1).ToString() + "/Text"].GetComponent<Text>();
                rewardsText.Add(text);
                rewardsTs.Add(view["Content/Bottom/Rewards/Reward0" + (i + 1).ToString()].transform);

                failTexts.Add(view["Content/Tips_Fail/Content/Rewards/Reward0"+(i+1).ToString()+"/Text"].GetComponent<Text>());
                successTexts.Add(view["Content/Tips_Success/Content/Rewards/Reward0" + (i + 1).ToString() + "/Text"].GetComponent<Text>());
            }

            changeNumber = gameObject.AddComponent<ChangeNumber>();

            getBtn = view["Content/Bottom/GetRewardButton"].GetComponent<Button>();

            tipsFail = view["Content/Tips_Fail"];
            fileChooseGo = view["Content/Tips_Fail/Content/Choose"];
            fileOverGo = view["Content/Tips_Fail/Content/Over"];
            unuseBtnText = view["Content/Tips_Fail/Content/Over/UnusedButton/Text"].GetComponent<Text>();

            failBtn = view["Content/Tips_Fail/Content/GiveupButton"].GetComponent<Button>();
            adBtn = view["Content/Tips_Fail/Content/Choose/ADButton"].GetComponent<Button>();
            adBtnText=view["Content/Tips_Fail/Content/Choose/ADButton/Text"].GetComponent<Text>();

            tipsSuccess = view["Content/Tips_Success"];
            diamondGetBtn = view["Content/Tips_Success/Content/DiamondButton"].GetComponent<Button>();
            adGetBtn= view["Content/Tips_Success/Content/ADButton"].GetComponent<Button>();
            successGetBtn = view["Content/Tips_Success/Content/GetButton"].GetComponent<Button>();

            diamondGetBtn.onClick.AddListener(OnDiamondGet);
            adGetBtn.onClick.AddListener(OnAdGet);
            successGetBtn.onClick.AddListener(OnGetReward);

            getBtn.onClick.AddListener(OnGet);
            failBtn.onClick.AddListener(OnFail);
            EventMgr.Instance.AddListener("HUNT_CARD_CLICK",OnCardClick);

            descBtn.onClick.AddListener(OnDesc);
            
            stepItems = new List<Transform> {
                view["Content/Bottom/Progress/TreasureImage01"].transform,
                view["Content/Bottom/Progress/TreasureImage02"].transform,
                view["Content/Bottom/Progress/TreasureImage03"].transform,
                view["Content/Bottom/Progress/TreasureImage04"].transform
            };

            stepPos = new List<Vector3>() {
                view["Content/Bottom/Progress/pos0"].transform.position,
                view["Content/Bottom/Progress/TreasureImage01"].transform.position,
                view["Content/Bottom/Progress/TreasureImage02"].transform.position,
                view["Content/Bottom/Progress/TreasureImage03"].transform.position,
                view["Content/Bottom/Progress/TreasureImage04"].transform.position
            };

            // Marker 1 starts highlighted; StepAnim keeps this true by moving the highlight to the
            // next marker as the list shifts.
            stepItems[1].GetComponent<Animator>().Play("Selecet");
            

            Init();
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            EventMgr.Instance.RemoveListener("HUNT_CARD_CLICK", OnCardClick);
            failBtn.onClick.RemoveAllListeners();
            adBtn.onClick.RemoveAllListeners();

            diamondGetBtn.onClick.RemoveAllListeners();
            adGetBtn.onClick.RemoveAllListeners();
            successGetBtn.onClick.RemoveAllListeners();

            getBtn.onClick.RemoveAllListeners();

            descBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Starts a fresh session: no previous pick, step 1, zeroed totals from a new HuntData, and
        /// a disabled collect button until a round is survived.
        /// </summary>
        void Init()
        {

            // Sets huntTime five minutes ahead; Close does the same on exit.
            GameDataMgr.Instance.playerData.huntTime = DateTime.Now.AddMinutes(5);
            lastIndex = -1;
            cardDatas = new List<HuntCardData>();


            huntData = new HuntData();
            stepNum = 1;
            for(int i=0;i< rewardsText.Count;i++)
            {
                rewardsText[i].text = GameUtils.NumToStr(huntData.rewardsNum[i]);
            }

            SetGetButton(false);

            GameDataMgr.Instance.AddAssistant("25", 1, true);
        }

        /// <summary>
        /// Turns the collect button and its pointer trigger on (yellow) or off (grey). Turning off
        /// only acts while the Button is enabled, so the grey sprite is applied only when the state
        /// changes.
        /// </summary>
        void SetGetButton(bool b)
        {
            if(b)
            {
                getBtn.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonYellow.png");
                if (!getBtn.enabled)
                {
                    getBtn.enabled = true;
                }
                var tag = getBtn.GetComponent<ILRIPointerTigger>();
                if (!tag.enabled)
                {
                    tag.enabled = true;
                }
            }
            else
            {
                if(getBtn.enabled)
                {
                    getBtn.GetComponent<Image>().overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/ButtonGrey.png");
                    if (getBtn.enabled)
                    {
                        getBtn.enabled = false;
                    }
                    var tag= getBtn.GetComponent<ILRIPointerTigger>();
                    if (tag.enabled)
                    {
                        tag.enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles a card pick. It rolls the types for all four cards, credits the picked card's
        /// amount to its reward slot and starts the reveal coroutine. The picked card's own result
        /// is cardDatas[card.index].
        /// </summary>
        void OnCardClick(string evt,object obj)
        {
            // Collecting is blocked while a round plays out; IEFlipToBack enables it again after a
            // survived round.
            SetGetButton(false);
            var card = (HuntCard)obj;

            // Starts as -1 so the Contains checks below never match a slot that is still unfilled.
            var type = new List<int> { -1, -1, -1, -1 };
            // First pick of a session: the picked card rolls type 0, 1 or 2 (never 3), and the
            // other cards take the remaining values from 0 to 3 at random, so the four types are
            // always distinct.
            if (lastIndex==-1)
            {
                
                var num = UnityEngine.Random.Range(0, 3);
                type[card.index] = num;
                
                
                for(int i=0;i<4;i++)
                {
                    if (i!=card.index)
                    {
                        num = UnityEngine.Random.Range(0, 4);
                        while(type.Contains(num))
                        {
                            num= UnityEngine.Random.Range(0, 4);
                        }
                        type[i] = num;
                    }
                    var data = GetDataByType((CardType)type[i]);
                    
                    // cardDatas is empty after Init, so appending in card order makes cardDatas[i]
                    // match huntCards[i].
                    cardDatas.Add(data);
                    huntCards[i].Init(data);
                    huntCards[i].SetBtnEnable(false);

                }
            }
            else
            {
                // Picks two to five use GetData; from the sixth pick on, GetOtherDatas sets the
                // picked card's odds directly. GetData reads lastIndex, which still holds the
                // previous pick at this point.
                if(stepNum>=6)
                {
                    cardDatas = GetOtherDatas(card.index);
                }
                else
                {
                    cardDatas = GetData();
                }
                for(int i=0;i<4;i++)
                {
                    huntCards[i].Init(cardDatas[i]);
                    huntCards[i].SetBtnEnable(false);

                }
            }

            lastIndex = card.index;
            // startPos is where the reward effect flies from, and selectCard is kept so
            // FlipAllCard does not flip the picked card a second time.
            rewardData = new HuntRewardData() {
                huntCardData = cardDatas[lastIndex],
                startPos = card.transform.position,
                selectCard=card,
                
            };
            // Reward slots are 0 diamond, 1 money, and 2 to 4 for part types 0 to 2. startNum and
            // targetNum bracket the increase for the count-up, e.g. slot 1 at 200 with a money
            // card of 150 gives 200 to 350.
            switch(rewardData.huntCardData.cardType)
            {
                case CardType.DIAMOND:
                    rewardData.startNum = huntData.rewardsNum[0];
                    huntData.rewardsNum[0]+= rewardData.huntCardData.num;
                    rewardData.targetNum = huntData.rewardsNum[0];
                    rewardData.rewardSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/Diamond.png");
                    rewardData.targetPos = rewardsTs[0].position;
                    rewardData.text = rewardsText[0];
                    break;
                case CardType.MONEY:
                    rewardData.startNum = huntData.rewardsNum[1];
                    huntData.rewardsNum[1] += rewardData.huntCardData.num;
                    rewardData.targetNum = huntData.rewardsNum[1];
                    rewardData.rewardSprite= GameMgr.Instance.gamePool.GetSprite("Sprite/New/Icon/GoldSmall.png");
                    rewardData.targetPos = rewardsTs[1].position;
                    rewardData.text = rewardsText[1];
                    break;
                case CardType.PART:
                    switch(rewardData.huntCardData.partType)
                    {
                        case 0:
                            rewardData.startNum = huntData.rewardsNum[2];
                            huntData.rewardsNum[2] += rewardData.huntCardData.num;
                            rewardData.targetNum = huntData.rewardsNum[2];
                            rewardData.rewardSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Part_1.png");
                            rewardData.targetPos = rewardsTs[2].position;
                            rewardData.text = rewardsText[2];
                            break;
                        case 1:
                            rewardData.startNum = huntData.rewardsNum[3];
                            huntData.rewardsNum[3] += rewardData.huntCardData.num;
                            rewardData.targetNum = huntData.rewardsNum[3];
                            rewardData.rewardSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Part_2.png");
                            rewardData.targetPos = rewardsTs[3].position;
                            rewardData.text = rewardsText[3];
                            break;
                        case 2:
                            rewardData.startNum = huntData.rewardsNum[4];
                            huntData.rewardsNum[4] += rewardData.huntCardData.num;
                            rewardData.targetNum = huntData.rewardsNum[4];
                            rewardData.rewardSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Part_3.png");
                            rewardData.targetPos = rewardsTs[4].position;
                            rewardData.text = rewardsText[4];
                            break;
                    }
                    break;
                // A bomb credits nothing and leaves rewardData.text null; IEWaitCardFlip branches
                // on the card type rather than on the text.
                case CardType.BOMB:
                    rewardData.rewardSprite= GameMgr.Instance.gamePool.GetSprite("Sprite/Bomb.png");
                    huntData.isFail = true;
                    break;
            }

            // isAd is set only by a retry. GetOtherDatas has already read it above, so it affects
            // just the first pick after a retry.
            if(huntData.isAd)
            {
                huntData.isAd = false;
            }

            ILRuntimeWrapper.Instance.DoCoroutine(IEWaitCardFlip());

            if(rewardData.huntCardData.cardType==CardType.BOMB)
            {
                SoundMgr.Instance.PlaySound("Sounds/Bomb.wav");
            }else
            {
                SoundMgr.Instance.PlaySound("Sounds/Flop.wav");
            }
        }

        /// <summary>
        /// Reveals the picked card's result. After one second, a reward flies to its slot and the
        /// slot counts up; a bomb shows the trap animation for 1.6 s instead of 0.8 s. Both paths
        /// then lead to FlipAllCard.
        /// </summary>
        IEnumerator IEWaitCardFlip()
        {
            yield return new WaitForSeconds(1f);
            GameObject bombGo =null;
            var delayTime = 0.8f;
            if (rewardData.huntCardData.cardType != CardType.BOMB)
            {
                DoTweenCtrl.Instance.ShowAwardEffect(rewardData.startPos, rewardData.targetPos, UIMgr.Instance.UIEffectContent.transform,
                    rewardData.rewardSprite, 15);
                SoundMgr.Instance.PlaySound("Sounds/RES_GoldCoins.wav");

                GameUtils.DelayCall(() => { SoundMgr.Instance.PlaySound("Sounds/Gold_Fly.wav"); },0.8f);

            }
            else
            {
                // The trap prefab is created under this panel and destroyed after delayTime.
                bombGo = GameObject.Instantiate(ResMgr.Instance.GetAssetCache<GameObject>("GUINew/UIItem/TrapAnim.prefab"),transform);

                delayTime = 1.6f;
            }
            

            yield return new WaitForSeconds(delayTime);

            if(bombGo!=null)
            {
                GameObject.Destroy(bombGo);
            }

            if(rewardData.huntCardData.cardType==CardType.BOMB)
            {
                FlipAllCard();
            }else
            {
                // For a non-bomb card, FlipAllCard runs only from the count-up callback, so
                // without a text the round stops here.
                if (rewardData.text != null)
                {
                    changeNumber.ChangeLong(rewardData.text, rewardData.startNum, rewardData.targetNum, 0.5f, () =>
                    {

                        FlipAllCard();
                    });
                }
            }
            
        }

        /// <summary>
        /// Flips the three cards that were not picked so the player sees what they held. After a
        /// 1.5 s wait, IEFlipAll then picks the fail panel or the next round.
        /// </summary>
        void FlipAllCard()
        {
            for (int i=0;i<huntCards.Count;i++)
            {
                if(huntCards[i].index!=rewardData.selectCard.index)
                {
                    huntCards[i].DoFlip();   
                }
            }

            ILRuntimeWrapper.Instance.DoCoroutine(IEFlipAll());
        }

        IEnumerator IEFlipAll()
        {
            yield return new WaitForSeconds(1.5f);
            if (rewardData.huntCardData.cardType == CardType.BOMB)
            {
                ShowFailTips();
            }
            else
            {
                ILRuntimeWrapper.Instance.DoCoroutine(IEFlipToBack());
            }
        }

        /// <summary>
        /// Shows the fail panel with the totals so far. While ad retries remain (adNum above 0),
        /// the Choose group is shown and the ad button is wired to OnRetry; otherwise the Over
        /// group is shown with a 0 / 2 label.
        /// </summary>
        void ShowFailTips()
        {
            tipsFail.SetActive(true);
            for(int i=0;i<5;i++)
            {
                failTexts[i].text = GameUtils.NumToStr(huntData.rewardsNum[i]);
            }
            adBtnText.text = string.Format(LanMgr.Instance.GetStr("1060101024")+"(<color=#FFFFFF><b>{0} / 2</b></color>)",huntData.adNum);

            if(huntData.adNum<=0)
            {
                if(fileChooseGo.activeSelf)
                {
                    fileChooseGo.SetActive(false);
                }
                if(!fileOverGo.activeSelf)
                {
                    fileOverGo.SetActive(true);
                }
                unuseBtnText.text = LanMgr.Instance.GetStr("1060101024") + "(<color=#F75610><b>0 / 2</b></color>)";
            }
            else
            {
                if (!fileChooseGo.activeSelf)
                {
                    fileChooseGo.SetActive(true);
                }
                if (fileOverGo.activeSelf)
                {
                    fileOverGo.SetActive(false);
                }
                // Each display adds one listener, and OnRetryADSuccess removes all listeners, so
                // only one is attached at a time when a retry succeeds.
                adBtn.onClick.AddListener(OnRetry);
            }

        }
        
        /// <summary>
        /// Ends a survived round. It enables collecting, turns the cards face down, then plays
        /// close, riffle and open with waits of 0.3, 0.6 and 0.4 s. The progress strip advances in
        /// between, and the cards are reset for the next pick.
        /// </summary>
        IEnumerator IEFlipToBack()
        {
            SetGetButton(true);
            foreach (var card in huntCards)
            {
                if(card.gameObject!=null)
                {
                    card.FlipFrontToBack();
                } 
            }
            yield return new WaitForSeconds(0.3f);
            if(cardsAnim!=null)
            {
                cardsAnim.Play("CardClose");
            }
            SoundMgr.Instance.PlaySound("Sounds/Riffle.wav");

            yield return new WaitForSeconds(0.6f);
            if (cardsAnim != null)
            {
                cardsAnim.Play("CardOpen");
            }

            StepAnim();

            yield return new WaitForSeconds(0.4f);
            foreach(var card in huntCards)
            {
                card.Reset();
            }
        }

        /// <summary>
        /// Giving up on the fail panel closes without granting anything, since only GetReward calls
        /// AwardAnim.
        /// </summary>
        void OnFail()
        {
            Close();
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        /// <summary>
        /// Clears the hunt totals and retries through HuntData.Reset, pushes huntTime five minutes
        /// ahead and restores the home UI if it exists. Every exit path of this panel ends here.
        /// </summary>
        public override void Close()
        {
            base.Close();
            huntData.Reset();
            GameDataMgr.Instance.playerData.huntTime = DateTime.Now.AddMinutes(5);
            UIMgr.Instance.homeUI?.ShowNomalUI();
        }

        void OnRetry()
        {
            ADMgr.Instance.ShowAD(OnRetryADSuccess);
        }

        /// <summary>
        /// A watched ad uses one of the two retries and continues the run as if the bomb had been
        /// survived. Totals are kept, and the next round goes through IEFlipToBack after the 0.3 s
        /// close animation.
        /// </summary>
        void OnRetryADSuccess()
        {
            huntData.isAd = true;
            huntData.adNum--;

            huntData.isFail = false;
            tipsFail.GetComponent<Animator>().Play("CloseUI_Item");
            GameUtils.DelayCall(() => {
                tipsFail.SetActive(false);
                ILRuntimeWrapper.Instance.DoCoroutine(IEFlipToBack());
            }, 0.3f);

            adBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Collecting with a 3x multiplier costs 100 diamonds. With fewer, a tip is shown and
        /// nothing is collected.
        /// </summary>
        void OnDiamondGet()
        {
            if(GameDataMgr.Instance.diamond>=100)
            {
                GameDataMgr.Instance.diamond -= 100;
                GetReward(3);
            }
            else
            {
                UIMgr.Instance.ShowTips(LanMgr.Instance.GetStr("4000000063"));
                SoundMgr.Instance.PlaySound("Sounds/NotUnlocked.wav");
            }
        }

        void OnAdGet()
        {
            ADMgr.Instance.ShowAD(OnAdGetSuccess);
        }

        void OnAdGetSuccess()
        {
            GetReward(2);
        }

        void OnGetReward()
        {
            GetReward(1);
        }

        /// <summary>
        /// Grants every slot with a positive total, multiplied by p (1 normal, 2 after an ad, 3 for
        /// diamonds), from the matching success-panel slot, then closes. For example, 25 diamonds
        /// with p = 3 grants 75.
        /// </summary>
        void GetReward(int p)
        {
            if (huntData.rewardsNum[0]>0)
            {
                UIMgr.Instance.AwardAnim(AWARD_TYPE.DIAMOND, huntData.rewardsNum[0]*p, view["Content/Tips_Success/Content/Rewards/Reward01"].transform.position, 10);
            }

            if (huntData.rewardsNum[1] > 0)
            {
                UIMgr.Instance.AwardAnim(AWARD_TYPE.MONEY, huntData.rewardsNum[1]*p, view["Content/Tips_Success/Content/Rewards/Reward02"].transform.position, 10);
            }
            if (huntData.rewardsNum[2] > 0)
            {
                UIMgr.Instance.AwardAnim(AWARD_TYPE.PART_1, huntData.rewardsNum[2]*p, view["Content/Tips_Success/Content/Rewards/Reward03"].transform.position, 10);
            }
            if (huntData.rewardsNum[3] > 0)
            {
                UIMgr.Instance.AwardAnim(AWARD_TYPE.PART_2, huntData.rewardsNum[3]*p, view["Content/Tips_Success/Content/Rewards/Reward04"].transform.position, 10);
            }
            if (huntData.rewardsNum[4] > 0)
            {
                UIMgr.Instance.AwardAnim(AWARD_TYPE.PART_3, huntData.rewardsNum[4]*p, view["Content/Tips_Success/Content/Rewards/Reward05"].transform.position, 10);
            }

            Close();
        }

        /// <summary>
        /// The collect button only opens the success panel; the grant happens through one of its
        /// three buttons.
        /// </summary>
        void OnGet()
        {
            ShowSuccessTips();
        }

        void ShowSuccessTips()
        {
            tipsSuccess.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                successTexts[i].text = GameUtils.NumToStr(huntData.rewardsNum[i]);
            }
            SoundMgr.Instance.PlaySound("Sounds/Button.wav");
        }

        /// <summary>
        /// Rolls the types for picks two to five. With chance huntP, the position of the previous
        /// pick gets type 3 and the other three get 0, 1 and 2 in random order. Otherwise, all four
        /// positions get a random arrangement of 0 to 3. Either way, each type appears once.
        /// </summary>
        List<HuntCardData> GetData()
        {
            var datas = new List<HuntCardData>();
            var type = new List<int> {};
            var num = 0;
            if (UnityEngine.Random.Range(0f,1f)< GameLaunch.Instance.huntP)
            {
                for(int i=0;i<4;i++)
                {
                    if (i==lastIndex)
                    {
                        num = 3;
                    }
                    else
                    {                      
                        num = UnityEngine.Random.Range(0, 3);
                        while (type.Contains(num))
                        {
                            num = UnityEngine.Random.Range(0, 3);
                        }
                    }
                    type.Add(num);
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    num = UnityEngine.Random.Range(0, 4);
                    while (type.Contains(num))
                    {
                        num = UnityEngine.Random.Range(0, 4);
                    }
                    type.Add(num);
                }
            }
            for (int i = 0; i < type.Count; i++)
            {
                datas.Add(GetDataByType((CardType)type[i]));
            }
            return datas;
        }

        /// <summary>
        /// Rolls the types for the sixth pick onward. Only the picked position gets weighted odds;
        /// the other three take the remaining types at random.
        /// </summary>
        List<HuntCardData> GetOtherDatas(int index)
        {
            var datas = new List<HuntCardData>() { null, null, null, null };
            var types = new List<CardType>();
            HuntCardData data;
            var p = UnityEngine.Random.Range(0f, 1f);
            // Right after a retry, the pick cannot be a bomb: money below 0.6, diamond below 0.8,
            // part otherwise.
            if (huntData.isAd)
            {
                if(p<0.6f)
                {
                    data = GetMoneyData();
                }
                else if(p< 0.8f)
                {
                    data=GetDiamondData();
                }
                else
                {
                    data= GetPartData();
                }
                datas[index] = data;
            }
            else
            {
                // otherP is the bomb chance. It rises by 0.1 per weighted roll from 0.35, and the
                // three factors sum to 1, splitting the rest. With chanceNum 0: money 0.35,
                // diamond 0.15, part 0.15, bomb 0.35. From chanceNum 7, otherP exceeds 1, all
                // thresholds turn negative and a bomb is certain.
                var otherP = 0.35f + huntData.chanceNum * 0.1f;
                var otherP1 = 1 - otherP;
                var p1 = 0.53846157f * otherP1;
                var p2 = 0.23076925f * otherP1;
                var p3 = 0.23076925f * otherP1;
                if (p < p1)
                {
                    data = GetMoneyData();
                }
                else if (p < p1+p2)
                {
                    data = GetDiamondData();
                }
                else if (p < p1 + p2 + p3)
                {
                    data = GetPartData();
                }
                else
                {
                    data = GetBombData();
                }
                datas[index] = data;
                // Only the weighted non-retry roll advances chanceNum; HuntData.Reset sets it back
                // to zero.
                huntData.chanceNum++;
            }
            
            
            // Seeding types with the picked card's type makes the other three cards take the
            // remaining values from 0 to 3 with no repeats.
            types.Add(data.cardType);
            for(int i=0;i<4;i++)
            {
                if(i!=index)
                {
                    var type = (CardType)UnityEngine.Random.Range(0,4);
                    while(types.Contains(type))
                    {
                        type = (CardType)UnityEngine.Random.Range(0, 4);
                    }
                    types.Add(type);
                    datas[i] = GetDataByType(type);
                }
            }
            return datas;
        }

        HuntCardData GetMoneyData()
        {
            
            // Money is popularity times 1, 2 or 3, since the integer Range excludes its upper
            // bound.
            return new HuntCardData() { cardType = CardType.MONEY ,num=GameDataMgr.Instance.popularity*UnityEngine.Random.Range(1,4)};
            
        }

        HuntCardData GetDiamondData()
        {
            
            // Between 10 and 30 diamonds.
            return new HuntCardData() {cardType=CardType.DIAMOND,num=UnityEngine.Random.Range(10,31)};
            
        }

        HuntCardData GetPartData()
        {
            // A random part type from 0 to 2 (reward slots 2 to 4) with an amount from 10 to 50.
            return new HuntCardData() { cardType = CardType.PART, partType = UnityEngine.Random.Range(0, 3), num = UnityEngine.Random.Range(10, 51) };
        }

        HuntCardData GetBombData()
        {
            // num is -1 and is never credited, because the bomb case in OnCardClick does not touch
            // rewardsNum.
            return new HuntCardData() { cardType = CardType.BOMB,num=-1};
        }

        /// <summary>
        /// Returns null for any value outside the four handled types.
        /// </summary>
        HuntCardData GetDataByType(CardType _type)
        {
            HuntCardData card = null;
            switch(_type)
            {
                case CardType.MONEY:
                    card = GetMoneyData();
                    break;
                case CardType.DIAMOND:
                    card = GetDiamondData();
                    break;
                case CardType.PART:
                    card = GetPartData();
                    break;
                case CardType.BOMB:
                    card = GetBombData();
                    break;
            }
            return card;
        }

        /// <summary>
        /// Shifts the progress strip one slot left. Marker 0 moves to pos0, and then its action
        /// moves it to the rightmost slot, labels it currentStep + 3 and moves it to the end of the
        /// list. For example, at step 1 the recycled marker reads 4. The highlight moves from
        /// marker 1 to marker 2, which becomes index 1 after the shift.
        /// </summary>
        void StepAnim()
        {
            // Captured before stepNum is increased below, so the label uses the step this round
            // was played at.
            var currentStep = stepNum;
            for (int i = 0; i < stepItems.Count; i++)
            {
                if (stepItems[i] != null)
                {
                    Action _action = null;
                    if (i == 0)
                    {
                        _action = () => {
                            var item = stepItems[0];
                            if (item != null)
                            {
                                item.position = stepPos[4];
                                item.Find("Content/Text").GetComponent<Text>().text = (currentStep + 3).ToString();
                                stepItems.Remove(item);
                                stepItems.Add(item);
                            }
                            
                        };
                    }
                    else if(i==1)
                    {
                        stepItems[i].GetComponent<Animator>().Play("UnSelect");
                    }else if(i==2)
                    {
                        stepItems[i].GetComponent<Animator>().Play("Selecet");
                    }
                    
                    DoTweenCtrl.Instance.TweenMove(stepItems[i], stepPos[i], 0.3f, _action);
                }
            }

            // The mission calls receive the new step count, after the increment.
            stepNum++;
            GameDataMgr.Instance.AddMission("48", stepNum);
            GameDataMgr.Instance.AddMission("50", stepNum);
            GameDataMgr.Instance.AddMission("49", stepNum);
        }

        /// <summary>
        /// Opens the shared TipsUI view with this game's description text.
        /// </summary>
        void OnDesc()
        {
            var str = LanMgr.Instance.GetStr("1060101030");
            var tips = UIMgr.Instance.ShowUIViewNew("TipsUI").AddComponent<Tips_UICtrl>();
            tips.Init(str, null, LanMgr.Instance.GetStr("1060101001"));
        }
    }

    /// <summary>
    /// One card's rolled result; partType matters only for PART cards.
    /// </summary>
    public class HuntCardData
    {
        public CardType cardType;
        public long num;
        public int partType;
    }

    /// <summary>
    /// Everything the reveal coroutines need about the current pick: the counter range, the effect
    /// path and sprite, and the slot text to animate.
    /// </summary>
    public class HuntRewardData
    {
        public HuntCardData huntCardData;
        public long startNum;
        public long targetNum;
        public Sprite rewardSprite;
        public Vector3 startPos;
        public Vector3 targetPos;
        public Text text;
        public HuntCard selectCard;
    }

    /// <summary>
    /// Totals and retry state for one session. rewardsNum has five slots (diamond, money, part 1 to
    /// 3), and adNum starts at 2 ad retries.
    /// </summary>
    public class HuntData
    {
        public List<long> rewardsNum;

        public bool isAd;
        public int chanceNum;

        public int adNum;

        public bool isFail=false;

        public HuntData()
        {
            rewardsNum = new List<long>() { 0, 0, 0, 0, 0 };
            adNum = 2;
        }

        /// <summary>
        /// Restores the constructor's state plus isAd and chanceNum, then dispatches
        /// GET_DIAMONDFLIP_REWARDS with no payload.
        /// </summary>
        public void Reset()
        {
            rewardsNum = new List<long>() { 0, 0, 0, 0, 0 };
            isAd = false;
            chanceNum = 0;
            adNum = 2;
            isFail = false;

            EventMgr.Instance.DispatchEvent("GET_DIAMONDFLIP_REWARDS",null);
        }
    }
}
