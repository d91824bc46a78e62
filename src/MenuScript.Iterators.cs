/*
 * Slides main-menu panels (play, confirmation, shop, offer wall, credits, tutorial) on and off
 * screen and delays button presses until their feedback finishes, each written as a hand-built Boo
 * generator that a Unity coroutine steps through. Every slide moves a panel one screen width
 * sideways in 0.25 s, waits the same 0.25 s, then calls OnMenuMoveDone on the owning MenuScript.
 * The press iterators block input, play a button sound and bump, wait ButtonWaitTime, then store
 * the next MenuState and start the matching outgoing move. The play and confirmation slides share
 * m_bMainMenuTopPanelMoved, so a top panel lifted while hiding one of them is lowered again when
 * either is shown.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using CodeStage.AntiCheat;
using UnityEngine;

public partial class MenuScript : DTMonoBehaviour
{
	/// <summary>
	/// Generator for the play panel's slide; it only captures arguments, and each GetEnumerator
	/// call builds a fresh Enumerator that does the actual work.
	/// </summary>
	internal sealed class MoveMenuPlayIterator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// True slides the play panel in from the right; false slides it out to the right.
		/// </summary>
		internal bool bShow;

		/// <summary>
		/// Used only when hiding: also lifts the top panel by one screen height and records that in
		/// m_bMainMenuTopPanelMoved.
		/// </summary>
		internal bool bSlideTopPanel;

		internal MenuScript self;

		public MoveMenuPlayIterator(bool bShow, bool bSlideTopPanel, MenuScript self_)
		{
			this.bShow = bShow;
			this.bSlideTopPanel = bSlideTopPanel;
			self = self_;
		}

		/// <summary>
		/// A new enumerator per call means enumerating the same generator twice runs the whole
		/// slide twice, each starting from the first state.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(bShow, bSlideTopPanel, self);
		}

		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// fX and vPos hold the shifted start position; as fields rather than locals they would
			/// survive between MoveNext calls.
			/// </summary>
			internal float fX;

			internal Vector3 vPos;

			internal bool bShow;

			internal bool bSlideTopPanel;

			internal MenuScript self;

			public Enumerator(bool bShow, bool bSlideTopPanel, MenuScript self_)
			{
				this.bShow = bShow;
				this.bSlideTopPanel = bSlideTopPanel;
				self = self_;
			}

			/// <summary>
			/// State machine: any state other than 1 or 2 runs the slide and yields a 0.25 s wait
			/// as state 2; state 2 runs the completion; state 1 means finished and always returns
			/// false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				// First step, reached when _state is neither 1 nor 2; the menu sound plays for
				// both showing and hiding.
				default:
					{
						Game.Instance.PlayMainMenuSound();
						if (bShow)
						{
							// The panel is activated before it is repositioned so its components,
							// including Dynamic_UI_Object, are live when dynamic positioning is
							// switched on.
							self.m_MainMenuPlay.gameObject.SetActive(true);
							(self.m_MainMenuPlay.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object).SetDynamicPosition(true);
							// The panel is first pushed one screen width to the right of where it
							// rests, e.g. resting x 0 with width 10 puts it at 10, and the -10
							// tween below brings it back to 0.
							fX = self.m_MainMenuPlay.transform.localPosition.x + Game.Instance.m_fScreenWorldWidth;
							vPos = self.m_MainMenuPlay.transform.localPosition;
							vPos.x = fX;
							self.m_MainMenuPlay.transform.localPosition = vPos;
							// The restart button appears only when GetMission() is above zero, so
							// mission 0 shows no restart option.
							self.m_MissionRestartButton.SetActive(Game.Instance.GetMission() > 0);
							// MoveBy is relative and local, and its 0.25 s time matches the
							// WaitForSeconds below, so the completion step runs once the slide has
							// ended.
							iTween.MoveBy(self.m_MainMenuPlay.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							// Brings the top panel back down only if an earlier hide lifted it,
							// keeping the up and down moves paired.
							if (self.m_bMainMenuTopPanelMoved)
							{
								iTween.MoveBy(self.m_MainMenuTop, iTween.Hash("y", -Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							}
						}
						else
						{
							// Hiding only moves the panel one width to the right; it is not
							// deactivated here.
							iTween.MoveBy(self.m_MainMenuPlay.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							// Stored whether or not the lift happens, so a hide without sliding
							// sets the flag to false.
							self.m_bMainMenuTopPanelMoved = bSlideTopPanel;
							if (bSlideTopPanel)
							{
								iTween.MoveBy(self.m_MainMenuTop, iTween.Hash("y", Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							}
						}
						// Yield sets _state to 2, exposes the wait as Current and returns true, so
						// the coroutine pauses 0.25 s before the next MoveNext.
						return Yield(2, new WaitForSeconds(0.25f));
					}
				// Runs after the wait, when the tween has finished.
				case 2:
					self.OnMenuMoveDone();
					// YieldDefault(1) and the explicit _state = 1 park the enumerator in its
					// finished state; MoveNext then returns false and the coroutine ends.
					YieldDefault(1);
					_state = 1;
					break;
				// Finished: any further MoveNext does nothing and returns false.
				case 1:
					break;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Same slide as the play panel applied to the confirmation panel, reading and writing the same
	/// top-panel flag, so it can lower a top panel that the play panel's hide lifted, or the
	/// reverse.
	/// </summary>
	[System.Serializable]
	internal sealed class MoveConfirmationIterator : GenericGenerator<WaitForSeconds>
	{
		internal bool bShow;

		internal bool bSlideTopPanel;

		internal MenuScript self;

		public MoveConfirmationIterator(bool bShow, bool bSlideTopPanel, MenuScript self_)
		{
			this.bShow = bShow;
			this.bSlideTopPanel = bSlideTopPanel;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(bShow, bSlideTopPanel, self);
		}

		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float fX;

			internal Vector3 vPos;

			internal bool bShow;

			internal bool bSlideTopPanel;

			internal MenuScript self;

			public Enumerator(bool bShow, bool bSlideTopPanel, MenuScript self_)
			{
				this.bShow = bShow;
				this.bSlideTopPanel = bSlideTopPanel;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					{
						Game.Instance.PlayMainMenuSound();
						if (bShow)
						{
							// Activated first, then switched to dynamic positioning, then shifted
							// right by one screen width so the tween ends at its resting x.
							self.m_MainMenuConfirmation.gameObject.SetActive(true);
							(self.m_MainMenuConfirmation.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object).SetDynamicPosition(true);
							fX = self.m_MainMenuConfirmation.transform.localPosition.x + Game.Instance.m_fScreenWorldWidth;
							vPos = self.m_MainMenuConfirmation.transform.localPosition;
							vPos.x = fX;
							self.m_MainMenuConfirmation.transform.localPosition = vPos;
							iTween.MoveBy(self.m_MainMenuConfirmation.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							// Lowers the top panel only when the shared flag says an earlier hide
							// raised it.
							if (self.m_bMainMenuTopPanelMoved)
							{
								iTween.MoveBy(self.m_MainMenuTop, iTween.Hash("y", -Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							}
						}
						else
						{
							iTween.MoveBy(self.m_MainMenuConfirmation.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							// Overwrites the shared flag with this hide's choice, even when that
							// choice is false.
							self.m_bMainMenuTopPanelMoved = bSlideTopPanel;
							if (bSlideTopPanel)
							{
								iTween.MoveBy(self.m_MainMenuTop, iTween.Hash("y", Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							}
						}
						// The 0.25 s wait matches the tween time, so OnMenuMoveDone runs after the
						// slide.
						return Yield(2, new WaitForSeconds(0.25f));
					}
				case 2:
					self.OnMenuMoveDone();
					YieldDefault(1);
					_state = 1;
					break;
				case 1:
					break;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Slide for the shop panel; it takes no top-panel option and refreshes the shop's contents
	/// before sliding in.
	/// </summary>
	[System.Serializable]
	internal sealed class MoveShopIterator : GenericGenerator<WaitForSeconds>
	{
		internal bool bShow;

		internal MenuScript self;

		public MoveShopIterator(bool bShow, MenuScript self_)
		{
			this.bShow = bShow;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(bShow, self);
		}

		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float fX;

			internal Vector3 vPos;

			internal bool bShow;

			internal MenuScript self;

			public Enumerator(bool bShow, MenuScript self_)
			{
				this.bShow = bShow;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					{
						Game.Instance.PlayMainMenuSound();
						if (bShow)
						{
							// Activation and dynamic positioning come before the one-screen-width
							// offset so the tween starts from the shifted position.
							self.m_MainMenuShop.gameObject.SetActive(true);
							(self.m_MainMenuShop.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object).SetDynamicPosition(true);
							fX = self.m_MainMenuShop.transform.localPosition.x + Game.Instance.m_fScreenWorldWidth;
							vPos = self.m_MainMenuShop.transform.localPosition;
							vPos.x = fX;
							self.m_MainMenuShop.transform.localPosition = vPos;
							// Shows the score rounded down, e.g. a score of 12.7 is shown as "12".
							self.m_ShopSparks.Text = "" + Mathf.FloorToInt(Game.Instance.m_ScoreManager.GetScore());
							// The daily-reward button is refreshed and any earlier shop message
							// hidden each time the shop opens.
							self.UpdateDailyRewardButton();
							self.m_ShopMessage.SetActive(false);
							iTween.MoveBy(self.m_MainMenuShop.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
						}
						else
						{
							// Hiding just slides the shop one width to the right.
							iTween.MoveBy(self.m_MainMenuShop.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
						}
						// Waits the tween's 0.25 s before the completion step calls
						// OnMenuMoveDone.
						return Yield(2, new WaitForSeconds(0.25f));
					}
				case 2:
					self.OnMenuMoveDone();
					YieldDefault(1);
					_state = 1;
					break;
				case 1:
					break;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Slide for the offer-wall panel; showing resets its loading icon, reward and spark before it
	/// slides in.
	/// </summary>
	[System.Serializable]
	internal sealed class MoveTapjoyIterator : GenericGenerator<WaitForSeconds>
	{
		internal bool bShow;

		internal MenuScript self;

		public MoveTapjoyIterator(bool bShow, MenuScript self_)
		{
			this.bShow = bShow;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(bShow, self);
		}

		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float fX;

			internal Vector3 vPos;

			internal bool bShow;

			internal MenuScript self;

			public Enumerator(bool bShow, MenuScript self_)
			{
				this.bShow = bShow;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					{
						Game.Instance.PlayMainMenuSound();
						if (bShow)
						{
							// These three objects are hidden on every show, so the panel opens
							// with none of them visible.
							self.m_TapjoyLoadIcon.SetActive(false);
							self.m_TapjoyReward.gameObject.SetActive(false);
							self.m_TapjoySpark.SetActive(false);
							self.m_MainMenuTapjoy.gameObject.SetActive(true);
							(self.m_MainMenuTapjoy.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object).SetDynamicPosition(true);
							// Same offset as the other panels: current x plus one screen width,
							// tweened back by minus one width.
							fX = self.m_MainMenuTapjoy.transform.localPosition.x + Game.Instance.m_fScreenWorldWidth;
							vPos = self.m_MainMenuTapjoy.transform.localPosition;
							vPos.x = fX;
							self.m_MainMenuTapjoy.transform.localPosition = vPos;
							iTween.MoveBy(self.m_MainMenuTapjoy.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
						}
						else
						{
							// Hiding slides the panel one width to the right without deactivating
							// it.
							iTween.MoveBy(self.m_MainMenuTapjoy.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
						}
						return Yield(2, new WaitForSeconds(0.25f));
					}
				case 2:
					self.OnMenuMoveDone();
					YieldDefault(1);
					_state = 1;
					break;
				case 1:
					break;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Slide for the credits panel, with the plain show/hide pattern and no extra setup.
	/// </summary>
	[System.Serializable]
	internal sealed class MoveCreditsIterator : GenericGenerator<WaitForSeconds>
	{
		internal bool bShow;

		internal MenuScript self;

		public MoveCreditsIterator(bool bShow, MenuScript self_)
		{
			this.bShow = bShow;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(bShow, self);
		}

		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float fX;

			internal Vector3 vPos;

			internal bool bShow;

			internal MenuScript self;

			public Enumerator(bool bShow, MenuScript self_)
			{
				this.bShow = bShow;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					{
						Game.Instance.PlayMainMenuSound();
						if (bShow)
						{
							// Activated and set to dynamic positioning before being shifted one
							// screen width right.
							self.m_MainMenuCredits.gameObject.SetActive(true);
							(self.m_MainMenuCredits.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object).SetDynamicPosition(true);
							fX = self.m_MainMenuCredits.transform.localPosition.x + Game.Instance.m_fScreenWorldWidth;
							vPos = self.m_MainMenuCredits.transform.localPosition;
							vPos.x = fX;
							self.m_MainMenuCredits.transform.localPosition = vPos;
							iTween.MoveBy(self.m_MainMenuCredits.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
						}
						else
						{
							// Hiding slides the credits one width to the right.
							iTween.MoveBy(self.m_MainMenuCredits.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
						}
						return Yield(2, new WaitForSeconds(0.25f));
					}
				case 2:
					self.OnMenuMoveDone();
					YieldDefault(1);
					_state = 1;
					break;
				case 1:
					break;
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Slide for the tutorial, which differs from the other panels: it plays the paper sound, and
	/// the hide path uses its own state 3 to close the tutorial and mark it as seen.
	/// </summary>
	[System.Serializable]
	internal sealed class MoveTutorialIterator : GenericGenerator<WaitForSeconds>
	{
		internal bool bShow;

		internal MenuScript self;

		public MoveTutorialIterator(bool bShow, MenuScript self_)
		{
			this.bShow = bShow;
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(bShow, self);
		}

		[System.Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal float fX;

			internal Vector3 vPos;

			internal bool bShow;

			internal MenuScript self;

			public Enumerator(bool bShow, MenuScript self_)
			{
				this.bShow = bShow;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				default:
					{
						// The paper sound is played rather than the menu sound, for both showing
						// and hiding.
						Game.Instance.PlayPaperSound();
						if (bShow)
						{
							// Show() runs right after activation, before the panel is positioned.
							self.m_Tutorial.gameObject.SetActive(true);
							self.m_Tutorial.Show();
							// Sets x to exactly one screen width instead of offsetting the current
							// x, so after the -width tween it always lands at local x 0, e.g.
							// width 10 goes to 10, then back to 0.
							fX = Game.Instance.m_fScreenWorldWidth;
							vPos = self.m_Tutorial.transform.localPosition;
							vPos.x = fX;
							self.m_Tutorial.transform.localPosition = vPos;
							// The exit button appears only if "SeenTutorial" already exists, so it
							// is hidden the first time the tutorial is shown.
							self.m_ExitTutorialButton.SetActive(PlayerPrefsObscured.HasKey("SeenTutorial"));
							iTween.MoveBy(self.m_Tutorial.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							// Showing resumes in state 2, which only runs the shared completion
							// below.
							return Yield(2, new WaitForSeconds(0.25f));
						}
						else
						{
							iTween.MoveBy(self.m_Tutorial.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
							// Hiding resumes in state 3 so the extra close work runs after the
							// slide.
							return Yield(3, new WaitForSeconds(0.25f));
						}
					}
				// Already finished; since 1 fails the check below, MoveNext returns false.
				case 1:
					break;
				case 2:
					break;
				case 3:
					// Runs after the hide's wait: Hide() is called and "SeenTutorial" is set to 1,
					// which later makes the exit button visible.
					self.m_Tutorial.Hide();
					PlayerPrefsObscured.SetInt("SeenTutorial", 1);
					break;
				}
				// Shared completion for both directions, reached after the switch's break for
				// state 2 or 3.
				if (_state == 2 || _state == 3)
				{
					self.OnMenuMoveDone();
					YieldDefault(1);
					_state = 1;
				}
				return false;
			}
		}
	}

    /// <summary>
    /// Main-menu techniques button: it blocks input, plays the sound and bump, waits
    /// ButtonWaitTime, then heads to the skill tree by hiding the main menu.
    /// </summary>
    [System.Serializable]
    internal sealed class PressTechniquesButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressTechniquesButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // Input is blocked first so no other press can start during the wait.
                            self.m_UIManager.blockInput = true;
                            Game.Instance.PlayButtonSound();
                            Game.Instance.DoButtonScaleBump(self.m_TechniquesButton, 1f);
                            // Pausing for ButtonWaitTime lets the bump play before any menu starts
                            // to move.
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        // The next state is stored before the hide starts, so it is already set
                        // when that move finishes.
                        self.m_eNextMenuState = MenuState.SkillTree;
                        // The one-argument MoveMainMenu is called directly, while the Options
                        // press starts the two-argument form as a coroutine.
                        self.MoveMainMenu(false);
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Exit button of the skill tree: the next state depends on whether the menu is over.
    /// </summary>
    [System.Serializable]
    internal sealed class PressExitSkillTreeButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressExitSkillTreeButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self.m_UIManager.blockInput = true;
                            Game.Instance.PlayButtonSound();
                            Game.Instance.DoButtonScaleBump(self.m_ExitSkillTreeButton, 2.258443f);
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        // When bMenuOver is false, play resumes; when it is true, the main menu
                        // comes back.
                        self.m_eNextMenuState = (!Game.Instance.bMenuOver) ? MenuState.Play : MenuState.MainMenu;
                        // The skill tree is hidden as a coroutine once the next state is set.
                        self.StartCoroutine(self.MoveSkillTree(false));
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// In-game techniques button: it opens the skill tree from gameplay by hiding the in-game
    /// interface.
    /// </summary>
    [System.Serializable]
    internal sealed class PressInGameTechniquesButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressInGameTechniquesButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // Sets m_bIsInInGameSkillTree before anything else, so the skill tree
                            // is marked as opened from within a game.
                            self.m_bIsInInGameSkillTree = true;
                            self.m_UIManager.blockInput = true;
                            // Here the bump comes before the sound, unlike most other buttons.
                            Game.Instance.DoButtonScaleBump(self.m_InGameTechniquesButton, 0.75f);
                            Game.Instance.PlayButtonSound();
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        self.m_eNextMenuState = MenuState.SkillTree;
                        self.StartCoroutine(self.MoveInGameInterface(false));
                        // The skill tree is refreshed right after the interface's slide-out is
                        // started, not after it ends.
                        self.UpdateSkillTree();
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Highscores button: it stores MenuState.Highscores and hides the main menu with the direct
    /// one-argument call.
    /// </summary>
    [System.Serializable]
    internal sealed class PressHighscoresButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressHighscoresButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self.m_UIManager.blockInput = true;
                            Game.Instance.PlayButtonSound();
                            Game.Instance.DoButtonScaleBump(self.m_HighscoresButton, 1f);
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        self.m_eNextMenuState = MenuState.Highscores;
                        // Same direct MoveMainMenu(false) call as the techniques button.
                        self.MoveMainMenu(false);
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Exit button of the highscores screen: it goes back to the main menu.
    /// </summary>
    [System.Serializable]
    internal sealed class PressExitHighscoresButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressExitHighscoresButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self.m_UIManager.blockInput = true;
                            Game.Instance.PlayButtonSound();
                            Game.Instance.DoButtonScaleBump(self.m_ExitHighscoresButton, 0.25f);
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        self.m_eNextMenuState = MenuState.MainMenu;
                        // Started as a coroutine after the next state is set to MainMenu.
                        self.StartCoroutine(self.MoveHighscores(false));
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Options button: it stores MenuState.Options and hides the main menu.
    /// </summary>
    [System.Serializable]
    internal sealed class PressOptionsButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressOptionsButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self.m_UIManager.blockInput = true;
                            Game.Instance.PlayButtonSound();
                            Game.Instance.DoButtonScaleBump(self.m_OptionsButton, 1f);
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        self.m_eNextMenuState = MenuState.Options;
                        // Uses the two-argument MoveMainMenu started as a coroutine, unlike the
                        // highscores and techniques buttons.
                        self.StartCoroutine(self.MoveMainMenu(false, false));
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Cancel button of the options screen: it throws away the edits, reloads the options and
    /// slides back to the main menu.
    /// </summary>
    [System.Serializable]
    internal sealed class PressCancelOptionsButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressCancelOptionsButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // Cancel runs before Init so the screen is reloaded after the edits
                            // are dropped, ready for the next visit.
                            self.m_OptionsManager.Cancel();
                            self.m_OptionsManager.Init();
                            self.m_UIManager.blockInput = true;
                            Game.Instance.PlayButtonSound();
                            Game.Instance.DoButtonScaleBump(self.m_CancelOptionsButton, 1.5f);
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        self.m_eNextMenuState = MenuState.MainMenu;
                        self.StartCoroutine(self.MoveOptions(false));
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Exit button of the tutorial: it hides the tutorial and goes into play.
    /// </summary>
    [System.Serializable]
    internal sealed class PressExitTutorialButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressExitTutorialButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            self.m_UIManager.blockInput = true;
                            Game.Instance.PlayButtonSound();
                            Game.Instance.DoButtonScaleBump(self.m_ExitTutorialButton, 1.5f);
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        self.m_eNextMenuState = MenuState.Play;
                        // The tutorial hide is started once the next state is set to Play.
                        self.StartCoroutine(self.MoveTutorial(false));
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Accept button of the options screen: it confirms and saves the options, then slides back to
    /// the main menu.
    /// </summary>
    [System.Serializable]
    internal sealed class PressAcceptOptionsButtonIterator : GenericGenerator<WaitForSeconds>
    {
        internal MenuScript self;

        public PressAcceptOptionsButtonIterator(MenuScript self_)
        {
            self = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(self);
        }

        [System.Serializable]
        internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal MenuScript self;

            public Enumerator(MenuScript self_)
            {
                self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                        {
                            // The options are confirmed and the obscured prefs saved right away,
                            // before the button wait.
                            self.m_OptionsManager.Comfirm();
                            PlayerPrefsObscured.Save();
                            self.m_UIManager.blockInput = true;
                            Game.Instance.PlayButtonSound();
                            Game.Instance.DoButtonScaleBump(self.m_AcceptOptionsButton, 1.5f);
                            return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
                        }
                    case 2:
                        self.m_eNextMenuState = MenuState.MainMenu;
                        self.StartCoroutine(self.MoveOptions(false));
                        YieldDefault(1);
                        _state = 1;
                        break;
                    case 1:
                        break;
                }
                return false;
            }
        }
    }
}
