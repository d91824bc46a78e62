/*
 * Click handlers for the shop, rating and free-sparks panels of MenuScript, each written as a
 * hand-built generator that Unity runs as a coroutine. Every enumerator keeps its MenuScript in
 * Owner and steps through a small state machine. The first MoveNext does the immediate work and
 * yields a WaitForSeconds. The second performs the delayed action, then sets state 1 so every
 * later call returns false. Most handlers set Owner.m_UIManager.blockInput on the first step, and
 * only the two rate handlers and the reward handler clear it again.
 */
using System.Collections.Generic;
using Boo.Lang;
using CodeStage.AntiCheat;
using UnityEngine;

public partial class MenuScript : DTMonoBehaviour
{
    internal sealed partial class ShopFreeSparksClick : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// Steps for the free-sparks shop button: after the button feedback and the wait, it sets
        /// the next menu state and starts the shop menu's move through MoveMenuShop(false).
        /// </summary>
        internal sealed class ShopFreeSparksClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public ShopFreeSparksClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            /// <summary>
            /// Runs one step per call, and Unity calls it again once each yielded WaitForSeconds
            /// has elapsed. State 1 means finished, 2 means the wait is over, and any other value
            /// takes the first-call branch.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    // Already finished: returning false ends the coroutine, and any repeated call
                    // lands here again.
                    case 1:
                        return false;
                    case 2:
                        // Set before StartCoroutine because Unity runs a started coroutine up to
                        // its first yield inside that call, so that first part already sees the
                        // new target state.
                        Owner.m_eNextMenuState = MenuState.Tapjoy;
                        Owner.StartCoroutine(Owner.MoveMenuShop(false));
                        // Moves to state 1 without yielding a value; the return false that follows
                        // ends the coroutine on this same call.
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        // Set before the wait so further taps are ignored while the button
                        // animates; neither step of this handler clears it.
                        Owner.m_UIManager.blockInput = true;

                        Game.Instance.DoButtonScaleBump(Owner.m_ShopFreeSparksButton, 1f);

