/*
 * Runs the menu's purchase hooks and the slide-in and slide-out moves of its sub-panels. Update
 * counts down a pending-purchase timer and reports a failed purchase when it runs out. The
 * billing-support callbacks either request product data for the bundle IDs or hide the three
 * bundle buttons. Each toggle coroutine plays a sound, places its panel one screen width (1.5 for
 * the skill tree) to the right, tweens it by that distance over 0.25 s, waits the same 0.25 s and
 * then calls OnMenuMoveDone. The armory coroutines block input, wait ButtonWaitTime, set
 * m_eNextMenuState and only then start the menu move.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public partial class MenuScript : DTMonoBehaviour
{
	public virtual void Update()
	{
		// The timer only runs while positive, so zero or below means nothing is pending. Example:
		// starting at 0.5 with 0.2 s frames it reads 0.3, then 0.1, then -0.1, and fires on the
		// third frame.
		if (m_fAmazonTimeOut > 0)
		{
			m_fAmazonTimeOut -= Time.deltaTime;
			if (m_fAmazonTimeOut <= 0)
			{
				// Reports the purchase as failed. Because the timer is no longer positive, the
				// countdown stops here.
				CompletePurchase(false, 0);
			}
		}
	}
	public virtual void OnBillingSupportedEvent()
	{
		print("OnBillingSupportedEvent");
		// Both lists hold mediumbundlenew and bigbundlenew. The results arrive later through
		// requestProductDataHandler, not as a return value.
		string[] productArray={"smallbundlenew","mediumbundlenew","bigbundlenew"};
		string[] subscriptionArray={"boostbundlenew","mediumbundlenew","bigbundlenew"};
		
		IAP.requestProductData( productArray,subscriptionArray, new System.Action<List<IAPProduct>>(requestProductDataHandler) );
	}
	public virtual void OnBillingNotSupportedEvent(string szError)
	{
		print("OnBillingNotSupportedEvent: " + szError);
		// Hides all three bundle buttons when billing is unavailable.
		EnableIAPs(false);
	}
	public virtual void EnableIAPs(bool bEnable)
	{
		m_ShopBundle1Button.SetActive(bEnable);
		m_ShopBundle2Button.SetActive(bEnable);
		m_ShopBundle3Button.SetActive(bEnable);
	}
	public IEnumerator ArmoryButtonAnim ()
	{
		// Input is blocked before the delay so no other button acts during the bump. Nothing in
		// this coroutine unblocks it again.
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_ArmoryButton, 1 );
		yield return new WaitForSeconds( ButtonWaitTime );
		// The next state is set before the move is started.
		m_eNextMenuState = MenuState.Armory;
		MoveMainMenu(false);
	}
	public IEnumerator ExitArmoryButtonAnim ()
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump( m_ExitArmoryButton, 0.32504f );
		yield return new WaitForSeconds( ButtonWaitTime );
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine(MoveArmory(false));
	}
	public IEnumerator ToggleSkillTree (bool bShow)
	{
		Game.Instance.PlaySkillTreeSound();
		if( bShow )
		{
			MenuSkillScroll.gameObject.SetActive(true);
			// The panel starts at local x = 1.5 × screen width, and MoveBy then shifts it by the
			// negative of that. With a width of 10 it goes from 15 to 0.
			float fX = Game.Instance.m_fScreenWorldWidth * 1.5f;
			Vector3 vLocalPosition = MenuSkillScroll.localPosition;
			vLocalPosition.x = fX;
			MenuSkillScroll.localPosition = vLocalPosition;
			
			SkillDisplay.m_SkillDescriptionDisplay.gameObject.SetActive(true);
			float fDescX = Game.Instance.m_fScreenWorldWidth * 1.5f;
			Vector3 vDescLocalPosition = SkillDisplay.m_SkillDescriptionDisplay.transform.localPosition;
			vDescLocalPosition.x = fDescX;
			SkillDisplay.m_SkillDescriptionDisplay.transform.localPosition = vDescLocalPosition;
			
			// Refreshes the tree's content before it slides into view.
			UpdateSkillTree();
			iTween.MoveBy(MenuSkillScroll.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth * 1.5f, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			iTween.MoveBy(SkillDisplay.m_SkillDescriptionDisplay.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth * 1.5f, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			// The wait matches the tween time, so the spark displays appear only once the scroll
			// has arrived.
			yield return new WaitForSeconds( 0.25f );
			SparkDisplay.gameObject.SetActive(true);
			SparkCountDisplay.gameObject.SetActive(true);
			// Outside the in-game skill tree, the spark count snaps to the menu anchor's world y.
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
			// When heading into the game, the spark displays stay visible.
			if (m_eNextMenuState != MenuState.InGame)
			{
				SparkDisplay.gameObject.SetActive(false);
				SparkCountDisplay.gameObject.SetActive(false);
			}
			// Hiding moves the panel by +1.5 widths relative to where it is. It ends off-screen
			// only if it starts at x 0.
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
			// Progress is filled in before the displays are shown and slid in.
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
			// The displays are hidden only after the slide-out finishes.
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
			// The list and high score are prepared before the panel slides in.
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
			// The score count is snapped to the same anchor y as on show, so both paths leave it
			// in one place.
			float fY = ScoreCountDisplayMenuPoint.position.y;
			Vector3 vLocalPosition2 = ScoreCountDisplay.position;
			vLocalPosition2.y = fY;
			ScoreCountDisplay.position = vLocalPosition2;
			iTween.MoveBy(m_HSDisplay.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad ) );
			yield return new WaitForSeconds( 0.25f );
			// The list is emptied only once the panel is off-screen.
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
			// Init runs on every show, not just the first.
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
		// Unlike the other toggles, both branches share this wait. When hidden, the options panel
		// is moved away but never deactivated.
		yield return new WaitForSeconds( 0.25f );
		OnMenuMoveDone();
	}
}
