/*
 * Menu button handlers and shop logic for the menu. Each click handler starts a coroutine that
 * plays a sound, sets m_UIManager.blockInput, bumps the button, waits ButtonWaitTime, records
 * m_eNextMenuState and starts the transition out of the current panel. The shop half sells three
 * spark bundles, grants a daily reward and handles the free-sparks screen. Every purchase path,
 * whether a store callback, the simulated no-billing path or the Amazon timeout, ends in
 * CompletePurchase, which awards sparks, saves, removes ads and gives input back to the shop. Many
 * handlers share m_fAmazonTimeOut, m_iReceivedTapJoySparks and m_UIManager.blockInput, so their
 * call order matters.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class MenuScript : DTMonoBehaviour
{
	/// <summary>
	/// Stores the chosen index, then uses the same index in both m_Difficulties and
	/// m_DifficultiesText, so it must be a valid index in both arrays. ResetValues runs on the
	/// newly assigned difficulty object, not on the previous one.
	/// </summary>
	public virtual void SetCurrentDifficulty(int CurrentDifficulty)
	{
		CodeStage.AntiCheat.PlayerPrefsObscured.SetInt(DifficultyKey, CurrentDifficulty);
		
		Game.Instance.m_Difficulty = m_Difficulties[CurrentDifficulty];
		Game.Instance.m_Difficulty.ResetValues();
		
		HighscoresDifficultyButtonText.Text = m_DifficultiesText[CurrentDifficulty];
	}

	public virtual void ChallengeButtonClick()
	{
		// The public handler only starts the coroutine, so the click returns at once while the
		// delay and the transition run over later frames. Every XxxClick/DoXxx pair below follows
		// this pattern.
		StartCoroutine_Auto(DoChallengeButtonClick());
	}

	public virtual IEnumerator DoChallengeButtonClick()
	{
		Game.Instance.PlayButtonSound();
		
		// Input is blocked before the wait so that a second tap during ButtonWaitTime cannot start
		// a second transition. OnGoBack checks the same flag.
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ChallengesButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		// m_eNextMenuState has to be set before the Move call, because the transition out of the
		// current panel needs the destination.
		m_eNextMenuState = MenuState.Challenges;
		MoveMainMenu(false);
	}

	public virtual void ExitChallengeButtonClick()
	{
		StartCoroutine_Auto(DoExitChallengeButtonClick());
	}

	public virtual IEnumerator DoExitChallengeButtonClick()
	{
		Game.Instance.PlayButtonSound();
		
		m_UIManager.blockInput = true;
		
		// The bump here uses a factor of 0.25 where most buttons use 1.0.
		Game.Instance.DoButtonScaleBump(m_ExitChallengesButton, 0.25f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine_Auto(MoveChallenges(false));
	}

	public virtual void TutorialButtonClick()
	{
		StartCoroutine_Auto(DoTutorialButtonClick());
	}

	public virtual IEnumerator DoTutorialButtonClick()
	{
		Game.Instance.PlayButtonSound();
		
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_TutorialButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Tutorial;
		StartCoroutine_Auto(MoveMenuPlay(false, true));
	}

	public virtual void OnPlayClicked()
	{
		StartCoroutine_Auto(DoOnPlayClicked());
	}

	public virtual IEnumerator DoOnPlayClicked()
	{
		Game.Instance.PlayButtonSound();
		
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_PlayButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		// Only whether the SeenTutorial key exists matters, not its value. A player who has never
		// seen the tutorial is sent there instead of to difficulty selection, and the second
		// MoveMainMenu argument changes to match.
		if (CodeStage.AntiCheat.PlayerPrefsObscured.HasKey("SeenTutorial"))
		{
			m_eNextMenuState = MenuState.Play;
			StartCoroutine_Auto(MoveMainMenu(false, false));
		}
		else
		{
			m_eNextMenuState = MenuState.Tutorial;
			StartCoroutine_Auto(MoveMainMenu(false, true));
		}
	}

	public virtual void OnMissionContinueClicked()
	{
		StartCoroutine_Auto(DoOnMissionContinueClicked());
	}

	public virtual IEnumerator DoOnMissionContinueClicked()
	{
		Game.Instance.PlayButtonSound();
		// Continuing a mission plays the same gong and theme as starting a fight from the
		// difficulty buttons.
		Game.Instance.PlayGongSound();
		Game.Instance.PlayMainTheme();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_MissionContinueButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		// Mission play uses difficulty index 3, while the Easy, Normal and Hard buttons below use
		// 0, 1 and 2.
		SetActualDifficulty(3);
		
		m_eNextMenuState = MenuState.Fight;
		StartCoroutine_Auto(MoveMenuPlay(false, true));
	}

	public virtual void OnMissionRestartClicked()
	{
		StartCoroutine_Auto(DoOnMissionRestartClicked());
	}

	public virtual IEnumerator DoOnMissionRestartClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_MissionRestartButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		// Restarting does not reset anything yet; it only opens the confirmation panel. The reset
		// happens in DoOnConfirmationYes.
		m_eNextMenuState = MenuState.Confirmation;
		StartCoroutine_Auto(MoveMenuPlay(false, false));
	}

	public virtual void OnConfirmationYes()
	{
		StartCoroutine_Auto(DoOnConfirmationYes());
	}

	public virtual IEnumerator DoOnConfirmationYes()
	{
		Game.Instance.PlayButtonSound();
		Game.Instance.PlayGongSound();
		Game.Instance.PlayMainTheme();
		// The mission is reset and the label set to the first mission before the delay, so the
		// reset has already happened by the time the panel animates away.
		Game.Instance.ResetMission();
		m_MissionMenuLabel.Text = "Mission 1";
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ConfirmationYesButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		SetActualDifficulty(3);
		
		m_eNextMenuState = MenuState.Fight;
		StartCoroutine_Auto(MoveMenuConfirmation(false, true));
	}

	public virtual void OnConfirmationNo()
	{
		StartCoroutine_Auto(DoOnConfirmationNo());
	}

	public virtual IEnumerator DoOnConfirmationNo()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ConfirmationNoButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		// Declining returns to the Play panel, which the restart request came from.
		m_eNextMenuState = MenuState.Play;
		StartCoroutine_Auto(MoveMenuConfirmation(false, false));
	}

	public virtual void OnShopClicked()
	{
		StartCoroutine_Auto(DoOnShopClicked());
	}

	public virtual IEnumerator DoOnShopClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ShopButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Shop;
		StartCoroutine_Auto(MoveMainMenu(false, false));
	}

	public virtual void OnMoreGamesClicked()
	{
		StartCoroutine_Auto(DoOnMoreGamesClicked());
	}

	public virtual IEnumerator DoOnMoreGamesClicked()
	{
		// Input is not blocked here, because no menu transition follows; the wait only lets the
		// bump finish before the external link opens.
		Game.Instance.PlayButtonSound();
		
		Game.Instance.DoButtonScaleBump(m_MoreGamesButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		Adunion4Unity.Instance.linkTo ("moregame");
	}

	public virtual void OnArmoryShopClicked()
	{
		StartCoroutine_Auto(DoOnArmoryShopClicked());
	}

	public virtual IEnumerator DoOnArmoryShopClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ShopArmoryButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Shop;
		StartCoroutine_Auto(MoveArmory(false));
	}

	public virtual void OnSkillTreeShopClicked()
	{
		StartCoroutine_Auto(DoOnSkillTreeShopClicked());
	}

	public virtual IEnumerator DoOnSkillTreeShopClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ShopSkillTreeButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Shop;
		StartCoroutine_Auto(MoveSkillTree(false));
	}

	public virtual void OnEasyDifficultyClicked()
	{
		StartCoroutine_Auto(DoOnEasyDifficultyClicked());
	}

	public virtual IEnumerator DoOnEasyDifficultyClicked()
	{
		Game.Instance.PlayButtonSound();
		Game.Instance.PlayGongSound();
		Game.Instance.PlayMainTheme();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_DifficultyEasyButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		SetActualDifficulty(0);
		
		m_eNextMenuState = MenuState.Fight;
		StartCoroutine_Auto(MoveMenuPlay(false, true));
	}

	public virtual void OnNormalDifficultyClicked()
	{
		StartCoroutine_Auto(DoOnNormalDifficultyClicked());
	}

	public virtual IEnumerator DoOnNormalDifficultyClicked()
	{
		Game.Instance.PlayButtonSound();
		Game.Instance.PlayGongSound();
		Game.Instance.PlayMainTheme();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_DifficultyNormalButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		SetActualDifficulty(1);
		
		m_eNextMenuState = MenuState.Fight;
		StartCoroutine_Auto(MoveMenuPlay(false, true));
	}

	public virtual void OnHardDifficultyClicked()
	{
		StartCoroutine_Auto(DoOnHardDifficultyClicked());
	}

	public virtual IEnumerator DoOnHardDifficultyClicked()
	{
		Game.Instance.PlayButtonSound();
		Game.Instance.PlayGongSound();
		Game.Instance.PlayMainTheme();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_DifficultyHardButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		SetActualDifficulty(2);
		
		m_eNextMenuState = MenuState.Fight;
		StartCoroutine_Auto(MoveMenuPlay(false, true));
	}

	public virtual void OnBackDifficultyClicked()
	{
		StartCoroutine_Auto(DoOnBackDifficultyClicked());
	}

	public virtual IEnumerator DoOnBackDifficultyClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_DifficultyBackButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine_Auto(MoveMenuPlay(false, false));
	}

	public virtual void OnCredits()
	{
		StartCoroutine_Auto(DoOnCredits());
	}

	public virtual IEnumerator DoOnCredits()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_CreditsButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Credits;
		StartCoroutine_Auto(MoveMainMenu(false, false));
	}

	public virtual void OnCreditsBack()
	{
		StartCoroutine_Auto(DoOnCreditsBack());
	}

	public virtual IEnumerator DoOnCreditsBack()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_CreditsBackButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine_Auto(MoveMenuCredits(false));
	}

	public virtual void OnShopBackClicked()
	{
		StartCoroutine_Auto(DoOnShopBackClicked());
	}

	public virtual IEnumerator DoOnShopBackClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ShopBackButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		// The back button returns to Armory or SkillTree when the shop was opened from one of
		// them, and to the main menu otherwise.
		if (m_ePreviousMenuState == MenuState.Armory)
			m_eNextMenuState = MenuState.Armory;
		else if (m_ePreviousMenuState == MenuState.SkillTree)
			m_eNextMenuState = MenuState.SkillTree;
		else
			m_eNextMenuState = MenuState.MainMenu;
		
		StartCoroutine_Auto(MoveMenuShop(false));
	}

	public virtual void OnShopDailyRewardClicked()
	{
		StartCoroutine_Auto(DoOnShopDailyRewardClicked());
	}

	public virtual IEnumerator DoOnShopDailyRewardClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		// Unlike the panel buttons, this one stays on the shop, so input is unblocked right after
		// the bump.
		Game.Instance.DoButtonScaleBump(m_ShopDailyRewardButton.gameObject, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_UIManager.blockInput = false;
		Game.Instance.PlayBuySound();
		
		// The day of the year is stored before the award, so the UpdateDailyRewardButton call at
		// the end reads the new day through Game.Instance.CanHaveDailyReward.
		CodeStage.AntiCheat.PlayerPrefsObscured.SetInt("DailyRewardDay", System.DateTime.Now.DayOfYear);
		
		// Awards 2500 sparks and saves both the score and the prefs at once, so the reward
		// survives an immediate quit.
		Game.Instance.m_ScoreManager.AddToScore(2500, 1);
		Game.Instance.m_ScoreManager.SaveScore();
		
		CodeStage.AntiCheat.PlayerPrefsObscured.Save();
		
		// The label is rebuilt from the saved score and floored to a whole number, so a score of
		// 12345.7 shows as 12345.
		m_ShopSparks.Text = string.Empty+Mathf.FloorToInt(Game.Instance.m_ScoreManager.GetScore());
		
		UpdateDailyRewardButton();
	}

	public virtual void OnShopFreeSparksClicked()
	{
		StartCoroutine_Auto(DoOnShopFreeSparksClicked());
	}

	public virtual IEnumerator DoOnShopFreeSparksClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ShopFreeSparksButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Tapjoy;
		StartCoroutine_Auto(MoveMenuShop(false));
	}

	public virtual void OnShopBundle1Clicked()
	{
		// Starts, as a coroutine, the enumerator returned by ShopBundle1Click for this menu.
		// Bundles 2 and 3 do the same with their own classes.
		StartCoroutine_Auto(new ShopBundle1Click(this).GetEnumerator());
	}

	public virtual IEnumerator DoOnShopBundle1Clicked()
	{
		//process
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ShopBundle1Button.gameObject, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		// Dims the shop while the purchase is pending. CompletePurchase restores it through
		// EnableShopButtons(true).
		EnableShopButtons(false);
		
		//display server message
		int iMessageOffsetY = -10;
		// On phones the message is placed so that its top-right corner, m_ShopMessagePos.TopRight,
		// meets the bundle button's top-left corner, with the offset scaled by the button's x
		// scale. On tablets it is centred at x = 0 and only the y of that offset is kept, lowered
		// by iMessageOffsetY (-10), at the 2D camera's near clip plane.
		if(!Game.Instance.IsOnTablet())
		{
			iMessageOffsetY = -125;
			//end message
			m_ServerMessage.transform.position = m_ShopBundle1Button.transform.position + (((m_ShopBundle1Button.GetComponent(typeof(UIButton)) as UIButton).TopLeft - m_ShopMessagePos.TopRight) * m_ShopBundle1Button.transform.localScale.x);
		}
		else
		{
			//end message
			m_ServerMessage.transform.position = new Vector3(
				0,
				m_ShopBundle1Button.transform.position.y + (((m_ShopBundle1Button.GetComponent(typeof(UIButton)) as UIButton).TopLeft - m_ShopMessagePos.TopRight) * m_ShopBundle1Button.transform.localScale.x).y + iMessageOffsetY,
				m_Camera2D.nearClipPlane);			
		}
		
		// The server message stays visible until CompletePurchase hides it. The Amazon wait loop
		// below uses that visibility as its "still pending" signal.
		m_ServerMessage.gameObject.SetActive(true);
		
		// With no billing available the purchase is simulated: after one second it is granted with
		// the same 100000 sparks that onPurchaseBundle1 awards.
		if(Game.Instance.m_AndroidPlatform == AndroidPlatform.GoogleNoBilling)
		{
			yield return new WaitForSeconds(1.0f);
			CompletePurchase(true, 100000);
		}
		else
		{
			//Amazon doesn't return events for cancelled requests.
			if(Game.Instance.m_AndroidPlatform == AndroidPlatform.Amazon)
			{
				// The loop runs once per frame until a purchase callback hides the message or 25
				// seconds of frame time add up. At 60 fps that is about 1500 frames of roughly
				// 0.0167 seconds each.
				m_fAmazonTimeOut = 0;
				while(m_ServerMessage.gameObject.activeSelf && m_fAmazonTimeOut < 25.0f)
				{
					m_fAmazonTimeOut += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				
				// Reaching the limit counts as a failed purchase. The counter is reset so that a
				// later purchase starts from zero.
				if(m_fAmazonTimeOut >= 25.0f)
				{
					CompletePurchase(false, 0);
					m_fAmazonTimeOut = 0;
				}
			}
		}
	}

	public virtual void OnShopBundle2Clicked()
	{
		StartCoroutine_Auto(new ShopBundle2Click(this).GetEnumerator());
	}

	public virtual IEnumerator DoOnShopBundle2Clicked()
	{
		//process
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ShopBundle2Button.gameObject, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		EnableShopButtons(false);
		
		//display server message
		int iMessageOffsetY = -10;
		if(!Game.Instance.IsOnTablet())
		{
			// Same placement as bundle 1, measured from bundle 2's button.
			iMessageOffsetY = -125;
			//end message
			m_ServerMessage.transform.position = m_ShopBundle2Button.transform.position + (((m_ShopBundle2Button.GetComponent(typeof(UIButton)) as UIButton).TopLeft - m_ShopMessagePos.TopRight) * m_ShopBundle2Button.transform.localScale.x);
		}
		else
		{
			//end message
			m_ServerMessage.transform.position = new Vector3(
				0,
				m_ShopBundle2Button.transform.position.y + (((m_ShopBundle2Button.GetComponent(typeof(UIButton)) as UIButton).TopLeft - m_ShopMessagePos.TopRight) * m_ShopBundle2Button.transform.localScale.x).y + iMessageOffsetY,
				m_Camera2D.nearClipPlane);			
		}
		
		m_ServerMessage.gameObject.SetActive(true);
		
		if(Game.Instance.m_AndroidPlatform == AndroidPlatform.GoogleNoBilling)
		{
			yield return new WaitForSeconds(1.0f);
			// The simulated grant matches onPurchaseBundle2's 500000 sparks.
			CompletePurchase(true, 500000);
		}
		else
		{
			//Amazon doesn't return events for cancelled requests.
			if(Game.Instance.m_AndroidPlatform == AndroidPlatform.Amazon)
			{
				m_fAmazonTimeOut = 0;
				// Same 25-second Amazon wait as bundle 1, ended early when CompletePurchase hides
				// the server message.
				while(m_ServerMessage.gameObject.activeSelf && m_fAmazonTimeOut < 25.0f)
				{
					m_fAmazonTimeOut += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				
				if(m_fAmazonTimeOut >= 25.0f)
				{
					CompletePurchase(false, 0);
					m_fAmazonTimeOut = 0;
				}
			}
		}
	}

	public virtual void OnShopBundle3Clicked()
	{
		StartCoroutine_Auto(new ShopBundle3Click(this).GetEnumerator());
	}

	public virtual IEnumerator DoOnShopBundle3Clicked()
	{
		//process
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_ShopBundle3Button.gameObject, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		EnableShopButtons(false);
		
		//display server message
		int iMessageOffsetY = -10;
		if(!Game.Instance.IsOnTablet())
		{
			// Same placement as bundle 1, measured from bundle 3's button.
			iMessageOffsetY = -125;
			//end message
			m_ServerMessage.transform.position = m_ShopBundle3Button.transform.position + (((m_ShopBundle3Button.GetComponent(typeof(UIButton)) as UIButton).TopLeft - m_ShopMessagePos.TopRight) * m_ShopBundle3Button.transform.localScale.x);
		}
		else
		{
			//end message
			m_ServerMessage.transform.position = new Vector3(
				0,
				m_ShopBundle3Button.transform.position.y + (((m_ShopBundle3Button.GetComponent(typeof(UIButton)) as UIButton).TopLeft - m_ShopMessagePos.TopRight) * m_ShopBundle3Button.transform.localScale.x).y + iMessageOffsetY,
				m_Camera2D.nearClipPlane);			
		}
		
		m_ServerMessage.gameObject.SetActive(true);
		
		if(Game.Instance.m_AndroidPlatform == AndroidPlatform.GoogleNoBilling)
		{
			yield return new WaitForSeconds(1.0f);
			// The simulated grant matches onPurchaseBundle3's 1500000 sparks.
			CompletePurchase(true, 1500000);
		}
		else
		{
			//Amazon doesn't return events for cancelled requests.
			if(Game.Instance.m_AndroidPlatform == AndroidPlatform.Amazon)
			{
				m_fAmazonTimeOut = 0;
				// Same 25-second Amazon wait, sharing the single m_fAmazonTimeOut field with the
				// other bundles.
				while(m_ServerMessage.gameObject.activeSelf && m_fAmazonTimeOut < 25.0f)
				{
					m_fAmazonTimeOut += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				
				if(m_fAmazonTimeOut >= 25.0f)
				{
					CompletePurchase(false, 0);
					m_fAmazonTimeOut = 0;
				}
			}
		}
	}

	//IAP STUFF
	public virtual void requestProductDataHandler(List<IAPProduct> productList)
	{
		MonoBehaviour.print("requestProductDataHandler: " + productList.Count);
		
		// Store purchases are enabled only when exactly three products come back, one for each
		// bundle. Any other count, including zero, disables them.
		if(productList.Count == 3)
			EnableIAPs(true);
		else
			EnableIAPs(false);
	}

	public virtual void BackToMenuButtonClick()
	{
		// The button is scaled by its own base scale rather than 1.0, and it is disabled so the
		// confirmation cannot be opened twice.
		Game.Instance.DoButtonScaleBump(BackToMenuButton.gameObject, m_fBaseBackToMenuButtonScale);
		BackToMenuButton.controlIsEnabled = false;
		
		// Only x is changed, to 0, which centres the dialog horizontally while keeping its y and
		// z.
		m_BackToMenuConfirmationDisplay.transform.position = new Vector3(0, m_BackToMenuConfirmationDisplay.transform.position.y, m_BackToMenuConfirmationDisplay.transform.position.z);
		m_BackToMenuConfirmationDisplay.gameObject.SetActive(true);
		
		// Records whether the game was already paused before this dialog, and pauses it only if it
		// was not.
		m_bAlreadyPaused = Game.Instance.IsPaused();
		if(!m_bAlreadyPaused)
			Game.Instance.Pause();
		
		Game.Instance.PlayButtonSound();
	}

	/// <summary>
	/// Screen y grows upward, so the top-left corner has the larger y. A point is inside when it
	/// lies between the two corners on both axes, edges included. Example: corners (10, 200) and
	/// (110, 150) contain (50, 180) but not (50, 210).
	/// </summary>
	public virtual bool IsPositionOnInterface(Vector2 vPos)
	{
		//Get screen position of button bounds
		Vector2 vTopLeft = m_Camera2D.WorldToScreenPoint(
			BackToMenuButton.transform.position
			+
			(BackToMenuButton.TopLeft * BackToMenuButton.transform.localScale.x)
			);
		Vector2 vBottomRight = m_Camera2D.WorldToScreenPoint(
			BackToMenuButton.transform.position
			+
			(BackToMenuButton.BottomRight * BackToMenuButton.transform.localScale.x)
			);
			
		if(vPos.x < vTopLeft.x
			|| vPos.x > vBottomRight.x
			|| vPos.y > vTopLeft.y
			|| vPos.y < vBottomRight.y)
			
			return false;
		
		return true;
	}

	public virtual bool IsInInGameSkillTree()
	{
		return m_bIsInInGameSkillTree;
	}

	public virtual void OnRateNo()
	{
		StartCoroutine_Auto(DoOnRateNo());
	}

	public virtual IEnumerator DoOnRateNo()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_RateNoButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		// The rate panel is closed without a menu transition, so input has to be unblocked here.
		m_UIManager.blockInput = false;
		m_RatePanel.SetActive(false);
	}

	public virtual void OnRateYes()
	{
		StartCoroutine_Auto(DoOnRateYes());
	}

	public virtual IEnumerator DoOnRateYes()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_RateYesButton, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_UIManager.blockInput = false;
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
	}

	public virtual void UpdateDailyRewardButton()
	{
		// The three daily-reward elements are set to full alpha when the reward is available and
		// to 0.25 when it is not, and the button's control is enabled to match.
		bool bCanHaveDailyReward = Game.Instance.CanHaveDailyReward();
		
		float facAlpha;
	
		m_ShopDailyRewardButton.controlIsEnabled = bCanHaveDailyReward;
		
		facAlpha = 1.0f;
		if(!bCanHaveDailyReward)
			facAlpha = 0.25f;
		
		Color newColor = m_ShopDailyRewardButtonText.Color;
		newColor.a = facAlpha;
		m_ShopDailyRewardButtonText.Color = newColor;
		
		facAlpha = 1.0f;
		if(!bCanHaveDailyReward)
			facAlpha = 0.25f;
		
		newColor = m_ShopDailyRewardButtonDesc.Color;
		newColor.a = facAlpha;
		m_ShopDailyRewardButtonDesc.Color = newColor;
		
		facAlpha = 1.0f;
		if(!bCanHaveDailyReward)
			facAlpha = 0.25f;
		
		newColor = m_ShopDailyRewardButtonSpark.Color;
		newColor.a = facAlpha;
		m_ShopDailyRewardButtonSpark.Color = newColor;
	}

	public virtual void InitPlugins()
	{
		// Store billing events are subscribed to and IAP initialised only on the Google platform.
		// The social plugins below are initialised on every platform.
		if(Game.Instance.m_AndroidPlatform == AndroidPlatform.Google)
		{
			GoogleIABManager.billingSupportedEvent += OnBillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
			
			IAP.init ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		}
		
		FacebookCombo.init();
		
		TwitterCombo.init("YOUR_TWITTER_CONSUMER_KEY","YOUR_TWITTER_CONSUMER_SECRET");
	}

	public virtual void getUpdatePointsEvent(int points)
	{
		DoUpdatePointsEvent(points);
	}
	
	public virtual void DoUpdatePointsEvent(int points)
	{
		// A positive point count is only stored here; it is added to the score later in
		// DoGetSpendPointsResponseEvent. Zero or negative counts end the request with an error
		// message and give back the buttons and input.
		if(points > 0)
		{
			m_iReceivedTapJoySparks = points;
		}
		else
		{
			Game.Instance.PlayErrorSound();
			m_TapjoyMessage.Text = "No free sparks awarded.\nIf you're missing some,\nPress Sync Rewards.";
			m_TapjoyLoadIcon.SetActive(false);
			EnableTapjoyButtons(true);
			m_UIManager.blockInput = false;
		}
	}
	
	public virtual void getUpdatePointsFailedEvent(string error)
	{
		DoGetUpdatePointsFailedEvent();
	}
	
	/// <summary>
	/// Shares its message and cleanup with the spend-points failure, so either failure leaves the
	/// screen ready for a retry.
	/// </summary>
	public virtual void DoGetUpdatePointsFailedEvent()
	{
		Game.Instance.PlayErrorSound();
		m_TapjoyMessage.Text = "There was an error contacting the server.\nTry again by pressing Sync Rewards.";
		m_TapjoyLoadIcon.SetActive(false);
		EnableTapjoyButtons(true);
		m_UIManager.blockInput = false;
	}
	
	public virtual void fullScreenAdDidLoadEvent(bool loaded)
	{
		DoFullScreenAdDidLoadEvent(loaded);
	}
	
	public virtual void DoFullScreenAdDidLoadEvent(bool loaded)
	{
		// The loading icon, buttons and input are restored whether the ad loaded or not; only a
		// failed load shows the error text.
		if(!loaded)
		{
			Game.Instance.PlayErrorSound();
			m_TapjoyMessage.Text = "There was an error contacting the server.\nTry again later.";
		}
		m_TapjoyLoadIcon.SetActive(false);
		EnableTapjoyButtons(true);
		m_UIManager.blockInput = false;
	}

	public virtual void getSpendPointsResponseEvent(string error)
	{
		StartCoroutine_Auto(DoGetSpendPointsResponseEvent(error));
	}

	public virtual IEnumerator DoGetSpendPointsResponseEvent(string error)
	{
		// Adds the amount stored by DoUpdatePointsEvent. That event has to come first, or zero
		// sparks are added. The value is saved before any wait so the award survives if the screen
		// is left.
		Game.Instance.m_ScoreManager.AddToScore(m_iReceivedTapJoySparks, 1);
		Game.Instance.m_ScoreManager.SaveScore();
		CodeStage.AntiCheat.PlayerPrefsObscured.Save();
		
		Game.Instance.PlayButtonSound();
		m_TapjoyMessage.Text = "You got free sparks!";
		m_TapjoyLoadIcon.SetActive(false);
		
		yield return new WaitForSeconds(1.0f);
		
		Game.Instance.PlayBuySound();
		m_TapjoyReward.gameObject.SetActive(true);
		m_TapjoyReward.Text = string.Empty+m_iReceivedTapJoySparks;
		m_TapjoySpark.SetActive(true);
		EnableTapjoyButtons(true);
		m_UIManager.blockInput = false;
		// Clearing the stored amount stops a repeated response from granting the same sparks
		// twice.
		m_iReceivedTapJoySparks = 0;
	}
	
	public virtual void getSpendPointsResponseFailedEvent(string error)
	{
		DoGetSpendPointsResponseFailedEvent(error);
	}
	
	public virtual void DoGetSpendPointsResponseFailedEvent(string error)
	{
		Game.Instance.PlayErrorSound();
		m_TapjoyMessage.Text = "There was an error contacting the server.\nTry again by pressing Sync Rewards.";
		m_TapjoyLoadIcon.SetActive(false);
		EnableTapjoyButtons(true);
		m_UIManager.blockInput = false;
	}

	public virtual void OnTapjoyRetryClicked()
	{
		StartCoroutine_Auto(DoOnTapjoyRetryClicked());
	}

	public virtual IEnumerator DoOnTapjoyRetryClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;

		Game.Instance.DoButtonScaleBump(m_TapjoyRetryButton.gameObject, 1.0f);

		yield return new WaitForSeconds(ButtonWaitTime);
		
		// A retry only resets the screen to its loading state. The buttons are dimmed and the
		// reward display hidden until a points callback restores them.
		EnableTapjoyButtons(false);
		m_TapjoyMessage.Text = "Contacting Server...";
		m_TapjoyLoadIcon.SetActive(true);
		m_TapjoyReward.gameObject.SetActive(false);
		m_TapjoySpark.SetActive(false);
	}

	/// <summary>
	/// Only the alpha of the three button labels changes, 1.0 when enabled and 0.25 when not. Input
	/// itself is held off through m_UIManager.blockInput.
	/// </summary>
	public virtual void EnableTapjoyButtons(bool bEnabled)
	{
		float facAlpha;
		
		facAlpha = 1.0f;
		if(!bEnabled)
			facAlpha = 0.25f;
		
		Color newColor = m_TapjoyRetryButtonText.Color;
		newColor.a = facAlpha;
		m_TapjoyRetryButtonText.Color = newColor;
		
		facAlpha = 1.0f;
		if(!bEnabled)
			facAlpha = 0.25f;
		
		newColor = m_TapjoyBackButtonText.Color;
		newColor.a = facAlpha;
		m_TapjoyBackButtonText.Color = newColor;
		
		facAlpha = 1.0f;
		if(!bEnabled)
			facAlpha = 0.25f;
		
		newColor = m_TapjoyShowOfferWallButtonText.Color;
		newColor.a = facAlpha;
		m_TapjoyShowOfferWallButtonText.Color = newColor;
	}

	public virtual void OnTapjoyOfferWallClicked()
	{
		StartCoroutine_Auto(DoOnTapjoyOfferWallClicked());
	}

	public virtual IEnumerator DoOnTapjoyOfferWallClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_TapjoyShowOfferWallButton.gameObject, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		EnableTapjoyButtons(false);
		m_TapjoyMessage.Text = "Contacting Server...";
		m_TapjoyLoadIcon.SetActive(true);
		m_TapjoyReward.gameObject.SetActive(false);
		m_TapjoySpark.SetActive(false);
		
		// Marks that the free-sparks offer screen was opened. OnApplicationPause clears the flag
		// when the app resumes on this screen.
		m_bAccessedTapjoy = true;
	}

	public virtual void OnTapjoyBackClicked()
	{
		StartCoroutine_Auto(DoOnTapjoyBackClicked());
	}

	public virtual IEnumerator DoOnTapjoyBackClicked()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_TapjoyBackButton.gameObject, 1.0f);
		
		yield return new WaitForSeconds(ButtonWaitTime);
		
		m_eNextMenuState = MenuState.Shop;
		StartCoroutine_Auto(MoveMenuTapjoy(false));
	}

	public virtual void OnApplicationPause(bool pause)
	{
		// Unity calls this with pause false when the app resumes, and the flag is cleared only if
		// the free-sparks menu is showing at that moment.
		if(!pause
			&& m_eMenuState == MenuState.Tapjoy
			&& m_bAccessedTapjoy)
		{
			m_bAccessedTapjoy = false;
		}
	}

	public virtual void onPurchaseBundle1(bool succeed)
	{
		// The three bundle callbacks differ only in the amount: 100000, 500000 and 1500000 sparks.
		CompletePurchase(succeed, 100000);
	}

	public virtual void onPurchaseBundle2(bool succeed)
	{
		CompletePurchase(succeed, 500000);
	}

	public virtual void onPurchaseBundle3(bool succeed)
	{
		CompletePurchase(succeed, 1500000);
	}

	public virtual void itemDataRequestFailedEvent()
	{
		// Both failure callbacks reset the Amazon timer. CompletePurchase hides the server
		// message, which ends any running wait loop before it reaches 25 seconds.
		CompletePurchase(false, 0);
		m_fAmazonTimeOut = 0;
	}

	public virtual void purchaseFailedEvent(string reason)
	{
		MonoBehaviour.print("### purchaseFailedEvent "+reason);
		CompletePurchase(false, 0);
		m_fAmazonTimeOut = 0;
	}

	public virtual void CompletePurchase(bool succeed, int iPoints)
	{
		if(succeed)
		{
			Game.Instance.PlayBuySound();

			// Any successful bundle purchase also sets the ads-removed key and turns on doubled
			// sparks, whatever its size.
			Game.Instance.m_ScoreManager.AddToScore(iPoints, 1);
			
			m_ShopSparks.Text = string.Empty+Mathf.FloorToInt(Game.Instance.m_ScoreManager.GetScore());
			
			CodeStage.AntiCheat.PlayerPrefsObscured.SetInt(Game.AddsRemovedKey, 1);
			
			// The score and prefs are saved after the key is written, so both are stored together.
			Game.Instance.m_ScoreManager.SaveScore();
			CodeStage.AntiCheat.PlayerPrefsObscured.Save();
			
			// Turn OFF adds
			// Turn the addunion banner OFF
			Adunion4Unity.Instance.closeBannerAd();
			// Tell everything to check out the noAdds key and adjust ad positions accordingly
			UpdateAdPlacement();
			Game.Instance.EnableDoubledSparks();
		}
		else
		{
			Game.Instance.PlayErrorSound();
		}
		
		// This cleanup runs on success and on failure alike, undoing the dimming and input block
		// set when the bundle was clicked.
		m_ServerMessage.gameObject.SetActive(false);
		m_UIManager.blockInput = false;
		EnableShopButtons(true);
		
		// The result dialog opens last, after the shop is interactive again.
		if(succeed)
			ShowShopMessage("Success!", "Your purchase was successful, enjoy it!");
		else
			ShowShopMessage("No Purchase!", "The purchase has failed or was canceled. You were not charged.");
	}

	public virtual void UpdateAdPlacement()
	{
		//Everything that has ads needs to be aware of them.
		
		//Title if there are ads
		MainTitleDisplay.position = new Vector3(MainTitleDisplay.position.x, m_fMainTitlePosY, MainTitleDisplay.position.z);
		
		// While ads are shown, the title is lowered by the world height of 70 screen pixels on
		// phones or 100 on tablets. That height is found as the difference between two
		// ScreenToWorldPoint results at the near plane.
		if(!CodeStage.AntiCheat.PlayerPrefsObscured.HasKey(Game.AddsRemovedKey))
		{
			float posAdsBelow;
			if(!Game.Instance.IsOnTablet())
				posAdsBelow = 70;
			else
				posAdsBelow = 100;
				
			Vector3 vAdScale = m_Camera2D.ScreenToWorldPoint(new Vector3(0, posAdsBelow, m_Camera2D.nearClipPlane))
				- m_Camera2D.ScreenToWorldPoint(new Vector3(0, 0, m_Camera2D.nearClipPlane));
				
			// Abs keeps the shift downward whatever the sign of the camera's world-space y.
			float newPos = MainTitleDisplay.position.y - Mathf.Abs(vAdScale.y);
			
			MainTitleDisplay.position = new Vector3(MainTitleDisplay.position.x, newPos, MainTitleDisplay.position.z);
		}
	}

	public virtual void ShowShopMessage(string szTitle, string szMessage)
	{
		Game.Instance.PlayPaperSound();
		
		// Shows a dialog in front of the shop without changing the menu state; DoOnShopMessageOK
		// hides it again.
		m_ShopMessage.SetActive(true);
		m_ShopMessageTitle.Text = szTitle;
		m_ShopMessageMessage.Text = szMessage;
	}

	public virtual void OnShopMessageOK()
	{
		DoOnShopMessageOK();
	}
	
	public virtual void DoOnShopMessageOK()
	{
		Game.Instance.PlayButtonSound();
		Game.Instance.PlayPaperSound();
		m_ShopMessage.SetActive(false);
	}

	public virtual void OnGoBack()
	{
		//UIManager blocked so no input
		if(m_UIManager.blockInput)
			return;
		
		// Each menu state goes to its own back handler, and the main menu leaves by loading the
		// ChartboostOutro scene. The tutorial can be backed out of only after it has been seen
		// once, and states not listed here ignore the key.
		if(m_eMenuState == MenuState.MainMenu)
			Application.LoadLevel("ChartboostOutro");
		else if(m_eMenuState == MenuState.Armory)
			ExitArmory();
		else if(m_eMenuState == MenuState.SkillTree)
			ExitSkillButtonOnClick();
		else if(m_eMenuState == MenuState.Challenges)
			ExitChallengeButtonClick();
		else if(m_eMenuState == MenuState.Highscores)
			ExitHighScoreButtonOnClick();
		else if(m_eMenuState == MenuState.Options)
			ExitOptionCancelButtonClick();
		else if(m_eMenuState == MenuState.Play)
			OnBackDifficultyClicked();
		else if(m_eMenuState == MenuState.Shop)
			OnShopBackClicked();
		else if(m_eMenuState == MenuState.Credits)
			OnCreditsBack();
		else if(m_eMenuState == MenuState.Tapjoy)
			OnTapjoyBackClicked();
		else if(m_eMenuState == MenuState.Tutorial && CodeStage.AntiCheat.PlayerPrefsObscured.HasKey("SeenTutorial"))
			ExitTutorialButtonClick();
	}

	public virtual void EnableShopButtons(bool bEnabled)
	{
		int iIndex;
		
		// Every shop text and sprite gets alpha 1.0 when enabled and 0.25 when disabled; empty
		// arrays are simply skipped.
		for(iIndex = 0; iIndex < m_ShopTexts.Length; iIndex++)
		{
			SpriteText curText = m_ShopTexts[iIndex];
			
			float facAlpha = 1.0f;
			if(!bEnabled)
				facAlpha = 0.25f;
			
			Color newColor = curText.Color;
			newColor.a = facAlpha;
			curText.Color = newColor;
		}
		
		for(iIndex = 0; iIndex < m_ShopSprites.Length; iIndex++)
		{
			PackedSprite curSprite = m_ShopSprites[iIndex];
			
			float facAlpha = 1.0f;
			if(!bEnabled)
				facAlpha = 0.25f;
			
			Color newColor = curSprite.Color;
			newColor.a = facAlpha;
			curSprite.Color = newColor;
		}
		
		// Re-enabling restores full alpha to everything, so the daily-reward button is refreshed
		// afterwards to dim it again if the reward is not available.
		if(bEnabled)
			UpdateDailyRewardButton();
	}
}
