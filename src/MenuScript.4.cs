using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public partial class MenuScript : DTMonoBehaviour
{
	public override void Update()
	{
		// The countdown runs only while the value is positive. When it crosses zero, the purchase
		// is completed as failed exactly once, because the value then stays at or below zero.
		if (m_fAmazonTimeOut > 0)
		{
			m_fAmazonTimeOut -= Time.deltaTime;
			if (m_fAmazonTimeOut <= 0)
			{
				CompletePurchase(false, 0);
			}
		}
	}
	public override void OnBillingSupportedEvent()
	{
		print("OnBillingSupportedEvent");
		string[] productArray={"smallbundlenew","mediumbundlenew","bigbundlenew"};
		string[] subscriptionArray={"boostbundlenew","mediumbundlenew","bigbundlenew"};
		
		// The results arrive asynchronously in requestProductDataHandler.
		IAP.requestProductData( productArray,subscriptionArray, new System.Action<List<IAPProduct>>(requestProductDataHandler) );
	}
	public override void OnBillingNotSupportedEvent(string szError)
	{
		print("OnBillingNotSupportedEvent: " + szError);
		// Without billing the bundle buttons are hidden. A timeout reaches the same outcome
		// through CompletePurchase.
		EnableIAPs(false);
	}
	public override void EnableIAPs(bool bEnable)
	{
		m_ShopBundle1Button.SetActive(bEnable);
		m_ShopBundle2Button.SetActive(bEnable);
		m_ShopBundle3Button.SetActive(bEnable);
	}
	public IEnumerator ArmoryButtonAnim ()
	{
		// Input is blocked before the button bump and wait, so a second tap cannot start another
		// transition.
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_ArmoryButton, 1 );
		yield return new WaitForSeconds( ButtonWaitTime );
		m_eNextMenuState = MenuState.Armory;
		MoveMainMenu(false);
	}
	public IEnumerator ExitArmoryButtonAnim ()
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		// This scale factor differs from the main armory button, which uses 1.
		Game.Instance.DoButtonScaleBump( m_ExitArmoryButton, 0.32504f );
		yield return new WaitForSeconds( ButtonWaitTime );
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine(MoveArmory(false));
	}
	public IEnumerator MoveMainMenu (bool bShow, bool bSlideTopPanel = false)
	{
		Game.Instance.PlayMainMenuSound();
		if( bShow )
		{
			iTween.MoveBy(m_MainMenuRight, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			// The top panel is moved back only if the last hide moved it, which keeps it from
			// being pushed off screen by a show with no matching hide.
			if (m_bMainMenuTopPanelMoved)
			{
				iTween.MoveBy(m_MainMenuTop, iTween.Hash("y", -Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			}
		}
		else
		{
			iTween.MoveBy(m_MainMenuRight, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			// Records whether the top panel slid out, so a later show slides it back only when it
			// actually moved.
			m_bMainMenuTopPanelMoved = bSlideTopPanel;
			if (bSlideTopPanel)
			{
				iTween.MoveBy(m_MainMenuTop, iTween.Hash("y", Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			}
		}
		// The wait equals the 0.25 second tween time, so OnMenuMoveDone runs after the motion
		// ends. Changing one without the other makes the callback fire early or late.
		yield return new WaitForSeconds( 0.25f );
		OnMenuMoveDone();
	}
	public IEnumerator MoveSkillTree (bool bShow)
	{
		Game.Instance.PlayMainMenuSound();
		if( bShow )
		{
			iTween.MoveBy(BackToMenuButton.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			// The score display slides only while it is active. Show and hide apply the same
			// check, so their offsets cancel only if its active state is the same on both calls.
			if (ScoreCountDisplay.gameObject.activeSelf) iTween.MoveBy(ScoreCountDisplay.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
			// The in-game skill tree flag is cleared only after the slide finishes, so code
			// reading it during the animation still sees the in-game state.
			GlyphManager.Instance.OnSkillTreeOut();
			m_bIsInInGameSkillTree = false;
		}
		else
		{
			iTween.MoveBy(BackToMenuButton.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			if (ScoreCountDisplay.gameObject.activeSelf) iTween.MoveBy(ScoreCountDisplay.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
		}
		OnMenuMoveDone();
	}
	public IEnumerator MoveArmory (bool bShow)
	{
		Game.Instance.PlayArmorySound();
		if (bShow)
		{
			ActivateMenuDisplay();
			iTween.MoveTo( m_Camera.gameObject, iTween.Hash( "position", m_ArmoryCameraPoint.position, "time", 0.25f,  "easetype", iTween.EaseType.easeInOutQuad ) );
			Armory.gameObject.SetActive(true);
			// The panel is placed one screen width right of its stored base position so the slide
			// below ends on the base. For example, with base 0 and width 10, it starts at 10 and
			// ends at 0.
			float fX = GetDynamicUIObject(Armory.gameObject).m_fBaseLocalPosition + Game.Instance.m_fScreenWorldWidth;
			Vector3 vLocalPosition = Armory.localPosition;
			vLocalPosition.x = fX;
			Armory.localPosition = vLocalPosition;
			iTween.MoveBy(Armory.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
			SparkDisplay.gameObject.SetActive(true);
			SparkCountDisplay.gameObject.SetActive(true);
			// After the slide, the spark counter is aligned vertically with the menu anchor. Only
			// y changes, and x keeps its current value.
			float fY = MenuSparkDisplayPoint.position.y;
			Vector3 vLocalPosition2 = SparkCountDisplay.position;
			vLocalPosition2.y = fY;
			SparkCountDisplay.position = vLocalPosition2;
		}
		else
		{
			SparkDisplay.gameObject.SetActive(false);
			SparkCountDisplay.gameObject.SetActive(false);
			iTween.MoveTo( m_Camera.gameObject, iTween.Hash( "position", Game.Instance.MenuCameraPosition, "time", 0.25f,  "easetype", iTween.EaseType.easeInOutQuad ) );
			iTween.MoveBy(Armory.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
		}
		OnMenuMoveDone();
	}
	public IEnumerator ToggleSkillTree (bool bShow)
	{
		Game.Instance.PlaySkillTreeSound();
		if( bShow )
		{
			MenuSkillScroll.gameObject.SetActive(true);
			// The scroll starts 1.5 screen widths to the right, and the slide below moves it back
			// by the same amount. For example, with width 10 it starts at x 15 and ends at x 0, so
			// it is fully off screen before appearing.
			float fX = Game.Instance.m_fScreenWorldWidth * 1.5f;
			Vector3 vLocalPosition = MenuSkillScroll.localPosition;
			vLocalPosition.x = fX;
			MenuSkillScroll.localPosition = vLocalPosition;
			
			SkillDisplay.m_SkillDescriptionDisplay.gameObject.SetActive(true);
			float fDescX = Game.Instance.m_fScreenWorldWidth * 1.5f;
			Vector3 vDescLocalPosition = SkillDisplay.m_SkillDescriptionDisplay.transform.localPosition;
			vDescLocalPosition.x = fDescX;
			SkillDisplay.m_SkillDescriptionDisplay.transform.localPosition = vDescLocalPosition;
			
			UpdateSkillTree();
			iTween.MoveBy(MenuSkillScroll.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth * 1.5f, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			iTween.MoveBy(SkillDisplay.m_SkillDescriptionDisplay.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth * 1.5f, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
			SparkDisplay.gameObject.SetActive(true);
			SparkCountDisplay.gameObject.SetActive(true);
			// Inside the game skill tree the spark counter keeps its in-game height, and only the
			// menu version is snapped to the menu point.
			if (!m_bIsInInGameSkillTree)
			{
				float fY = MenuSparkDisplayPoint.position.y;
				Vector3 vLocalPosition2 = SparkCountDisplay.position;
				vLocalPosition2.y = fY;
				SparkCountDisplay.position = vLocalPosition2;
			}
		}
		else
		{
			// The spark displays stay visible when leaving for the game, so only menu exits hide
			// them.
			if (m_eNextMenuState != MenuState.InGame)
			{
				SparkDisplay.gameObject.SetActive(false);
				SparkCountDisplay.gameObject.SetActive(false);
			}
			iTween.MoveBy(MenuSkillScroll.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth * 1.5f, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			iTween.MoveBy(SkillDisplay.m_SkillDescriptionDisplay.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth * 1.5f, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
		}
		OnMenuMoveDone();
	}
	public IEnumerator ToggleChallengeDisplay (bool bShow)
	{
		Game.Instance.PlayPaperSound();
		if( bShow )
		{
			ChallengeManager.Instance.SetChallengeDisplaysProgress();
			ChallengeManager.Instance.ShowDisplays();
			float fX = Game.Instance.m_fScreenWorldWidth;
			Vector3 vLocalPosition = ChallengeManager.Instance.transform.localPosition;
			vLocalPosition.x = fX;
			ChallengeManager.Instance.transform.localPosition = vLocalPosition;
			iTween.MoveBy(ChallengeManager.Instance.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
		}
		else
		{
			iTween.MoveBy(ChallengeManager.Instance.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
			// The displays are hidden after the slide, so they stay visible while leaving the
			// screen.
			ChallengeManager.Instance.HideDisplays();
		}
		OnMenuMoveDone();
	}
	public IEnumerator ToggleHighScoreDisplay (bool bShow)
	{
		Game.Instance.PlayPaperSound();
		if( bShow )
		{
			m_HSDisplay.gameObject.SetActive(true);
			m_HSDisplay.FillScrollList();
			Game.Instance.m_ScoreManager.InitHighScore();
			float fX = Game.Instance.m_fScreenWorldWidth;
			Vector3 vLocalPosition = m_HSDisplay.transform.localPosition;
			vLocalPosition.x = fX;
			m_HSDisplay.transform.localPosition = vLocalPosition;
			iTween.MoveBy(m_HSDisplay.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
			ScoreDisplay.gameObject.SetActive(true);
			ScoreCountDisplay.gameObject.SetActive(true);
			float fY = ScoreCountDisplayMenuPoint.position.y;
			Vector3 vLocalPosition2 = ScoreCountDisplay.position;
			vLocalPosition2.y = fY;
			ScoreCountDisplay.position = vLocalPosition2;
		}
		else
		{
			m_HSDisplay.Cancel();
			ScoreDisplay.gameObject.SetActive(false);
			ScoreCountDisplay.gameObject.SetActive(false);
			// The counter is reset to the menu height even while hiding, so the next show starts
			// from the same place.
			float fY = ScoreCountDisplayMenuPoint.position.y;
			Vector3 vLocalPosition2 = ScoreCountDisplay.position;
			vLocalPosition2.y = fY;
			ScoreCountDisplay.position = vLocalPosition2;
			iTween.MoveBy(m_HSDisplay.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
			// The list is emptied after the slide so the entries do not vanish mid-animation. It
			// is refilled on the next show.
			m_HSDisplay.EmptyScrollList();
		}
		OnMenuMoveDone();
	}
	public IEnumerator ToggleOptionsDisplay (bool bShow)
	{
		Game.Instance.PlayPaperSound();
		if (bShow)
		{
			m_OptionsManager.gameObject.SetActive(true);
			m_OptionsManager.Init();
			float fX = Game.Instance.m_fScreenWorldWidth;
			Vector3 vLocalPosition = m_OptionsManager.transform.localPosition;
			vLocalPosition.x = fX;
			m_OptionsManager.transform.localPosition = vLocalPosition;
			iTween.MoveBy(m_OptionsManager.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
		}
		else
		{
			iTween.MoveBy(m_OptionsManager.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
		}
		yield return new WaitForSeconds( 0.25f );
		OnMenuMoveDone();
	}
}
