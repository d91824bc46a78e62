/*
 * Runs one coroutine per menu button, each a Boo generator whose enumerator's MoveNext acts as a
 * small state machine. On a click the opening step plays the button sound, scale-bumps the pressed
 * button and yields a WaitForSeconds of MenuScript.ButtonWaitTime. Every shown enumerator except
 * the more-games one also sets the UI manager's blockInput first. When Unity resumes the
 * coroutine, state 2 writes the target into the owner's m_eNextMenuState and starts or calls one
 * of its Move routines, or does the work in place for the daily reward and more-games buttons.
 * State 1 then ends the coroutine. The routines share state through the Owner MenuScript and the
 * Game singleton.
 */
using UnityEngine;

using System;
using System.Collections;

public partial class MenuScript : DTMonoBehaviour
{
	/// <summary>
	/// Main-menu Challenges button: after the button delay it sets the next state to Challenges and
	/// moves the main menu.
	/// </summary>
	[Serializable]
	internal sealed class ChallengesButtonRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// The menu whose fields and Move routines the steps act on; passed on to each enumerator
		/// this routine creates.
		/// </summary>
		internal MenuScript Owner;

		public ChallengesButtonRoutine(MenuScript self_) { Owner = self_; }

		/// <summary>
		/// Builds a new enumerator on every call, so starting the same routine object again replays
		/// it from the opening step instead of resuming a finished one.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ChallengesButtonEnumerator(Owner);
		}

		[Serializable]
		internal sealed class ChallengesButtonEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public ChallengesButtonEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			/// <summary>
			/// Trace: any state other than 1 or 2 runs the opening block, which yields with state
			/// 2; Unity waits ButtonWaitTime, calls again, state 2 runs the transition and returns
			/// false; a later call finds state 1 and also returns false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				// Terminal state, set by the transition step, so the transition can never run
				// twice from one enumerator.
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.Challenges;
					// The one-argument MoveMainMenu overload is called directly here, while the
					// other transitions in this file pass their Move routine to
					// StartCoroutine_Auto.
					Owner.MoveMainMenu(false);
					// Only the state change to 1 matters here; the value YieldDefault returns is
					// dropped and false ends the coroutine right after the transition begins.
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				// blockInput is raised before the wait, so it is already set for the whole button
				// delay and the transition that follows.
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_ChallengesButton, 1f);
				// Yield records state 2 and hands Unity the WaitForSeconds, so the next MoveNext
				// comes after ButtonWaitTime seconds and lands in case 2.
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Exit button on the challenges screen: goes back to MainMenu by starting
	/// MoveChallenges(false) after the delay.
	/// </summary>
	[Serializable]
	internal sealed class ExitChallengesRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public ExitChallengesRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ExitChallengesEnumerator(Owner);
		}

		[Serializable]
		internal sealed class ExitChallengesEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public ExitChallengesEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.MainMenu;
					// Unlike the Challenges button, which calls its Move routine directly, this
					// one is started as a coroutine on the owner.
					Owner.StartCoroutine_Auto(Owner.MoveChallenges(false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				// Passes 0.25f to the scale bump, where every other button in this file passes 1f.
				Game.Instance.DoButtonScaleBump(Owner.m_ExitChallengesButton, 0.25f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Tutorial button: sets the next state to Tutorial and starts MoveMenuPlay with true as its
	/// second argument.
	/// </summary>
	[Serializable]
	internal sealed class TutorialButtonRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public TutorialButtonRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new TutorialButtonEnumerator(Owner);
		}

		[Serializable]
		internal sealed class TutorialButtonEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public TutorialButtonEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.Tutorial;
					// The same MoveMenuPlay(false, true) call is used by the difficulty and
					// mission-continue buttons; the back and restart buttons pass false instead.
					Owner.StartCoroutine_Auto(Owner.MoveMenuPlay(false, true));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_TutorialButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Play button on the main menu; whether it leads to Play or to Tutorial depends on a stored
	/// flag.
	/// </summary>
	[Serializable]
	internal sealed class PlayButtonRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public PlayButtonRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PlayButtonEnumerator(Owner);
		}

		[Serializable]
		internal sealed class PlayButtonEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public PlayButtonEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// With the "SeenTutorial" key present the menu goes to Play and MoveMainMenu
					// gets false as its second argument; without it the menu goes to Tutorial and
					// gets true. Only the key's presence is checked, not its value.
					if (CodeStage.AntiCheat.PlayerPrefsObscured.HasKey("SeenTutorial"))
					{
						Owner.m_eNextMenuState = MenuState.Play;
						Owner.StartCoroutine_Auto(Owner.MoveMainMenu(false, false));
					}
					else
					{
						Owner.m_eNextMenuState = MenuState.Tutorial;
						Owner.StartCoroutine_Auto(Owner.MoveMainMenu(false, true));
					}
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_PlayButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Mission continue button: starts the fight at difficulty 3 through the play-menu move.
	/// </summary>
	[Serializable]
	internal sealed class MissionContinueRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public MissionContinueRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new MissionContinueEnumerator(Owner);
		}

		[Serializable]
		internal sealed class MissionContinueEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public MissionContinueEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Passes 3, the same value ConfirmationYes uses; the Easy, Normal and Hard
					// buttons pass 0, 1 and 2.
					Owner.SetActualDifficulty(3);
					Owner.m_eNextMenuState = MenuState.Fight;
					Owner.StartCoroutine_Auto(Owner.MoveMenuPlay(false, true));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				// Gong and main theme start at click time, before the wait, so they are already
				// playing during the button delay.
				Game.Instance.PlayGongSound();
				Game.Instance.PlayMainTheme();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_MissionContinueButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Mission restart button: does not restart at once but sets the next state to Confirmation and
	/// starts MoveMenuPlay(false, false).
	/// </summary>
	[Serializable]
	internal sealed class MissionRestartRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public MissionRestartRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new MissionRestartEnumerator(Owner);
		}

		[Serializable]
		internal sealed class MissionRestartEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public MissionRestartEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.Confirmation;
					Owner.StartCoroutine_Auto(Owner.MoveMenuPlay(false, false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_MissionRestartButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Yes button on the restart confirmation: resets the mission and starts the fight at
	/// difficulty 3.
	/// </summary>
	[Serializable]
	internal sealed class ConfirmationYesRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public ConfirmationYesRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ConfirmationYesEnumerator(Owner);
		}

		[Serializable]
		internal sealed class ConfirmationYesEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public ConfirmationYesEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.SetActualDifficulty(3);
					Owner.m_eNextMenuState = MenuState.Fight;
					Owner.StartCoroutine_Auto(Owner.MoveMenuConfirmation(false, true));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Game.Instance.PlayGongSound();
				Game.Instance.PlayMainTheme();
				// The mission is reset and the label rewritten in the opening step, so both happen
				// on the click itself, ahead of the button delay and the menu move.
				Game.Instance.ResetMission();
				Owner.m_MissionMenuLabel.Text = "Mission 1";
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_ConfirmationYesButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// No button on the restart confirmation: returns to the Play state by starting
	/// MoveMenuConfirmation(false, false) and leaves the mission as it was.
	/// </summary>
	[Serializable]
	internal sealed class ConfirmationNoRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public ConfirmationNoRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ConfirmationNoEnumerator(Owner);
		}

		[Serializable]
		internal sealed class ConfirmationNoEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public ConfirmationNoEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.Play;
					Owner.StartCoroutine_Auto(Owner.MoveMenuConfirmation(false, false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_ConfirmationNoButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}

		}
	}

	/// <summary>
	/// Shop button: sets the next state to Shop and starts MoveMainMenu(false, false), the same
	/// call the Credits button makes.
	/// </summary>
	[Serializable]
	internal sealed class ShopButtonRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public ShopButtonRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ShopButtonEnumerator(Owner);
		}

		[Serializable]
		internal sealed class ShopButtonEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public ShopButtonEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.Shop;
					Owner.StartCoroutine_Auto(Owner.MoveMainMenu(false, false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_ShopButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}

		}
	}

	/// <summary>
	/// More-games button: opens an external link after the delay and changes no menu state.
	/// </summary>
	[Serializable]
	internal sealed class MoreGamesRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public MoreGamesRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new MoreGamesEnumerator(Owner);
		}

		[Serializable]
		internal sealed class MoreGamesEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public MoreGamesEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Hands the "moregame" key to Adunion4Unity's linkTo; the menu itself does not
					// move.
					Adunion4Unity.Instance.linkTo("moregame");
					YieldDefault(1);
					return false;
				}
				// This routine never sets blockInput, so other buttons stay usable during its
				// wait.
				Game.Instance.PlayButtonSound();
				Game.Instance.DoButtonScaleBump(Owner.m_MoreGamesButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}

		}
	}

	/// <summary>
	/// Armory button: sets the next state to Shop and starts MoveArmory(false).
	/// </summary>
	[Serializable]
	internal sealed class ShopArmoryRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public ShopArmoryRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ShopArmoryEnumerator(Owner);
		}

		[Serializable]
		internal sealed class ShopArmoryEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public ShopArmoryEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.Shop;
					// ShopBack later reads m_ePreviousMenuState, not this value, to decide where
					// leaving the shop goes.
					Owner.StartCoroutine_Auto(Owner.MoveArmory(false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_ShopArmoryButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Skill-tree button: sets the next state to Shop and starts MoveSkillTree(false), mirroring
	/// the armory button.
	/// </summary>
	[Serializable]
	internal sealed class ShopSkillTreeRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public ShopSkillTreeRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ShopSkillTreeEnumerator(Owner);
		}

		[Serializable]
		internal sealed class ShopSkillTreeEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public ShopSkillTreeEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.Shop;
					Owner.StartCoroutine_Auto(Owner.MoveSkillTree(false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_ShopSkillTreeButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Easy difficulty button: starts the fight at difficulty 0.
	/// </summary>
	[Serializable]
	internal sealed class DifficultyEasyRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public DifficultyEasyRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DifficultyEasyEnumerator(Owner);
		}

		[Serializable]
		internal sealed class DifficultyEasyEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public DifficultyEasyEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Difficulty values across this file: Easy 0, Normal 1, Hard 2, and 3 for the
					// mission continue and confirmation-yes paths.
					Owner.SetActualDifficulty(0);
					Owner.m_eNextMenuState = MenuState.Fight;
					Owner.StartCoroutine_Auto(Owner.MoveMenuPlay(false, true));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Game.Instance.PlayGongSound();
				Game.Instance.PlayMainTheme();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_DifficultyEasyButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Normal difficulty button: same steps as Easy but with difficulty 1.
	/// </summary>
	[Serializable]
	internal sealed class DifficultyNormalRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public DifficultyNormalRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DifficultyNormalEnumerator(Owner);
		}

		[Serializable]
		internal sealed class DifficultyNormalEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public DifficultyNormalEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.SetActualDifficulty(1);
					Owner.m_eNextMenuState = MenuState.Fight;
					Owner.StartCoroutine_Auto(Owner.MoveMenuPlay(false, true));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Game.Instance.PlayGongSound();
				Game.Instance.PlayMainTheme();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_DifficultyNormalButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Hard difficulty button: same steps as Easy but with difficulty 2.
	/// </summary>
	[Serializable]
	internal sealed class DifficultyHardRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public DifficultyHardRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DifficultyHardEnumerator(Owner);
		}

		[Serializable]
		internal sealed class DifficultyHardEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public DifficultyHardEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.SetActualDifficulty(2);
					Owner.m_eNextMenuState = MenuState.Fight;
					Owner.StartCoroutine_Auto(Owner.MoveMenuPlay(false, true));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Game.Instance.PlayGongSound();
				Game.Instance.PlayMainTheme();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_DifficultyHardButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Back button on the difficulty screen: returns to MainMenu with MoveMenuPlay(false, false)
	/// and sets no difficulty.
	/// </summary>
	[Serializable]
	internal sealed class DifficultyBackRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public DifficultyBackRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DifficultyBackEnumerator(Owner);
		}

		[Serializable]
		internal sealed class DifficultyBackEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public DifficultyBackEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.MainMenu;
					Owner.StartCoroutine_Auto(Owner.MoveMenuPlay(false, false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_DifficultyBackButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}

		}
	}

	/// <summary>
	/// Credits button: sets the next state to Credits and starts MoveMainMenu(false, false).
	/// </summary>
	[Serializable]
	internal sealed class CreditsButtonRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public CreditsButtonRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new CreditsButtonEnumerator(Owner);
		}

		[Serializable]
		internal sealed class CreditsButtonEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public CreditsButtonEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.Credits;
					Owner.StartCoroutine_Auto(Owner.MoveMainMenu(false, false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_CreditsButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Back button on the credits screen: sets the next state to MainMenu and starts
	/// MoveMenuCredits(false).
	/// </summary>
	[Serializable]
	internal sealed class CreditsBackRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public CreditsBackRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new CreditsBackEnumerator(Owner);
		}

		[Serializable]
		internal sealed class CreditsBackEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public CreditsBackEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					Owner.m_eNextMenuState = MenuState.MainMenu;
					Owner.StartCoroutine_Auto(Owner.MoveMenuCredits(false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_CreditsBackButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Back button in the shop: the target depends on which screen came before the shop.
	/// </summary>
	[Serializable]
	internal sealed class ShopBackRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public ShopBackRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ShopBackEnumerator(Owner);
		}

		[Serializable]
		internal sealed class ShopBackEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public ShopBackEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Example: entered from the armory, m_ePreviousMenuState is Armory, so Back
					// returns to Armory; from SkillTree it returns to SkillTree; from any other
					// state, Shop included, it goes to MainMenu.
					if (Owner.m_ePreviousMenuState == MenuState.Armory)
					{
						Owner.m_eNextMenuState = MenuState.Armory;
					}
					else if (Owner.m_ePreviousMenuState == MenuState.SkillTree)
					{
						Owner.m_eNextMenuState = MenuState.SkillTree;
					}
					else
					{
						Owner.m_eNextMenuState = MenuState.MainMenu;
					}
					// MoveMenuShop(false) runs for every branch; only m_eNextMenuState differs.
					Owner.StartCoroutine_Auto(Owner.MoveMenuShop(false));
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				Game.Instance.DoButtonScaleBump(Owner.m_ShopBackButton, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	/// <summary>
	/// Daily reward button in the shop: grants sparks in place after the delay instead of changing
	/// menus.
	/// </summary>
	[Serializable]
	internal sealed class DailyRewardRoutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal MenuScript Owner;

		public DailyRewardRoutine(MenuScript self_) { Owner = self_; }

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DailyRewardEnumerator(Owner);
		}

		[Serializable]
		internal sealed class DailyRewardEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal MenuScript Owner;

			public DailyRewardEnumerator(MenuScript self_)
			{
				Owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// This routine clears blockInput itself in state 2; none of the other shown
					// enumerators clear it.
					Owner.m_UIManager.blockInput = false;
					Game.Instance.PlayBuySound();
					// Stamps the local day of the year, 1 to 366, under "DailyRewardDay".
					CodeStage.AntiCheat.PlayerPrefsObscured.SetInt("DailyRewardDay", DateTime.Now.DayOfYear);
					// Adds a fixed 2500 with 1 as the second argument, then saves the score.
					Game.Instance.m_ScoreManager.AddToScore(2500, 1);
					Game.Instance.m_ScoreManager.SaveScore();
					// Prefs are saved last, after the day stamp and the score save.
					CodeStage.AntiCheat.PlayerPrefsObscured.Save();
					// The label shows the score rounded down: a score of 3000.9 shows "3000";
					// concatenating with string.Empty turns the int into text.
					Owner.m_ShopSparks.Text = string.Empty + Mathf.FloorToInt(Game.Instance.m_ScoreManager.GetScore());
					// Runs after the day stamp and the new score are stored.
					Owner.UpdateDailyRewardButton();
					YieldDefault(1);
					return false;
				}
				Game.Instance.PlayButtonSound();
				Owner.m_UIManager.blockInput = true;
				// Passes the button's gameObject, where the other routines pass their button field
				// as it is.
				Game.Instance.DoButtonScaleBump(Owner.m_ShopDailyRewardButton.gameObject, 1f);
				return Yield(2, new WaitForSeconds(MenuScript.ButtonWaitTime));
			}
		}
	}

	[Serializable]
	internal sealed partial class ShopFreeSparksClick : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// The menu this click acts on; passed to each enumerator GetEnumerator creates.
		/// </summary>
		internal MenuScript Owner;

		public ShopFreeSparksClick(MenuScript self_) { Owner = self_; }

		/// <summary>
		/// As with the routines above, each call builds a new enumerator bound to Owner, so every
		/// run starts from its opening step.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			// The enumerator is the other part of this class, in MenuScript.ShopAndRateClicks.cs.
			return new ShopFreeSparksClickEnumerator(Owner);
		}
	}
}
