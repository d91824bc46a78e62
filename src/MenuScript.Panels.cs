/*
 * Slides the menu's panels on and off screen and chains one panel's exit to the next panel's entry
 * through the shared m_eNextMenuState field. Each Move coroutine plays a sound. To show a panel it
 * puts the panel one screen width to the right and tweens it left by that width over 0.25 s; to
 * hide a panel it tweens it right. It then waits 0.25 s and calls OnMenuMoveDone. Button handlers
 * block input, bump the button, wait ButtonWaitTime, record the target state and start hiding the
 * current panel. OnMenuMoveDone then starts the target's show and updates the previous, current
 * and next states, and it releases input once no state is pending. The same code also places the
 * armor equip markers, refreshes skill displays, cycles the highscore difficulty and converts
 * colors to hex strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CodeStage.AntiCheat;
using UnityEngine;
using UnityScript.Lang;

public partial class MenuScript : DTMonoBehaviour
{
	/// <summary>
	/// On show, progress is refreshed and the displays are turned on before the slide so they are
	/// visible while moving in. The local x is set absolutely to the screen width, so a width of 10
	/// starts the panel at x=10 and the MoveBy of -10 lands it at x=0. On hide, the displays are
	/// hidden only after the 0.25 s wait, so the slide-out stays visible.
	/// </summary>
	public virtual IEnumerator MoveChallenges( bool bShow )
	{
		Game.Instance.PlayPaperSound();

		if( bShow )
		{
			ChallengeManager.Instance.SetChallengeDisplaysProgress();
			ChallengeManager.Instance.ShowDisplays();

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = ChallengeManager.Instance.transform.localPosition;
			containerLocalPos.x = Game.Instance.m_fScreenWorldWidth; 
			ChallengeManager.Instance.transform.localPosition = containerLocalPos;
			
			iTween.MoveBy( ChallengeManager.Instance.gameObject, iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
			
			yield return new WaitForSeconds( 0.25f );
		}
		else
		{
			iTween.MoveBy( ChallengeManager.Instance.gameObject, iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
			
			yield return new WaitForSeconds( 0.25f );

			ChallengeManager.Instance.HideDisplays();
		}
		
		OnMenuMoveDone();
	}

	/// <summary>
	/// Showing fills the scroll list and initializes the high score before the slide, and activates
	/// the score displays only after it ends. Hiding cancels the panel and turns off the score
	/// displays before sliding out, and empties the list only after the wait. Both branches snap
	/// the score counter's y to the menu point.
	/// </summary>
	public virtual IEnumerator MoveHighscores( bool bShow )
	{
		Game.Instance.PlayPaperSound();

		if( bShow )
		{
			m_HSDisplay.gameObject.SetActive( true );
			m_HSDisplay.FillScrollList();
			Game.Instance.m_ScoreManager.InitHighScore();

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = m_HSDisplay.transform.localPosition;
			containerLocalPos.x = Game.Instance.m_fScreenWorldWidth; 
			m_HSDisplay.transform.localPosition = containerLocalPos;
			
			iTween.MoveBy( m_HSDisplay.gameObject, iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
			
			yield return new WaitForSeconds(0.25f);

			ScoreDisplay.gameObject.SetActive( true );
			ScoreCountDisplay.gameObject.SetActive( true );
			
			Vector3 pos = ScoreCountDisplay.position;
			pos.y = ScoreCountDisplayMenuPoint.position.y;
			ScoreCountDisplay.position = pos;
		}
		else
		{
			m_HSDisplay.Cancel();
			ScoreDisplay.gameObject.SetActive( false );
			ScoreCountDisplay.gameObject.SetActive( false );
			
			Vector3 pos = ScoreCountDisplay.position;
			pos.y = ScoreCountDisplayMenuPoint.position.y;
			ScoreCountDisplay.position = pos;

			iTween.MoveBy( m_HSDisplay.gameObject, iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
			
			yield return new WaitForSeconds( 0.25f );
	
			m_HSDisplay.EmptyScrollList();
		}
		
		OnMenuMoveDone();
	}

	/// <summary>
	/// The panel is initialized before it slides in. Both branches share the single 0.25 s wait
	/// below, so OnMenuMoveDone runs only after either tween has finished.
	/// </summary>
	public virtual IEnumerator MoveOptions( bool bShow )
	{
		Game.Instance.PlayPaperSound();

		if( bShow )
		{
			m_OptionsManager.gameObject.SetActive( true );
			m_OptionsManager.Init();

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = m_OptionsManager.transform.localPosition;
			containerLocalPos.x = Game.Instance.m_fScreenWorldWidth; 
			m_OptionsManager.transform.localPosition = containerLocalPos;
			
			iTween.MoveBy( m_OptionsManager.gameObject, iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		else
		{
			iTween.MoveBy( m_OptionsManager.gameObject, iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		
		yield return new WaitForSeconds( 0.25f );
		
		OnMenuMoveDone();
	}

	/// <summary>
	/// On show, the panel's x is offset by one screen width from its current local x, after
	/// SetDynamicPosition, and the tween moves it back by the same amount. m_bMainMenuTopPanelMoved
	/// records whether the last hide pushed the top panel up by one screen height; showing slides
	/// it down by that height only when the flag is set.
	/// </summary>
	public virtual IEnumerator MoveMenuPlay( bool bShow, bool bSlideTopPanel )
	{
		Game.Instance.PlayMainMenuSound();

		if( bShow )
		{
			m_MainMenuPlay.gameObject.SetActive( true );
			Dynamic_UI_Object playDynamic = m_MainMenuPlay.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object;
			playDynamic.SetDynamicPosition( true );

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = m_MainMenuPlay.transform.localPosition;
			containerLocalPos.x = containerLocalPos.x + Game.Instance.m_fScreenWorldWidth; 
			m_MainMenuPlay.transform.localPosition = containerLocalPos;
			
			// The restart button is visible only when GetMission returns a value above 0.
			m_MissionRestartButton.SetActive( Game.Instance.GetMission() > 0 );
			
			iTween.MoveBy( m_MainMenuPlay.gameObject , iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
			
			if( m_bMainMenuTopPanelMoved )
				iTween.MoveBy( m_MainMenuTop , iTween.Hash( "y", -Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		else
		{
			iTween.MoveBy( m_MainMenuPlay.gameObject , iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
			
			// Stored before the tween so the next MoveMenuPlay or MoveMenuConfirmation show knows
			// whether to bring the top panel back down.
			m_bMainMenuTopPanelMoved = bSlideTopPanel;
			
			if( bSlideTopPanel )
				iTween.MoveBy( m_MainMenuTop , iTween.Hash( "y", Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		
		yield return new WaitForSeconds( 0.25f );
		
		OnMenuMoveDone();
	}

	/// <summary>
	/// Follows the same relative-offset and top-panel pattern as MoveMenuPlay, applied to the
	/// confirmation panel.
	/// </summary>
	public virtual IEnumerator MoveMenuConfirmation( bool bShow, bool bSlideTopPanel ) 
	{
		Game.Instance.PlayMainMenuSound();
		
		if( bShow )
		{
			m_MainMenuConfirmation.gameObject.SetActive( true );
			Dynamic_UI_Object comfirmDynamic = m_MainMenuConfirmation.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object;
			comfirmDynamic.SetDynamicPosition( true );

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = m_MainMenuConfirmation.transform.localPosition;
			containerLocalPos.x = containerLocalPos.x + Game.Instance.m_fScreenWorldWidth; 
			m_MainMenuConfirmation.transform.localPosition = containerLocalPos;
			
			iTween.MoveBy( m_MainMenuConfirmation.gameObject, iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
			
			if( m_bMainMenuTopPanelMoved ) 
				iTween.MoveBy( m_MainMenuTop, iTween.Hash( "y", -Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		else
		{
			iTween.MoveBy( m_MainMenuConfirmation.gameObject , iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
			
			m_bMainMenuTopPanelMoved = bSlideTopPanel;
			if( bSlideTopPanel ) 
				iTween.MoveBy( m_MainMenuTop, iTween.Hash( "y", Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		
		yield return new WaitForSeconds( 0.25f );
		
		OnMenuMoveDone();
	}
	
	/// <summary>
	/// On show, the spark label gets the score floored to an integer (a score of 123.9 shows
	/// "123"), the daily reward button is updated, and the shop message is hidden each time before
	/// the panel slides in.
	/// </summary>
	public virtual IEnumerator MoveMenuShop( bool bShow )
	{
		Game.Instance.PlayMainMenuSound();

		if( bShow )
		{
			m_MainMenuShop.gameObject.SetActive( true );
			Dynamic_UI_Object shopDynamic = m_MainMenuShop.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object;
			shopDynamic.SetDynamicPosition( true );

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = m_MainMenuShop.transform.localPosition;
			containerLocalPos.x = containerLocalPos.x + Game.Instance.m_fScreenWorldWidth; 
			m_MainMenuShop.transform.localPosition = containerLocalPos;
			
			m_ShopSparks.Text = string.Empty + Mathf.FloorToInt(Game.Instance.m_ScoreManager.GetScore());
			UpdateDailyRewardButton();

			m_ShopMessage.SetActive( false );
			
			iTween.MoveBy( m_MainMenuShop.gameObject , iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		else
		{
			iTween.MoveBy( m_MainMenuShop.gameObject , iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		
		yield return new WaitForSeconds( 0.25f );
		
		OnMenuMoveDone();
	}

	/// <summary>
	/// The load icon, reward and spark are hidden before the panel is shown, so each visit starts
	/// with them off.
	/// </summary>
	public virtual IEnumerator MoveMenuTapjoy( bool bShow )
	{
		Game.Instance.PlayMainMenuSound();
		
		if( bShow )
		{
			m_TapjoyLoadIcon.SetActive( false );
			m_TapjoyReward.gameObject.SetActive( false );
			m_TapjoySpark.SetActive( false );
			
			m_MainMenuTapjoy.gameObject.SetActive( true );
			Dynamic_UI_Object tapjoyDynamic = m_MainMenuTapjoy.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object;
			tapjoyDynamic.SetDynamicPosition( true );

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = m_MainMenuTapjoy.transform.localPosition;
			containerLocalPos.x = containerLocalPos.x + Game.Instance.m_fScreenWorldWidth; 
			m_MainMenuTapjoy.transform.localPosition = containerLocalPos;
			
			iTween.MoveBy( m_MainMenuTapjoy.gameObject , iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		else
		{
			iTween.MoveBy( m_MainMenuTapjoy.gameObject , iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );	
		}
		
		yield return new WaitForSeconds( 0.25f );
		
		OnMenuMoveDone();
	}
	
	/// <summary>
	/// The credits panel uses the same relative x offset and 0.25 s slide as the other main-menu
	/// panels.
	/// </summary>
	public virtual IEnumerator MoveMenuCredits( bool bShow ) 
	{
		Game.Instance.PlayMainMenuSound();

		if( bShow )
		{
			m_MainMenuCredits.gameObject.SetActive( true );
			Dynamic_UI_Object CreditsDynamic = m_MainMenuCredits.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object;
			CreditsDynamic.SetDynamicPosition( true );

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = m_MainMenuCredits.transform.localPosition;
			containerLocalPos.x = containerLocalPos.x + Game.Instance.m_fScreenWorldWidth; 
			m_MainMenuCredits.transform.localPosition = containerLocalPos;
			
			iTween.MoveBy( m_MainMenuCredits.gameObject , iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		else
		{
			iTween.MoveBy( m_MainMenuCredits.gameObject , iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );
		}
		
		yield return new WaitForSeconds( 0.25f );
		
		OnMenuMoveDone();
	}

	/// <summary>
	/// The exit button appears only once the SeenTutorial key exists. Hiding writes that key after
	/// the slide, so on later visits the exit button is offered and OnTutorialNext no longer leaves
	/// the tutorial automatically at page 3.
	/// </summary>
	public virtual IEnumerator MoveTutorial( bool bShow )
	{
		Game.Instance.PlayPaperSound();

		if( bShow )
		{
			m_Tutorial.gameObject.SetActive( true );
			m_Tutorial.Show();

			Vector3 containerLocalPos = Vector3.zero;
			containerLocalPos = m_Tutorial.transform.localPosition;
			containerLocalPos.x = Game.Instance.m_fScreenWorldWidth; 
			m_Tutorial.transform.localPosition = containerLocalPos;
			
			m_ExitTutorialButton.SetActive( PlayerPrefsObscured.HasKey("SeenTutorial") );
			
			iTween.MoveBy( m_Tutorial.gameObject, iTween.Hash( "x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );

			yield return new WaitForSeconds( 0.25f );
		}
		else
		{
			iTween.MoveBy( m_Tutorial.gameObject, iTween.Hash( "x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.linear ) );

			yield return new WaitForSeconds( 0.25f );
			
			m_Tutorial.Hide();

			PlayerPrefsObscured.SetInt( "SeenTutorial", 1 );
		}
		
		OnMenuMoveDone();	
	}
	
	/// <summary>
	/// Called at the end of every Move coroutine. With no pending state it ends the chain by
	/// unblocking input. Otherwise it starts the target's show coroutine, and that coroutine calls
	/// back here after its own 0.25 s with next set to None, which releases input. MainMenu is
	/// entered by calling MoveMainMenu(true) directly. Fight releases input and calls ExitMenu
	/// instead of sliding a panel. A pending state matching no branch still shifts the state
	/// fields, but nothing is shown and blockInput is left unchanged.
	/// </summary>
	public virtual void OnMenuMoveDone() 
	{
	     if( m_eNextMenuState == MenuState.None )
	     {
		     m_UIManager.blockInput = false;
	     }
		else
		{
			if( m_eNextMenuState == MenuState.MainMenu )
				MoveMainMenu( true );
			else if( m_eNextMenuState == MenuState.Armory )
				StartCoroutine_Auto( MoveArmory( true ) );
			else if( m_eNextMenuState == MenuState.SkillTree )
				StartCoroutine_Auto( MoveSkillTree( true ) );
			else if( m_eNextMenuState == MenuState.Challenges )
		    	StartCoroutine_Auto( MoveChallenges( true ) );
		    else if( m_eNextMenuState == MenuState.Highscores )
				StartCoroutine_Auto( MoveHighscores( true ) );
		    else if( m_eNextMenuState == MenuState.Options )
				StartCoroutine_Auto( MoveOptions( true ) );
		    else if( m_eNextMenuState == MenuState.Fight )
		    {
				m_UIManager.blockInput = false;
				ExitMenu();
			}
			else if( m_eNextMenuState == MenuState.Tutorial )
				StartCoroutine_Auto( MoveTutorial( true ) );
			else if (m_eNextMenuState == MenuState.InGame)
				StartCoroutine_Auto(MoveInGameInterface(true));
			else if( m_eNextMenuState == MenuState.Play )
				StartCoroutine_Auto( MoveMenuPlay( true, false ) );
			else if( m_eNextMenuState == MenuState.Confirmation )
				StartCoroutine_Auto( MoveMenuConfirmation( true, false ) );
			else if( m_eNextMenuState == MenuState.Shop )
				StartCoroutine_Auto( MoveMenuShop( true ) ); 
			else if( m_eNextMenuState == MenuState.Tapjoy )
				StartCoroutine_Auto( MoveMenuTapjoy( true ) );
			else if( m_eNextMenuState == MenuState.Credits )
				StartCoroutine_Auto( MoveMenuCredits( true ) );
			
			// The state fields are updated after the show has been started. Resetting next to None
			// is what lets the show coroutine's own OnMenuMoveDone call take the unblock branch
			// instead of restarting a transition.
			m_ePreviousMenuState = m_eMenuState;
			m_eMenuState = m_eNextMenuState;
			m_eNextMenuState = MenuState.None;
		}
	}

	/// <summary>
	/// Each of the four lists places one equipped marker, taking markers in turn through
	/// CurrentMarkerIndex. With four markers and the index at 0, arm gets marker 0, chest 1, head 2
	/// and leg 3, and the index wraps back to 0. The markers are then made active.
	/// </summary>
	public virtual void ActivateMenuDisplay() 
	{
		UnlockDisplayList( ArmDisplayList );
		UnlockDisplayList( ChestDisplayList );
		UnlockDisplayList( HeadDisplayList );
		UnlockDisplayList( LegDisplayList );

		SetActiveTransformListDisplays( m_EquippedMarkerList, true );
    }
	
	/// <summary>
	/// The whole list is keyed by its first element's PeiceKey, so the list must not be empty. The
	/// stored equipped index iDefault selects the display the marker moves to and must be below the
	/// list's Count. Every display receives the same unlocked value read from prefs.
	/// </summary>
	public virtual void UnlockDisplayList( List<ArmoringDisplay> DisplayList )
	{
		int i=0;
		int iUnlocked = PlayerPrefsObscured.GetInt( DisplayList[0].PeiceKey, 0 );
		int iDefault = PlayerPrefsObscured.GetInt( ArmoringDisplay.EquippedKey + DisplayList[0].PeiceKey, 0 );
		m_EquippedMarkerList[ CurrentMarkerIndex ].position = DisplayList[ iDefault ].transform.position;
		Vector3 markerPos = m_EquippedMarkerList[ CurrentMarkerIndex ].position;
		// The marker is placed one unit lower in z than the equipped display's position.
		markerPos.z -= 1;
		m_EquippedMarkerList[ CurrentMarkerIndex ].position = markerPos;
		// Advances to the next marker and wraps with the modulo, so with 4 markers an index of 3
		// becomes 0.
		CurrentMarkerIndex = ( CurrentMarkerIndex + 1 ) % m_EquippedMarkerList.Count; 

		for( i=0; i<DisplayList.Count; i++ )
		{
			DisplayList[i].gameObject.SetActive( true );
			DisplayList[i].EnableDisplay( iUnlocked );
		}
	}

	/// <summary>
	/// Sets the cost on every display in the four armor lists.
	/// </summary>
	public virtual void InitArmorCosts() 
	{
		InitArmorCostsOnList( ArmDisplayList );
		InitArmorCostsOnList( ChestDisplayList );
		InitArmorCostsOnList( HeadDisplayList );
		InitArmorCostsOnList( LegDisplayList );
	}

	public virtual void InitArmorCostsOnList( List<ArmoringDisplay> DisplayList )
	{
		int i=0;
		for( i=0; i<DisplayList.Count; i++ ) DisplayList[i].SetCost();
	}

	public virtual void SetActiveDisplayList( List<ArmoringDisplay> DisplayList, bool Active ) 
	{
		foreach( ArmoringDisplay Display in DisplayList )
		{
		    Display.gameObject.SetActive( Active );
		}
    }

	public virtual void SetActiveTransformListDisplays( List<Transform> pList, bool Active ) 
	{
		foreach( Transform pTransform in pList )
		{
		    pTransform.gameObject.SetActive( Active );
		}
    }

	/// <summary>
	/// Hides all armor displays, the equipped markers and the armory. The selected-display marker
	/// is parked at the exit point.
	/// </summary>
	public virtual void DeactivateMenuDisplay() 
	{
		SetActiveDisplayList( ArmDisplayList, false );
		SetActiveDisplayList( ChestDisplayList, false );
		SetActiveDisplayList( HeadDisplayList, false );
		SetActiveDisplayList( LegDisplayList, false );

		SetActiveTransformListDisplays( m_EquippedMarkerList, false );

		Armory.gameObject.SetActive( false );	
		
		SelectedArmoringDisplayMarker.position = MenuButtonsExitPoint.position;
	}

	/// <summary>
	/// Each click handler follows the same pattern. Input is blocked first so no second click lands
	/// during ButtonWaitTime. The next state is set only after the wait, and then the current menu
	/// is hidden; its OnMenuMoveDone call starts the skill tree.
	/// </summary>
	public virtual void SkillButtonOnClick() { StartCoroutine_Auto(DoSkillButtonOnClick()); }
	public virtual IEnumerator DoSkillButtonOnClick()
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_TechniquesButton, 1 );

		yield return new WaitForSeconds(ButtonWaitTime);

		m_eNextMenuState = MenuState.SkillTree;
		MoveMainMenu( false );
	}
	
	public virtual void ExitSkillButtonOnClick() { StartCoroutine_Auto(DoExitSkillButtonOnClick()); }
	public virtual IEnumerator DoExitSkillButtonOnClick() 
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_ExitSkillTreeButton, 2.258443f );

		yield return new WaitForSeconds(ButtonWaitTime);
		
		// Returns to MainMenu while bMenuOver is false and to InGame once it is true.
		m_eNextMenuState = !Game.Instance.bMenuOver ? MenuState.MainMenu : MenuState.InGame;
		StartCoroutine_Auto( MoveSkillTree( false ) );
	}

	public virtual void OnInGameTechniquesButtonClick() { StartCoroutine_Auto(DoOnInGameTechniquesButtonClick()); }
	/// <summary>
	/// Marks the skill tree as opened from in-game, hides the in-game interface, and refreshes the
	/// skill displays right away while the interface is still sliding out.
	/// </summary>
	public virtual IEnumerator DoOnInGameTechniquesButtonClick() 
	{
		m_bIsInInGameSkillTree = true;
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump( m_InGameTechniquesButton, 0.75f );
		Game.Instance.PlayButtonSound();

		yield return new WaitForSeconds(ButtonWaitTime);

		m_eNextMenuState = MenuState.SkillTree;
		StartCoroutine_Auto( MoveInGameInterface( false ) );
		UpdateSkillTree();
	}
	
	public virtual void UpdateSkillTree() 
	{
		// Unity's object bool check skips entries that are null or destroyed.
		foreach( SkillDisplay nextSkillDisplay in SkillDisplays )
		{
			if( nextSkillDisplay )
				nextSkillDisplay.UpdateDisplay();
		}
	}

	/// <summary>
	/// Uses the same null-tolerant loop as UpdateSkillTree, but recomputes each display's cost.
	/// </summary>
	public virtual void UpdateSkillCost() 
	{
		foreach( SkillDisplay nextSkillDisplay in SkillDisplays )
		{
			if( nextSkillDisplay )
				nextSkillDisplay.SetCost();
		}
	}

	/// <summary>
	/// Turns off the spark displays and the scroll, then hides and resets the description display
	/// held in SkillDisplay's static field.
	/// </summary>
	public virtual void ExitSkillTree()
	{
		SparkDisplay.gameObject.SetActive( false );
		SparkCountDisplay.gameObject.SetActive( false );
		MenuSkillScroll.gameObject.SetActive( false );

		SkillDisplay.m_SkillDescriptionDisplay.gameObject.SetActive(false);
		SkillDisplay.m_SkillDescriptionDisplay.Reset();
	}

	public virtual void HighScoreButtonOnClick() { StartCoroutine_Auto(DoHighScoreButtonOnClick()); } 
	public virtual IEnumerator DoHighScoreButtonOnClick() 
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_HighscoresButton, 1 );
		
		yield return new WaitForSeconds(ButtonWaitTime);

		m_eNextMenuState = MenuState.Highscores;
		MoveMainMenu( false );
	}
	
	public virtual void ExitHighScoreButtonOnClick() { StartCoroutine_Auto(DoExitHighScoreButtonOnClick()); }
	public virtual IEnumerator DoExitHighScoreButtonOnClick() 
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_ExitHighscoresButton, 0.25f );
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine_Auto( MoveHighscores( false ) );
	}

	public virtual void OptionButtonClick() { StartCoroutine_Auto(DoOptionButtonClick()); } 
	public virtual IEnumerator DoOptionButtonClick() 
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_OptionsButton, 1 );

		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Options;
		StartCoroutine_Auto( MoveMainMenu( false, false ) );
	}
	
	public virtual void ExitOptionCancelButtonClick() { StartCoroutine_Auto(DoExitOptionCancelButtonClick()); }
	/// <summary>
	/// Init runs right after Cancel so the options panel is re-initialized before it slides out.
	/// </summary>
	public virtual IEnumerator DoExitOptionCancelButtonClick() 
	{
		m_OptionsManager.Cancel();
		m_OptionsManager.Init();
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_CancelOptionsButton, 1.5f );

		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine_Auto( MoveOptions( false ) );
	}

	/// <summary>
	/// A first-time viewer on page 3 leaves the tutorial for the Play panel. Once SeenTutorial is
	/// stored, page 3 just advances like any other page.
	/// </summary>
	public virtual void OnTutorialNext()
	{
		if( !PlayerPrefsObscured.HasKey("SeenTutorial") && m_Tutorial.GetPage() == 3 )
		{
    		m_eNextMenuState = MenuState.Play;
			m_UIManager.blockInput = true;
			StartCoroutine_Auto( MoveTutorial( false ) );
		}
		else
		{
			m_Tutorial.OnNext();
		}
	}

	public virtual void ExitTutorialButtonClick() { StartCoroutine_Auto(DoExitTutorialButtonClick()); }
	public virtual IEnumerator DoExitTutorialButtonClick() 
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_ExitTutorialButton, 1.5f );

		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Play;
		StartCoroutine_Auto( MoveTutorial( false ) );
	}
	
	public virtual void ExitOptionComfirmButtonClick() { StartCoroutine_Auto(DoExitOptionComfirmButtonClick()); }
	/// <summary>
	/// The options are confirmed and the prefs saved before the button animation, so the values are
	/// stored even while the panel is still sliding out.
	/// </summary>
	public virtual IEnumerator DoExitOptionComfirmButtonClick()
	{
		m_OptionsManager.Comfirm();
		PlayerPrefsObscured.Save();

		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_AcceptOptionsButton, 1.5f );

		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine_Auto( MoveOptions( false ) );
	}

	/// <summary>
	/// Unlike the panel buttons, this one neither blocks input nor waits, so it takes effect at
	/// once.
	/// </summary>
	public virtual void HighscoresDifficultyButtonClick()
	{
		Game.Instance.DoButtonScaleBump( m_HighscoresDifficultyButton.gameObject, 1 );
		SetDifficulty();
		Game.Instance.PlayButtonSound();
	}

	/// <summary>
	/// Mode 3 additionally sets the difficulty round from the current mission before enemy spawning
	/// is reset.
	/// </summary>
	public virtual void SetActualDifficulty( int iDifficulty )
	{
		SetCurrentDifficulty( iDifficulty );
		Game.Instance.m_CurrentMode = iDifficulty;
		if( iDifficulty == 3 ) Game.Instance.m_Difficulty.SetRound( Game.Instance.GetMission() );
		Game.Instance.ResetEnemiesSpawning();
	}

	/// <summary>
	/// Cycles the stored difficulty with (x+1)%3, so 0 goes to 1, 1 to 2 and 2 to 0, and mode 3 is
	/// never reached this way. The change is skipped while the highscore panel is active and still
	/// loading. When the panel is visible, its list is rebuilt for the new mode. InitHighScore runs
	/// in every case.
	/// </summary>
	public virtual void SetDifficulty()
	{
		if( !m_HSDisplay.gameObject.activeSelf || !m_HSDisplay.m_Loading )
		{
			int iDifficulty = PlayerPrefsObscured.GetInt( DifficultyKey, 0 );
			iDifficulty = (iDifficulty+1)%3;
			SetCurrentDifficulty( iDifficulty );
			Game.Instance.m_CurrentMode = iDifficulty;
			
			if( m_HSDisplay.gameObject.activeSelf )
			{
				m_HSDisplay.EmptyScrollList();
				m_HSDisplay.FillScrollList();
			}
		}
		Game.Instance.m_ScoreManager.InitHighScore();
	}
	
	/// <summary>
	/// Only r, g and b are converted; alpha is ignored and no prefix is added. The high digit of
	/// each channel is floor(v/16) and the low digit is round(v%16). For r=0.5, v is 127.5:
	/// floor(7.97) gives 7, and 127.5%16 is 15.5, which Mathf.Round makes 16 and GetHex clamps to
	/// F, giving "7F". For r=1.0, the result is "FF".
	/// </summary>
	public static string RGBToHex(Color color)
	{
		//Convert rgb to range from 0 to 255
		float r = color.r * 255;
		float g = color.g * 255;
		float b = color.b * 255;

		//Calculate first hex bit
		string hexLetter1 = GetHex((int)Mathf.Floor(r/16));
		//Calculate second hex bit
		string hexLetter2 = GetHex((int)Mathf.Round(r%16));

		//Calculate first hex bit for green
		string hexLetter3 = GetHex((int)Mathf.Floor(g/16));
		//Calculate second hex bit for green
        string hexLetter4 = GetHex((int)Mathf.Round(g%16));

		//Calculate first hex bit for blue
		string hexLetter5 = GetHex((int)Mathf.Floor(b/16));
		//Calculate second hex bit for blue
        string hexLetter6 = GetHex((int)Mathf.Round(b%16));

        //Return hex value
        string _theHex = hexLetter1 + hexLetter2 + hexLetter3 + hexLetter4 + hexLetter5 + hexLetter6;
        return _theHex;
	}

	/// <summary>
	/// The index is clamped to 0..15, so a negative value gives "0" and any value above 15 gives
	/// "F".
	/// </summary>
	public static string GetHex(int _decimal)
	{
		string hex = "0123456789ABCDEF";
		return string.Empty + hex[Mathf.Clamp(_decimal, 0, 15)];
	}
}
