/*
 * Runs the end-of-run score dialog. ShowPostScore slides the panel in and shows the score, the
 * best score and, on a new record, a badge. From there the player can post the trimmed name and
 * score to the leaderboard, share or earn a reward on Facebook and Twitter, log out, or open a
 * store page. Each button runs a coroutine that blocks UI input, bumps the button, waits
 * MenuScript.ButtonWaitTime and then acts. Social flows keep the pending action in m_eSocialAction
 * so that login and reauthorization callbacks can resume it. Continuing plays the death screen in
 * reverse, and OnEvent chains that into an optional ad and then DialogOverEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CodeStage.AntiCheat;
using Prime31;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HSConfirmationDiaplay : DTMonoBehaviour
{
	/// <summary>
	/// Which social request is pending; login and reauthorization callbacks read it to choose
	/// between resuming a score post and a reward post.
	/// </summary>
	[Serializable]
	public enum SocialAction
	{
		PostScore,
		Like
	}

	/// <summary>
	/// Key under which the last posted name is stored in obscured prefs; OnEnable reads it back to
	/// prefill the name field.
	/// </summary>
	public static string PlayerNameKey = "PlayerName";
	public HSController m_HSController;
	public SpriteText m_ScoreText;
	public SpriteText m_BestScoreText;
	public UITextField m_NameText;
	public GameObject m_PostButton;
	public GameObject m_PostMessage;
	public GameObject m_ContinueButton;
	public GameObject m_NewBestScore;
	public GameObject m_TopScroll;
	public DeathScreen m_DeathScreen;
	public ChartBoostInGameAdd m_ChartBoostInGameAdd;
	public Transform VisibleObjects;
	[HideInInspector]
	public static string DialogOverEvent = "DialogOverEvent";
	[HideInInspector]
	public static string ConfirmEvent = "Confirm";
	[HideInInspector]
	public static string CancelEvent = "Cancel";
	[HideInInspector]
	public static string DeathScreenOverEvent = "DeathScreenOver";
	[HideInInspector]
	public static string AddsOverEvent = "AddsOverEvent";
	/// <summary>
	/// Minimum gap in seconds of Time.time between ads; with 300, an ad can show only once five
	/// minutes have passed since LastAddTime.
	/// </summary>
	public static float AddSpacing = 300f;
	/// <summary>
	/// Time.time of the last ad. Awake sets it, so the first ad cannot appear until AddSpacing
	/// seconds after this component wakes.
	/// </summary>
	private float LastAddTime;
	public UIManager m_UIManager;
	public SpriteText m_PostLabel;
	public GameObject m_PostFacebookButton;
	public GameObject m_PostTwitterButton;
	public SpriteText m_LikeLabel;
	public UIButton m_LikeFacebookButton;
	public UIButton m_LikeTwitterButton;
	public SpriteText m_LikeFacebookReward;
	public SpriteText m_LikeTwitterReward;
	public GameObject m_LogoutFacebookButton;
	public GameObject m_LogoutTwitterButton;
	public GameObject m_AppStoreButton;
	public GameObject m_GooglePlayButton;
	public GameObject m_AmazonButton;
	public GameObject m_MobileMessage;
	public GameObject m_MessageBox;
	public SpriteText m_MessageBoxText;
	public GameObject m_MessageBoxButton;
	public GameObject m_MessageBoxLoadIcon;
	private SocialAction m_eSocialAction;

	public virtual void Awake()
	{
		LastAddTime = Time.time;
	}

	public virtual void Start()
	{
		// The death screen's confirm, cancel and finished events and the ad's finished event all
		// arrive in OnEvent.
		m_DeathScreen.AddEventListener(ConfirmEvent, this);
		m_DeathScreen.AddEventListener(CancelEvent, this);
		m_DeathScreen.AddEventListener(DeathScreenOverEvent, this);
		m_ChartBoostInGameAdd.AddEventListener(AddsOverEvent, this);
		// Shrinks the whole dialog evenly when the top scroll is wider than 90% of the screen. For
		// example, a 12-unit scroll on a 10-unit screen gives fScale 9 / 12 = 0.75. Only x and y
		// are scaled.
		if (m_TopScroll.renderer.bounds.size.x > Game.Instance.m_fScreenWorldWidth * 0.9f)
		{
			float fScale = Game.Instance.m_fScreenWorldWidth * 0.9f / m_TopScroll.renderer.bounds.size.x;
			Vector3 localScale = transform.localScale;
			localScale.x = transform.localScale.x * fScale;
			localScale.y = transform.localScale.y * fScale;
			transform.localScale = localScale;
		}
		// The web player gets store links and a mobile message in place of the social buttons;
		// every other platform gets the reverse.
		bool bWebPlayer = Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer;
		m_PostLabel.gameObject.SetActive(!bWebPlayer);
		m_PostFacebookButton.SetActive(!bWebPlayer);
		m_PostTwitterButton.SetActive(!bWebPlayer);
		m_LikeLabel.gameObject.SetActive(!bWebPlayer);
		m_LikeFacebookButton.gameObject.SetActive(!bWebPlayer);
		m_LikeTwitterButton.gameObject.SetActive(!bWebPlayer);
		m_LogoutFacebookButton.SetActive(!bWebPlayer);
		m_LogoutTwitterButton.SetActive(!bWebPlayer);
		m_AppStoreButton.SetActive(bWebPlayer);
		m_GooglePlayButton.SetActive(bWebPlayer);
		m_AmazonButton.SetActive(bWebPlayer);
		m_MobileMessage.SetActive(bWebPlayer);
	}

	public virtual void OnEnable()
	{
		if (PlayerPrefsObscured.HasKey(PlayerNameKey))
		{
			m_NameText.Text = PlayerPrefsObscured.GetString(PlayerNameKey, string.Empty);
		}
		else
		{
			m_NameText.Text = string.Empty;
		}
	}

	/// <summary>
	/// Input stays blocked for the 0.3 s wait, which outlasts the 0.25 s slide-in, so no button
	/// works during the animation. The badge compares iScore with iStartBestScore, the best before
	/// this run, while the text shows iActualBestScore. For example, score 120 with a starting best
	/// of 100 shows the badge and a best of 120.
	/// </summary>
	public virtual IEnumerator ShowPostScore(int iScore, int iStartBestScore, int iActualBestScore)
	{
		m_UIManager.blockInput = true;
		HideMessageBox();
		UpdateLikeSection();
		// Adding the int to an empty string turns it into its text; DoPostScore and the social
		// posts later parse this text back.
		m_ScoreText.Text = RuntimeServices.op_Addition(string.Empty, iScore);
		m_BestScoreText.Text = RuntimeServices.op_Addition(string.Empty, iActualBestScore);
		// Only x is reset to center the panel; y is kept so that MoveFrom can start one screen
		// height below it.
		Vector3 position = transform.position;
		position.x = 0f;
		transform.position = position;
		gameObject.SetActive(true);
		m_PostButton.SetActive(true);
		m_PostMessage.SetActive(false);
		m_ContinueButton.SetActive(true);
		m_NewBestScore.SetActive(false);
		Game.Instance.PlayPaperSound();
		// MoveFrom places the object at y minus one screen height and animates it back to its
		// current position.
		iTween.MoveFrom(gameObject, iTween.Hash("y", transform.position.y - Game.Instance.m_fScreenWorldHeight, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(0.3f);
		m_UIManager.blockInput = false;
		if (iScore <= iStartBestScore)
		{
			yield break;
		}
		m_NewBestScore.SetActive(true);
		Game.Instance.PlayGongSound();
		// The scale is reset to 1 before ScaleFrom, so each show animates from 1.5 down to 1 and
		// not from a leftover scale.
		Vector3 localScale = m_NewBestScore.transform.localScale;
		localScale.x = 1f;
		localScale.y = 1f;
		m_NewBestScore.transform.localScale = localScale;
		iTween.ScaleFrom(m_NewBestScore, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
	}

	public virtual void ConfirmClick()
	{
		StartCoroutine_Auto(DoConfirmClick());
	}

	/// <summary>
	/// The name is checked twice: first to pick a click or error sound, then after the wait to
	/// decide whether to post. An empty or whitespace-only name just unblocks input; a valid name
	/// hands off to DoPostScore, which unblocks input when it ends.
	/// </summary>
	public virtual IEnumerator DoConfirmClick()
	{
		m_UIManager.blockInput = true;
		if (IsValidPlayerName(m_NameText.Text))
		{
			Game.Instance.PlayButtonSound();
		}
		else
		{
			Game.Instance.PlayErrorSound();
		}
		Game.Instance.DoButtonScaleBump(m_PostButton, 1f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		if (IsValidPlayerName(m_NameText.Text))
		{
			StartCoroutine_Auto(DoPostScore());
		}
		else
		{
			m_UIManager.blockInput = false;
		}
	}

	public virtual IEnumerator DoPostScore()
	{
		// The name is saved and posted trimmed. Any name with at least one non-whitespace
		// character is accepted.
		PlayerPrefsObscured.SetString(PlayerNameKey, GetWhiteStrippedName(m_NameText.Text));
		ShowMessageBox("Posting score to leaderboard...", false);
		// The score is read back from the on-screen text and truncated, so "120" is posted as 120,
		// together with the current game mode.
		m_HSController.postScore(GetWhiteStrippedName(m_NameText.Text), (int)UnityBuiltins.parseFloat(m_ScoreText.Text), Game.Instance.m_CurrentMode);
		// Yielding the WWW that postScore created waits until the request completes, success or
		// error.
		yield return m_HSController.m_www;
		Game.Instance.PlayPaperSound();
		HideMessageBox();
		// After an error the post button stays, so the player can retry. After a success it is
		// swapped for the posted message until ShowPostScore runs again.
		if (!string.IsNullOrEmpty(m_HSController.m_www.error))
		{
			Game.Instance.PlayErrorSound();
			yield return new WaitForSeconds(0.25f);
			ShowMessageBox("An error has occurred. You may try again.", true);
			m_UIManager.blockInput = false;
			yield break;
		}
		Game.Instance.PlayGongSound();
		m_PostButton.SetActive(false);
		m_PostMessage.SetActive(true);
		m_UIManager.blockInput = false;
	}

	public virtual void CancelClick()
	{
		StartCoroutine_Auto(DoCancelClick());
	}

	public virtual IEnumerator DoCancelClick()
	{
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump(m_ContinueButton, 1f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		DoCancel();
	}

	/// <summary>
	/// Sets the death screen to dispatch CancelEvent and starts its reverse run. It also fades the
	/// music and rain audio to zero over 0.8 s and turns the rain off; ReturnToGame later restores
	/// the music.
	/// </summary>
	public virtual void DoCancel()
	{
		m_DeathScreen.EventToDispatch = CancelEvent;
		m_DeathScreen.gameObject.SetActive(true);
		m_DeathScreen.StartReverseSlow();
		iTween.AudioTo(Game.Instance.MainAudioSource.gameObject, iTween.Hash("volume", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
		iTween.AudioTo(Game.Instance.m_WeatherManager.m_RainManager.m_RainAudioSource.gameObject, iTween.Hash("volume", 0, "time", 0.8f, "easetype", iTween.EaseType.linear));
		Game.Instance.m_WeatherManager.m_RainManager.SetActive(false);
	}

	public virtual string GetWhiteStrippedName(string PlayerName)
	{
		return PlayerName.Trim();
	}

	/// <summary>
	/// A name is valid when trimming leaves at least one character; "  ab " passes, "   " does not.
	/// </summary>
	public virtual bool IsValidPlayerName(string PlayerName)
	{
		string whiteStrippedName = GetWhiteStrippedName(PlayerName);
		return whiteStrippedName.Length > 0;
	}

	/// <summary>
	/// Every call first points the death screen's EventToDispatch at DeathScreenOverEvent. Confirm
	/// or Cancel then shows an ad if enough time has passed, or else returns straight to the game.
	/// The ad's finished event hides the ad and returns. DeathScreenOverEvent hides the death
	/// screen and forwards the event to this object's own listeners.
	/// </summary>
	public virtual void OnEvent(DTEvent @event)
	{
		m_DeathScreen.EventToDispatch = DeathScreenOverEvent;
		string name = @event.GetName();
		if (name == ConfirmEvent || name == CancelEvent)
		{
			// Example: last ad at 100 s, now 350 s gives 250 < 300, so there is no ad. At 400 s
			// the gap is 300, so an ad shows and LastAddTime becomes 400.
			if (Time.time - LastAddTime >= AddSpacing)
			{
				LastAddTime = Time.time;
				m_ChartBoostInGameAdd.gameObject.SetActive(true);
				m_ChartBoostInGameAdd.Activate();
			}
			else
			{
				ReturnToGame();
			}
		}
		else if (name == AddsOverEvent)
		{
			m_ChartBoostInGameAdd.gameObject.SetActive(false);
			ReturnToGame();
		}
		else if (name == DeathScreenOverEvent)
		{
			m_DeathScreen.gameObject.SetActive(false);
			DispatchEvent(DeathScreenOverEvent);
		}
	}

	/// <summary>
	/// Brings the music back to the saved volume over 0.25 s, using 0 when no key is stored, which
	/// undoes the fade in DoCancel.
	/// </summary>
	public virtual void ReturnToGame()
	{
		DispatchEvent(DialogOverEvent);
		m_DeathScreen.StartRegular();
		iTween.AudioTo(Game.Instance.MainAudioSource.gameObject, iTween.Hash("volume", PlayerPrefsObscured.GetFloat(Game.Instance.MusicVolumeKey, 0f), "time", 0.25f, "easetype", iTween.EaseType.linear));
	}

	public virtual void DisableVisibleObjects()
	{
		VisibleObjects.gameObject.SetActive(false);
	}

	public virtual void EnableVisibleObjects()
	{
		VisibleObjects.gameObject.SetActive(true);
	}

	public virtual void OnPostFacebook()
	{
		StartCoroutine_Auto(DoOnPostFacebook());
	}

	public virtual IEnumerator DoOnPostFacebook()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_PostFacebookButton, 0.6f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		StartCoroutine_Auto(DoPostScoreOnFacebook());
	}

	/// <summary>
	/// Records PostScore first so that a login round trip resumes the score post. With a valid
	/// session it posts, and OnFacebookPostHandler finishes the flow. Otherwise it starts a
	/// read-permission login; on success, facebookLogin requests publish permissions, and
	/// reauthorizationSucceededEvent reruns this coroutine.
	/// </summary>
	public virtual IEnumerator DoPostScoreOnFacebook()
	{
		m_eSocialAction = SocialAction.PostScore;
		ShowMessageBox("Posting score to facebook...", false);
		yield return new WaitForSeconds(0.5f);
		if (FacebookCombo.isSessionValid())
		{
			int iScore = (int)UnityBuiltins.parseFloat(m_ScoreText.Text);
			string message = RuntimeServices.op_Addition(RuntimeServices.op_Addition("I've killed ", iScore), " ninjas in Ninja Yubi! Try it out! It's awesome!");
			Facebook.instance.postMessageWithLinkAndLinkToImage(message, "https://www.facebook.com/NinjaYubi", "Ninja Yubi", "http://www.game-studio.example/ninjayubi/SocialPost.jpg", string.Empty, OnFacebookPostHandler);
		}
		else
		{
			// Both handlers remove themselves when either event fires, so each login attempt
			// subscribes afresh.
			FacebookManager.sessionOpenedEvent += facebookLogin;
			FacebookManager.loginFailedEvent += facebookLoginFailed;
			FacebookCombo.loginWithReadPermissions(new string[] { "email" });
		}
	}

	/// <summary>
	/// Plugin callback; the work runs as a coroutine because it needs waits.
	/// </summary>
	public virtual void OnFacebookPostHandler(string error, object result)
	{
		StartCoroutine_Auto(DoFacebookPostHandler(error, result));
	}

	/// <summary>
	/// Shared by score posts and reward posts, with m_eSocialAction choosing the success branch.
	/// Input is unblocked at the end after both error and success.
	/// </summary>
	public virtual IEnumerator DoFacebookPostHandler(string error, object result)
	{
		Game.Instance.PlayPaperSound();
		HideMessageBox();
		if (!string.IsNullOrEmpty(error))
		{
			Game.Instance.PlayErrorSound();
			yield return new WaitForSeconds(0.25f);
			ShowMessageBox("An error has occurred while posting on facebook.", true);
		}
		else
		{
			yield return new WaitForSeconds(0.25f);
			if (m_eSocialAction == SocialAction.Like)
			{
				// Writing GotFacebookLikeReward marks the reward as claimed. The score bonus is
				// saved straight away, and UpdateLikeSection then dims and disables the like
				// button because the key now exists.
				Game.Instance.PlayBuySound();
				PlayerPrefsObscured.SetInt("GotFacebookLikeReward", 1);
				Game.Instance.m_ScoreManager.AddToScore(2500f, 1);
				Game.Instance.m_ScoreManager.SaveScore();
				PlayerPrefsObscured.Save();
				UpdateLikeSection();
				ShowMessageBox("Your facebook wall has been successfully updated with a Ninja Yubi message. Thank you for spreading the word!", true);
			}
			else
			{
				ShowMessageBox("Your score was successfully posted on your facebook wall.", true);
			}
		}
		m_UIManager.blockInput = false;
	}

	public virtual void OnPostTwitter()
	{
		StartCoroutine_Auto(DoOnPostTwitter());
	}

	/// <summary>
	/// The message box and 0.5 s wait happen here, not in DoPostScoreOnTwitter. That way, when
	/// loginSucceeded reruns DoPostScoreOnTwitter, the box already on screen stays up and no second
	/// wait occurs.
	/// </summary>
	public virtual IEnumerator DoOnPostTwitter()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_PostTwitterButton, 0.6f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		ShowMessageBox("Posting score on twitter...", false);
		yield return new WaitForSeconds(0.5f);
		DoPostScoreOnTwitter();
	}

	/// <summary>
	/// When logged in, it subscribes to the request finish and fail events and posts a status
	/// update. Otherwise it subscribes to the login events and shows the login dialog, and
	/// loginSucceeded calls back into this method.
	/// </summary>
	public virtual void DoPostScoreOnTwitter()
	{
		m_eSocialAction = SocialAction.PostScore;
		if (TwitterCombo.isLoggedIn())
		{
			TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
			TwitterManager.requestDidFailEvent += requestDidFailEvent;
			int iScore = (int)UnityBuiltins.parseFloat(m_ScoreText.Text);
			string text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("I've killed ", iScore), " ninjas in Ninja Yubi! Try it out! It's awesome! http://www.game-studio.example/ninja-yubi.html");
			TwitterCombo.postStatusUpdate(text);
		}
		else
		{
			TwitterManager.loginSucceededEvent += loginSucceeded;
			TwitterManager.loginFailedEvent += loginFailed;
			TwitterCombo.showLoginDialog();
		}
	}

	public virtual void OnLikeFacebook()
	{
		StartCoroutine_Auto(DoOnLikeFacebook());
	}

	public virtual IEnumerator DoOnLikeFacebook()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_LikeFacebookButton.gameObject, 0.6f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		StartCoroutine_Auto(DoLikeOnFacebook());
	}

	/// <summary>
	/// Same flow as DoPostScoreOnFacebook, but it records Like, so a successful post grants the
	/// reward in DoFacebookPostHandler.
	/// </summary>
	public virtual IEnumerator DoLikeOnFacebook()
	{
		m_eSocialAction = SocialAction.Like;
		ShowMessageBox("Posting a Ninja Yubi message on your facebook wall...", false);
		yield return new WaitForSeconds(0.5f);
		if (FacebookCombo.isSessionValid())
		{
			string message = "I freaking love Ninja Yubi! Try it out! It's an awesome game!";
			Facebook.instance.postMessageWithLinkAndLinkToImage(message, "https://www.facebook.com/NinjaYubi", "Ninja Yubi", "http://www.game-studio.example/ninjayubi/SocialPost.jpg", string.Empty, OnFacebookPostHandler);
		}
		else
		{
			FacebookManager.sessionOpenedEvent += facebookLogin;
			FacebookManager.loginFailedEvent += facebookLoginFailed;
			FacebookCombo.loginWithReadPermissions(new string[] { "email" });
		}
	}

	public virtual void OnLikeTwitter()
	{
		StartCoroutine_Auto(DoOnLikeTwitter());
	}

	public virtual IEnumerator DoOnLikeTwitter()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_LikeTwitterButton.gameObject, 0.6f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		ShowMessageBox("Posting a Ninja Yubi message on your twitter...", false);
		yield return new WaitForSeconds(0.5f);
		DoLikeOnTwitter();
	}

	/// <summary>
	/// Twitter counterpart of DoLikeOnFacebook; recording Like routes success into the reward
	/// branch of DoRequestDidFinishEvent.
	/// </summary>
	public virtual void DoLikeOnTwitter()
	{
		m_eSocialAction = SocialAction.Like;
		if (TwitterCombo.isLoggedIn())
		{
			TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
			TwitterManager.requestDidFailEvent += requestDidFailEvent;
			string text = "I freaking love Ninja Yubi! Try it out! It's an awesome game! http://www.game-studio.example/ninja-yubi.html";
			TwitterCombo.postStatusUpdate(text);
		}
		else
		{
			TwitterManager.loginSucceededEvent += loginSucceeded;
			TwitterManager.loginFailedEvent += loginFailed;
			TwitterCombo.showLoginDialog();
		}
	}

	public virtual void OnLogoutFacebook()
	{
		StartCoroutine_Auto(DoOnLogoutFacebook());
	}

	/// <summary>
	/// Logs out after the button bump and unblocks input; no message box is shown.
	/// </summary>
	public virtual IEnumerator DoOnLogoutFacebook()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_LogoutFacebookButton, 1f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		FacebookCombo.logout();
		m_UIManager.blockInput = false;
	}

	public virtual void OnLogoutTwitter()
	{
		StartCoroutine_Auto(DoOnLogoutTwitter());
	}

	public virtual IEnumerator DoOnLogoutTwitter()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_LogoutTwitterButton, 1f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		TwitterCombo.logout();
		m_UIManager.blockInput = false;
	}

	/// <summary>
	/// Runs once the read-permission login opens a session. It removes both login handlers,
	/// subscribes to the reauthorization results, and requests publish permissions with an audience
	/// of only the player.
	/// </summary>
	public virtual void facebookLogin()
	{
		FacebookManager.sessionOpenedEvent -= facebookLogin;
		FacebookManager.loginFailedEvent -= facebookLoginFailed;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
		FacebookCombo.reauthorizeWithPublishPermissions(new string[] { "publish_actions", "publish_stream" }, FacebookSessionDefaultAudience.OnlyMe);
	}

	public virtual void facebookLoginFailed(P31Error error)
	{
		StartCoroutine_Auto(DoFacebookLoginFailed(error));
	}

	/// <summary>
	/// Removes both login handlers, replaces the progress box with an error box that has an OK
	/// button, and unblocks input so the player can try again.
	/// </summary>
	public virtual IEnumerator DoFacebookLoginFailed(P31Error error)
	{
		FacebookManager.sessionOpenedEvent -= facebookLogin;
		FacebookManager.loginFailedEvent -= facebookLoginFailed;
		Game.Instance.PlayPaperSound();
		HideMessageBox();
		Game.Instance.PlayErrorSound();
		yield return new WaitForSeconds(0.25f);
		ShowMessageBox("An error has occurred during the login process.", true);
		m_UIManager.blockInput = false;
	}

	/// <summary>
	/// Removes both reauthorization handlers, then reruns the post coroutine for the recorded
	/// action; that coroutine checks the session again before posting.
	/// </summary>
	public virtual void reauthorizationSucceededEvent()
	{
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
		if (m_eSocialAction == SocialAction.PostScore)
		{
			StartCoroutine_Auto(DoPostScoreOnFacebook());
		}
		else
		{
			StartCoroutine_Auto(DoLikeOnFacebook());
		}
	}

	public virtual void reauthorizationFailedEvent(P31Error error)
	{
		StartCoroutine_Auto(DoReauthorizationFailedEvent(error));
	}

	/// <summary>
	/// Error counterpart of reauthorizationSucceededEvent: it unsubscribes, shows an error box and
	/// unblocks input.
	/// </summary>
	public virtual IEnumerator DoReauthorizationFailedEvent(P31Error error)
	{
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
		Game.Instance.PlayPaperSound();
		HideMessageBox();
		Game.Instance.PlayErrorSound();
		yield return new WaitForSeconds(0.25f);
		ShowMessageBox("An error has occurred during the authorization process.", true);
		m_UIManager.blockInput = false;
	}

	public virtual void requestDidFailEvent(string error)
	{
		StartCoroutine_Auto(DoRequestDidFailEvent(error));
	}

	/// <summary>
	/// Twitter post failure: it removes both request handlers so the next post subscribes fresh,
	/// shows an error box and unblocks input.
	/// </summary>
	public virtual IEnumerator DoRequestDidFailEvent(string error)
	{
		TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
		TwitterManager.requestDidFailEvent -= requestDidFailEvent;
		Game.Instance.PlayPaperSound();
		HideMessageBox();
		Game.Instance.PlayErrorSound();
		yield return new WaitForSeconds(0.25f);
		ShowMessageBox("An error has occurred while posting on twitter.", true);
		m_UIManager.blockInput = false;
	}

	public virtual void requestDidFinishEvent(object result)
	{
		StartCoroutine_Auto(DoRequestDidFinishEvent(result));
	}

	/// <summary>
	/// Mirrors DoFacebookPostHandler. A Like success writes GotTwitterLikeReward, adds and saves
	/// the bonus, and refreshes the like section; a score post only shows a message.
	/// </summary>
	public virtual IEnumerator DoRequestDidFinishEvent(object result)
	{
		TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
		TwitterManager.requestDidFailEvent -= requestDidFailEvent;
		Game.Instance.PlayPaperSound();
		HideMessageBox();
		yield return new WaitForSeconds(0.25f);
		if (m_eSocialAction == SocialAction.Like)
		{
			Game.Instance.PlayBuySound();
			PlayerPrefsObscured.SetInt("GotTwitterLikeReward", 1);
			Game.Instance.m_ScoreManager.AddToScore(2500f, 1);
			Game.Instance.m_ScoreManager.SaveScore();
			PlayerPrefsObscured.Save();
			UpdateLikeSection();
			ShowMessageBox("Your twitter has been successfully updated with a Ninja Yubi message. Thank you for spreading the word!", true);
		}
		else
		{
			ShowMessageBox("Your score was successfully posted on your twitter.", true);
		}
		m_UIManager.blockInput = false;
	}

	/// <summary>
	/// Removes the login handlers, then calls the pending Twitter action directly, which checks the
	/// login state again.
	/// </summary>
	public virtual void loginSucceeded(string username)
	{
		TwitterManager.loginSucceededEvent -= loginSucceeded;
		TwitterManager.loginFailedEvent -= loginFailed;
		if (m_eSocialAction == SocialAction.PostScore)
		{
			DoPostScoreOnTwitter();
		}
		else
		{
			DoLikeOnTwitter();
		}
	}

	public virtual void loginFailed(string error)
	{
		StartCoroutine_Auto(DoLoginFailed(error));
	}

	/// <summary>
	/// Same cleanup and error display as DoFacebookLoginFailed, but for the Twitter login events.
	/// </summary>
	public virtual IEnumerator DoLoginFailed(string error)
	{
		TwitterManager.loginSucceededEvent -= loginSucceeded;
		TwitterManager.loginFailedEvent -= loginFailed;
		Game.Instance.PlayPaperSound();
		HideMessageBox();
		Game.Instance.PlayErrorSound();
		yield return new WaitForSeconds(0.25f);
		ShowMessageBox("An error has occurred during the login process.", true);
		m_UIManager.blockInput = false;
	}

	/// <summary>
	/// With bOKButton true the box shows a dismissable result with an OK button; with false it
	/// shows the loading icon while a request is pending.
	/// </summary>
	public virtual void ShowMessageBox(string szText, bool bOKButton)
	{
		Game.Instance.PlayPaperSound();
		m_MessageBox.SetActive(true);
		m_MessageBoxText.Text = szText;
		m_MessageBoxButton.SetActive(bOKButton);
		m_MessageBoxLoadIcon.SetActive(!bOKButton);
	}

	public virtual void HideMessageBox()
	{
		m_MessageBox.SetActive(false);
	}

	public virtual void OnCloseMessage()
	{
		StartCoroutine_Auto(DoOnCloseMessage());
	}

	/// <summary>
	/// Runs when the OK button is pressed: it hides the box after the bump and unblocks input,
	/// which ends a social flow's error or success message.
	/// </summary>
	public virtual IEnumerator DoOnCloseMessage()
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump(m_MessageBoxButton, 1f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		Game.Instance.PlayPaperSound();
		HideMessageBox();
		m_UIManager.blockInput = false;
	}

	/// <summary>
	/// Each reward stays open until its key exists in obscured prefs, whatever value the key holds.
	/// A claimed reward gets alpha 0.25 and a disabled button, an open one alpha 1. The shared
	/// label dims only when both are claimed. For example, with Facebook claimed and Twitter open,
	/// the Facebook button and reward text are 0.25, while the Twitter ones and the label stay 1.
	/// </summary>
	public virtual void UpdateLikeSection()
	{
		bool bFacebookRewardOpen = !PlayerPrefsObscured.HasKey("GotFacebookLikeReward");
		bool bTwitterRewardOpen = !PlayerPrefsObscured.HasKey("GotTwitterLikeReward");
		Color color = m_LikeFacebookButton.Color;
		color.a = (!bFacebookRewardOpen) ? 0.25f : 1f;
		m_LikeFacebookButton.Color = color;
		color = m_LikeFacebookReward.Color;
		color.a = (!bFacebookRewardOpen) ? 0.25f : 1f;
		m_LikeFacebookReward.Color = color;
		color = m_LikeTwitterButton.Color;
		color.a = (!bTwitterRewardOpen) ? 0.25f : 1f;
		m_LikeTwitterButton.Color = color;
		color = m_LikeTwitterReward.Color;
		color.a = (!bTwitterRewardOpen) ? 0.25f : 1f;
		m_LikeTwitterReward.Color = color;
		color = m_LikeLabel.Color;
		color.a = (!bFacebookRewardOpen && !bTwitterRewardOpen) ? 0.25f : 1f;
		m_LikeLabel.Color = color;
		m_LikeFacebookButton.controlIsEnabled = bFacebookRewardOpen;
		m_LikeTwitterButton.controlIsEnabled = bTwitterRewardOpen;
	}

	public virtual void OnAppStore()
	{
		StartCoroutine_Auto(DoOnAppStore());
	}

	/// <summary>
	/// Start shows this button only in the web player. It opens the store page after the bump and
	/// unblocks input right away, without waiting for the page to load.
	/// </summary>
	public virtual IEnumerator DoOnAppStore()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_AppStoreButton, 0.54f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		Application.OpenURL("https://itunes.apple.com/us/app/ninja-yubi/id795920126");
		m_UIManager.blockInput = false;
	}

	public virtual void OnGooglePlay()
	{
		StartCoroutine_Auto(DoOnGooglePlay());
	}

	public virtual IEnumerator DoOnGooglePlay()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_GooglePlayButton, 0.54f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.alvotorproductions.ninjayubi");
		m_UIManager.blockInput = false;
	}

	public virtual void OnAmazon()
	{
		StartCoroutine_Auto(DoOnAmazon());
	}

	public virtual IEnumerator DoOnAmazon()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		Game.Instance.DoButtonScaleBump(m_AmazonButton, 0.54f);
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		Application.OpenURL("http://www.amazon.ca/AlvoTor-Productions-Ninja-Yubi/dp/B00HP51EW6");
		m_UIManager.blockInput = false;
	}
}
