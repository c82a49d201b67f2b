/*
 * Shows one card in a hunt pick. Init sets the front face's sprite, title, description and accent
 * color from a HuntCardData, and shows the amount unless it is -1. Clicking the card back plays
 * the Card_Front animation, shows the selection frame and dispatches HUNT_CARD_CLICK with this
 * card. SetBtnEnable and Reset gate further clicks, DoFlip turns the card face up without
 * selecting it, and FlipFrontToBack clears the frame and turns the card back over.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class HuntCard : UICtrl
    {
        Animator m_animator;
        Text numText;
        Image cardImg;

        Button backBtn;

        GameObject selectGo;

        public int index;

        Text cardTitleText;
        Text cardDescText;
        public override void Awake()
        {
            base.Awake();
            // The Animator sits on this card's own GameObject; the flip methods play its states by
            // name.
            m_animator = gameObject.GetComponent<Animator>();
            numText = view["Card/Card_Front/Text"].GetComponent<Text>();
            cardImg = view["Card/Card_Front"].GetComponent<Image>();
            backBtn = view["Card/Card_Back"].GetComponent<Button>();
            selectGo = view["Card/Select_Frame"];
            cardTitleText = view["Card/Card_Front/TitleText"].GetComponent<Text>();
            cardDescText = view["Card/Card_Front/DescText"].GetComponent<Text>();
            backBtn.onClick.AddListener(OnClick);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            backBtn.onClick.RemoveAllListeners();
        }

        public void Init(HuntCardData cardData)
        {
            // Black remains the accent color for BOMB cards, which set none, and for any type or
            // part type not matched below.
            Color c = Color.black;
            switch (cardData.cardType)
            {
                case CardType.DIAMOND:
                    cardImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Card_Diamond.png");
                    cardTitleText.text = LanMgr.Instance.GetStr("1060101005");
                    cardDescText.text = LanMgr.Instance.GetStr("1060101007");
                    // TryParseHtmlString writes the parsed hex color into c, which later tints the
                    // description and the amount.
                    ColorUtility.TryParseHtmlString("#26ACFF", out c);
                    break;
                case CardType.MONEY:
                    cardImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Card_Money.png");
                    cardTitleText.text = LanMgr.Instance.GetStr("1060101010");
                    cardDescText.text = LanMgr.Instance.GetStr("1060101012");
                    ColorUtility.TryParseHtmlString("#FAC803", out c);
                    break;
                case CardType.PART:
                    // Part cards pick their face by partType 0, 1 or 2, and all three share one
                    // description key.
                    switch (cardData.partType)
                    {
                        case 0:
                            cardImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Card_Power.png");
                            cardTitleText.text = LanMgr.Instance.GetStr("1060101006");
                            cardDescText.text = LanMgr.Instance.GetStr("1060101008");
                            ColorUtility.TryParseHtmlString("#EB520C", out c);
                            break;
                        case 1:
                            cardImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Card_Body.png");
                            cardTitleText.text = LanMgr.Instance.GetStr("2010101006");
                            cardDescText.text = LanMgr.Instance.GetStr("1060101008");
                            ColorUtility.TryParseHtmlString("#37E6ED", out c);
                            break;
                        case 2:
                            cardImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Card_Ctrl.png");
                            cardTitleText.text = LanMgr.Instance.GetStr("操控系统");
                            cardDescText.text = LanMgr.Instance.GetStr("1060101008");
                            ColorUtility.TryParseHtmlString("#FFDE00", out c);
                            break;
                    }
                    break;
                case CardType.BOMB:
                    cardTitleText.text = LanMgr.Instance.GetStr("1060101009");
                    cardDescText.text = LanMgr.Instance.GetStr("1060101011");
                    cardImg.overrideSprite = GameMgr.Instance.gamePool.GetSprite("Sprite/New/Card_Trap.png");
                    break;
            }
            cardDescText.color = c;
            // A num of -1 hides the number text. Any other value is formatted by
            // GameUtils.NumToStr and tinted with the accent color, and the activeSelf checks avoid
            // redundant SetActive calls.
            if (cardData.num == -1)
            {
                if (numText.gameObject.activeSelf)
                {
                    numText.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!numText.gameObject.activeSelf)
                    numText.gameObject.SetActive(true);
                numText.text = GameUtils.NumToStr(cardData.num);
                numText.color = c;
            }
        }

        void OnClick()
        {
            m_animator.Play("Card_Front");
            selectGo.SetActive(true);
            // Passing this lets the handler identify which card was picked.
            EventMgr.Instance.DispatchEvent("HUNT_CARD_CLICK", this);
        }

        public void Reset()
        {
            // The null check covers a call made before Awake has assigned the button.
            if (backBtn != null)
            {
                backBtn.enabled = true;
            }
        }

        public void SetBtnEnable(bool b)
        {
            // Disabling the Button component blocks clicks while the card stays visible.
            backBtn.enabled = b;
        }

        public void DoFlip()
        {
            // Plays the same flip as a click, but without the selection frame or the event.
            m_animator.Play("Card_Front");
        }

        public void FlipFrontToBack()
        {
            // The frame is cleared first so that a card turned back over no longer looks selected.
            if (selectGo.activeSelf)
            {
                selectGo.SetActive(false);
            }
            m_animator.Play("Card_FrontToBack");
        }
    }
}
