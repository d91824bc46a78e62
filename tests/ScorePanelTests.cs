/*
 * Tests the score panel that appears after a round. The constructor opens it with the arguments
 * 120 100 120, so m_ScoreText and m_BestScoreText both show 120. The tests cover posting a name to
 * the shared leaderboard server, server errors, the continue path with its death screen and timed
 * ad, and social posts and likes. Likes pay sparks once, and that is kept in the prefs. Store
 * links work only on the web player.
 */
using System;
using CodeStage.AntiCheat;
using Leaderboard;
using UnityEngine;
using Xunit;

public class ScorePanelTests : SceneTest
{
	public ScorePanelTests()
	{
		Run("HSConfirmationDiaplay.ShowPostScore 120 100 120");
	}

	[Fact]
	public void TheScoreShowsWithTheNewBestOnlyWhenItBeatsTheOldOne()
	{
		// Showing the panel again with 100 as the first number keeps the score at 100 but hides
		// the new-best mark, because 100 does not beat the best.
		Assert.Equal("120", Text("m_ScoreText"));
		Assert.Equal("120", Text("m_BestScoreText"));
		Assert.True(Shown("m_NewBestScore"));
		Assert.True(Shown("m_PostButton"));
		Assert.False(Scene.ScorePanel.m_UIManager.blockInput);
		Run("HSConfirmationDiaplay.ShowPostScore 100 100 120");
		Assert.False(Shown("m_NewBestScore"));
		Assert.Equal("100", Text("m_ScoreText"));
	}

	[Fact]
	public void APostedScoreIsListedInTheHighscores()
	{
		// The server is shared by every test in the process, so a random suffix keeps this entry
		// apart from others. It is typed with spaces around it, and the saved name is the trimmed
		// one.
		string name = "Ann" + Guid.NewGuid().ToString("N").Substring(0, 6);
		Run("set HSConfirmationDiaplay.m_NameText.Text  " + name + " ", "HSConfirmationDiaplay.ConfirmClick");
		Assert.False(Shown("m_PostButton"));
		Assert.True(Shown("m_PostMessage"));
		Assert.False(Shown("m_MessageBox"));
		Assert.Equal(name, PlayerPrefsObscured.GetString(HSConfirmationDiaplay.PlayerNameKey, null));
		string said = Run("MenuScript.HighScoreButtonOnClick");
		// The posted entry shows in the list with score 120 and loading has ended. Switching the
		// highscores to Normal no longer shows it, so it was posted under the current difficulty
		// only.
		Assert.Contains(". " + name + " 120\"", said);
		Assert.False(Scene.Menu.m_HSDisplay.m_Loading);
		Assert.DoesNotContain(name, Run("MenuScript.HighscoresDifficultyButtonClick"));
	}

	[Fact]
	public void ABlankNameIsRefused()
	{
		// An empty name plays the error sound and posts nothing. It keeps the post button, leaves
		// input free and saves no name.
		string said = Run("set HSConfirmationDiaplay.m_NameText.Text  ", "HSConfirmationDiaplay.ConfirmClick");
		Assert.Contains("sound m_ErrorAudioSource", said);
		Assert.DoesNotContain("Posting", said);
		Assert.True(Shown("m_PostButton"));
		Assert.False(Scene.ScorePanel.m_UIManager.blockInput);
		Assert.False(PlayerPrefsObscured.HasKey(HSConfirmationDiaplay.PlayerNameKey));
	}

	[Fact]
	public void AServerErrorIsShownAndThePostCanBeTriedAgain()
	{
		// A server that is started and then stopped gives a URL that nothing answers.
		LeaderboardServer stopped = new LeaderboardServer();
		stopped.Start();
		stopped.Stop();
		Scene.ScorePanel.m_HSController.m_ServerURL = stopped.Url;
		Run("set HSConfirmationDiaplay.m_NameText.Text Bob", "HSConfirmationDiaplay.ConfirmClick");
		Assert.Equal("An error has occurred. You may try again.", Text("m_MessageBoxText"));
		Assert.True(Shown("m_MessageBoxButton"));
		Assert.True(Shown("m_PostButton"));
		Assert.False(Scene.ScorePanel.m_UIManager.blockInput);
		Run("HSConfirmationDiaplay.OnCloseMessage");
		Assert.False(Shown("m_MessageBox"));
		Assert.False(Scene.ScorePanel.m_UIManager.blockInput);
	}