                        // Yield stores the WaitForSeconds as Current, moves to state 2 and returns
                        // true, so Unity waits ButtonWaitTime seconds before calling MoveNext
                        // again.
                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }

    /// <summary>
    /// Generator for the first bundle button; GetEnumerator returns a new enumerator over the same
    /// Owner, so each run starts from the first step.
    /// </summary>
    internal sealed class ShopBundle1Click : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public ShopBundle1Click(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ShopBundle1ClickEnumerator(Owner);
        }

        internal sealed class ShopBundle1ClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public ShopBundle1ClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            /// <summary>
            /// The first call gives button feedback and waits. The second disables the shop
            /// buttons, shows the "Contacting server..." message with its load icon, and starts the
            /// purchase.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        Owner.EnableShopButtons(false);
                        Owner.m_ServerMessage.gameObject.SetActive(true);
                        Owner.m_ServerMessage.Text = "Contacting server...";
                        Owner.m_ServerMessageLoadIcon.SetActive(true);

                        // The purchase request is sent only on the Google platform; on other
                        // platforms this step only disables the buttons and shows the message.
                        if (Game.Instance.m_AndroidPlatform == AndroidPlatform.Google)
                        {
                            // Requests the consumable product under this id and passes
                            // onPurchaseBundle1 to receive the result.
                            IAP.purchaseConsumableProduct("boostbundlenew", Owner.onPurchaseBundle1);
                        }
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        // Input stays blocked after this handler ends, because neither step resets
                        // it.
                        Owner.m_UIManager.blockInput = true;

                        Game.Instance.DoButtonScaleBump(Owner.m_ShopBundle1Button, 1f);

                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }

    /// <summary>
    /// Same steps as ShopBundle1Click; only the bumped button, the product id and the callback
    /// (onPurchaseBundle2) differ.
    /// </summary>
    internal sealed class ShopBundle2Click : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public ShopBundle2Click(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ShopBundle2ClickEnumerator(Owner);
        }

        internal sealed class ShopBundle2ClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public ShopBundle2ClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        Owner.EnableShopButtons(false);
                        Owner.m_ServerMessage.gameObject.SetActive(true);
                        Owner.m_ServerMessage.Text = "Contacting server...";
                        Owner.m_ServerMessageLoadIcon.SetActive(true);

                        if (Game.Instance.m_AndroidPlatform == AndroidPlatform.Google)
                        {
                            IAP.purchaseConsumableProduct("mediumbundlenew", Owner.onPurchaseBundle2);
                        }
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        Owner.m_UIManager.blockInput = true;

                        Game.Instance.DoButtonScaleBump(Owner.m_ShopBundle2Button, 1f);

                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }

    /// <summary>
    /// Same steps as ShopBundle1Click; only the bumped button, the product id and the callback
    /// (onPurchaseBundle3) differ.
    /// </summary>
    internal sealed class ShopBundle3Click : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public ShopBundle3Click(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ShopBundle3ClickEnumerator(Owner);
        }

        internal sealed class ShopBundle3ClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public ShopBundle3ClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        Owner.EnableShopButtons(false);
                        Owner.m_ServerMessage.gameObject.SetActive(true);
                        Owner.m_ServerMessage.Text = "Contacting server...";
                        Owner.m_ServerMessageLoadIcon.SetActive(true);

                        if (Game.Instance.m_AndroidPlatform == AndroidPlatform.Google)
                        {
                            IAP.purchaseConsumableProduct("bigbundlenew", Owner.onPurchaseBundle3);
                        }
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        Owner.m_UIManager.blockInput = true;

                        Game.Instance.DoButtonScaleBump(Owner.m_ShopBundle3Button, 1f);

                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }

    /// <summary>
    /// Closes the rating prompt: after the button feedback and the wait, it unblocks input and
    /// hides m_RatePanel.
    /// </summary>
    internal sealed class RateNoClick : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public RateNoClick(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new RateNoClickEnumerator(Owner);
        }

        internal sealed class RateNoClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public RateNoClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Clears the block set on the first step once the wait is over, so taps
                        // work again after the prompt closes.
                        Owner.m_UIManager.blockInput = false;

                        Owner.m_RatePanel.SetActive(false);
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        Owner.m_UIManager.blockInput = true;

                        Game.Instance.DoButtonScaleBump(Owner.m_RateNoButton, 1f);

                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }

    /// <summary>
    /// Opens the store page for rating after the button feedback and the wait; unlike RateNoClick,
    /// it leaves m_RatePanel active.
    /// </summary>
    internal sealed class RateYesClick : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public RateYesClick(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new RateYesClickEnumerator(Owner);
        }

        internal sealed class RateYesClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public RateYesClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Input is unblocked before the page is opened, so it is already free
                        // whatever Application.OpenURL does next.
                        Owner.m_UIManager.blockInput = false;

                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        Owner.m_UIManager.blockInput = true;

                        Game.Instance.DoButtonScaleBump(Owner.m_RateYesButton, 1f);

                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }

    /// <summary>
    /// Credits the received sparks to the score and, one second later, shows the count on the
    /// reward panel and re-enables its buttons.
    /// </summary>
    internal sealed class TapjoyRewardClaim : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public TapjoyRewardClaim(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TapjoyRewardClaimEnumerator(Owner);
        }

        internal sealed class TapjoyRewardClaimEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public TapjoyRewardClaimEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            /// <summary>
            /// Unlike the click handlers, here the first step does the real work and the second
            /// only updates the display. It never sets blockInput, but it clears it at the end.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        Game.Instance.PlayBuySound();

                        Owner.m_TapjoyReward.gameObject.SetActive(true);
                        // Reads m_iReceivedTapJoySparks before it is zeroed below. For example,
                        // with 50 sparks received, the score gained 50 in the first step and the
                        // label now shows "50"; string.Empty + int turns the count into text.
                        Owner.m_TapjoyReward.Text = string.Empty + Owner.m_iReceivedTapJoySparks;

                        Owner.m_TapjoySpark.SetActive(true);

                        Owner.EnableTapjoyButtons(true);
                        Owner.m_UIManager.blockInput = false;

                        // Zeroed only after the display, so a later run with no new sparks adds 0
                        // instead of crediting these again.
                        Owner.m_iReceivedTapJoySparks = 0;
                        YieldDefault(1);
                        return false;
                    default:
                        // The score is added and saved before the one-second wait, so the sparks
                        // are stored even if the coroutine stops before its second step.
                        Game.Instance.m_ScoreManager.AddToScore(Owner.m_iReceivedTapJoySparks, 1);
                        Game.Instance.m_ScoreManager.SaveScore();
                        PlayerPrefsObscured.Save();

                        Game.Instance.PlayButtonSound();

                        Owner.m_TapjoyMessage.Text = "You got free sparks!";
                        Owner.m_TapjoyLoadIcon.SetActive(false);

                        // A fixed one-second pause, not ButtonWaitTime, between the message and
                        // the reward display.
                        return Yield(2, new WaitForSeconds(1));
                }
            }
        }
    }

    /// <summary>
    /// After the button feedback and the wait, returns the panel to its waiting look: buttons off,
    /// "Contacting Server..." with the load icon, and the reward label and spark hidden.
    /// </summary>
    internal sealed class TapjoyRetryClick : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public TapjoyRetryClick(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TapjoyRetryClickEnumerator(Owner);
        }

        internal sealed class TapjoyRetryClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public TapjoyRetryClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // This step only changes the panel and starts no request; blockInput stays
                        // set after it.
                        Owner.EnableTapjoyButtons(false);
                        Owner.m_TapjoyMessage.Text = "Contacting Server...";
                        Owner.m_TapjoyLoadIcon.SetActive(true);

                        Owner.m_TapjoyReward.gameObject.SetActive(false);
                        Owner.m_TapjoySpark.SetActive(false);
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        Owner.m_UIManager.blockInput = true;

                        Game.Instance.DoButtonScaleBump(Owner.m_TapjoyRetryButton.gameObject, 1f);

                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }

    /// <summary>
    /// Same panel reset as TapjoyRetryClick, plus setting m_bAccessedTapjoy on Owner.
    /// </summary>
    internal sealed class TapjoyShowOfferWallClick : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public TapjoyShowOfferWallClick(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TapjoyShowOfferWallClickEnumerator(Owner);
        }

        internal sealed class TapjoyShowOfferWallClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public TapjoyShowOfferWallClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        Owner.EnableTapjoyButtons(false);
                        Owner.m_TapjoyMessage.Text = "Contacting Server...";
                        Owner.m_TapjoyLoadIcon.SetActive(true);

                        Owner.m_TapjoyReward.gameObject.SetActive(false);
                        Owner.m_TapjoySpark.SetActive(false);

                        // Stored on Owner for other MenuScript code to read; this handler only
                        // sets it to true.
                        Owner.m_bAccessedTapjoy = true;
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        Owner.m_UIManager.blockInput = true;

                        Game.Instance.DoButtonScaleBump(Owner.m_TapjoyShowOfferWallButton.gameObject, 1f);

                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }

    /// <summary>
    /// Mirror of the free-sparks handler: it targets MenuState.Shop and starts this panel's move
    /// through MoveMenuTapjoy(false).
    /// </summary>
    internal sealed class TapjoyBackClick : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript Owner;

        public TapjoyBackClick(MenuScript owner)
        {
            Owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new TapjoyBackClickEnumerator(Owner);
        }

        internal sealed class TapjoyBackClickEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
        {
            internal MenuScript Owner;

            public TapjoyBackClickEnumerator(MenuScript owner)
            {
                Owner = owner;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Assigned before StartCoroutine for the same reason as in the free-sparks
                        // handler: the coroutine's first part runs inside that call.
                        Owner.m_eNextMenuState = MenuState.Shop;
                        Owner.StartCoroutine(Owner.MoveMenuTapjoy(false));
                        YieldDefault(1);
                        return false;
                    default:
                        Game.Instance.PlayButtonSound();

                        Owner.m_UIManager.blockInput = true;

                        // The back, retry and offer-wall buttons are passed as .gameObject, while
                        // the shop and rate buttons are passed directly.
                        Game.Instance.DoButtonScaleBump(Owner.m_TapjoyBackButton.gameObject, 1f);

                        return Yield(2, new WaitForSeconds(ButtonWaitTime));
                }
            }
        }
    }
}