	[Fact]
	public void ContinueRunsTheDeathScreenAndShowsAnAdOnlyEveryThreeHundredSeconds()
	{
		// After 250 seconds, continue shows no ad. The death screen runs and ends, and the music
		// is left at 0.
		string said = Run("wait 250", "HSConfirmationDiaplay.CancelClick");
		Assert.DoesNotContain("ad in-game shown", said);
		Assert.Contains("m_DeathScreen: shown", said);
		Assert.False(Shown("m_DeathScreen"));
		Assert.Equal(0, Scene.Game.MainAudioSource.volume);

		Assert.False(Shown("m_HSConfirmationDiaplay"));
		// Another 60 seconds makes 310 in all. That passes 300, so the ad is shown and the death
		// screen waits until the ad is closed. A continue right after shows no ad, because the
		// count restarted.
		said = Run("wait 60", "HSConfirmationDiaplay.ShowPostScore 120 100 120", "HSConfirmationDiaplay.CancelClick");
		Assert.Contains("ad in-game shown", said);
		Assert.True(Shown("m_ChartBoostInGameAdd"));
		Assert.True(Shown("m_DeathScreen"));
		Run("ChartBoostInGameAdd.Close");
		Assert.False(Shown("m_ChartBoostInGameAdd"));
		Assert.False(Shown("m_DeathScreen"));

		Assert.DoesNotContain("ad in-game shown", Run("HSConfirmationDiaplay.ShowPostScore 120 100 120", "HSConfirmationDiaplay.CancelClick"));
	}

	[Fact]
	public void PostingOnFacebookLogsInFirstAndTellsOfFailures()
	{
		// A first Facebook post logs in and posts the score message without paying sparks. After
		// logout with failing requests, the login error is shown and input is left free.
		string said = Run("HSConfirmationDiaplay.OnPostFacebook");
		Assert.Contains("facebook post I've killed 120 ninjas", said);
		Assert.Equal("Your score was successfully posted on your facebook wall.", Text("m_MessageBoxText"));
		Assert.Equal(0, Sparks);

		Run("HSConfirmationDiaplay.OnLogoutFacebook");
		Assert.False(FacebookCombo.isSessionValid());
		FacebookCombo.failRequests = true;
		Run("HSConfirmationDiaplay.OnPostFacebook");
		Assert.Equal("An error has occurred during the login process.", Text("m_MessageBoxText"));
		Assert.False(Scene.ScorePanel.m_UIManager.blockInput);
	}

	[Fact]
	public void PostingOnTwitterLogsInFirstAndTellsOfFailures()
	{
		// With failing requests but an existing login, the post fails with the posting error.
		// After logout, the login itself fails.
		string said = Run("HSConfirmationDiaplay.OnPostTwitter");
		Assert.Contains("twitter post I've killed 120 ninjas", said);
		Assert.Equal("Your score was successfully posted on your twitter.", Text("m_MessageBoxText"));

		TwitterCombo.failRequests = true;
		Run("HSConfirmationDiaplay.OnPostTwitter");
		Assert.Equal("An error has occurred while posting on twitter.", Text("m_MessageBoxText"));
		Run("HSConfirmationDiaplay.OnLogoutTwitter");
		Assert.False(TwitterCombo.isLoggedIn());
		Run("HSConfirmationDiaplay.OnPostTwitter");
		Assert.Equal("An error has occurred during the login process.", Text("m_MessageBoxText"));
	}

	[Fact]
	public void EachLikeRewardIsGivenOnce()
	{
		// Each like pays 2500 once and disables its own button. When both likes are used, the
		// label dims to 0.25 alpha. After Restart the Facebook like stays disabled and the sparks
		// stay at 5000.
		Run("HSConfirmationDiaplay.OnLikeFacebook");
		Assert.Equal(2500, Sparks);
		Assert.False(Scene.ScorePanel.m_LikeFacebookButton.controlIsEnabled);
		Assert.True(Scene.ScorePanel.m_LikeTwitterButton.controlIsEnabled);
		Assert.Equal(1, Alpha("m_LikeLabel"));
		Run("HSConfirmationDiaplay.OnLikeTwitter");
		Assert.Equal(5000, Sparks);
		Assert.False(Scene.ScorePanel.m_LikeTwitterButton.controlIsEnabled);
		Assert.Equal(0.25f, Alpha("m_LikeLabel"));

		Restart();
		Run("HSConfirmationDiaplay.ShowPostScore 120 100 120");
		Assert.False(Scene.ScorePanel.m_LikeFacebookButton.controlIsEnabled);
		Assert.Equal(5000, Sparks);
	}

	[Fact]
	public void StoreLinksOpenTheStoresOnTheWebPlayer()
	{
		// On Android, which Dispose restores, the store button refuses the tap. The platform is
		// read when the scene is built, so Restart is needed before the web player links open.
		Assert.Contains("tap refused: m_AppStoreButton", Run("HSConfirmationDiaplay.OnAppStore"));
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Restart();
		Run("HSConfirmationDiaplay.ShowPostScore 120 100 120");
		Assert.Contains("url opened https://itunes.apple.com/", Run("HSConfirmationDiaplay.OnAppStore"));
		Assert.Contains("url opened https://play.google.com/", Run("HSConfirmationDiaplay.OnGooglePlay"));
		Assert.Contains("url opened http://www.amazon.ca/", Run("HSConfirmationDiaplay.OnAmazon"));
		Assert.False(Scene.ScorePanel.m_UIManager.blockInput);
	}
}
