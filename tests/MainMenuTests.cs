/*
 * Tests the main menu by calling its click handlers by name and checking the menu state, which
 * panels are active and their x positions. Prefs set beforehand pick the path: first run or
 * tutorial seen, a saved mission, an equipped armor piece. Each test starts on its own prefs file.
 * Restart saves the prefs and builds the scene again on that same file, so values persist across
 * it. Run returns everything the commands printed, and tests search that text for sounds, ad calls
 * and opened links. A panel that is in view sits at x 0.
 */
using CodeStage.AntiCheat;
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest
{
	[Fact]
	public void PlayShowsTheTutorialOnTheFirstRunAndThePlayPanelAfter()
	{
		// With no SeenTutorial pref, Play opens the tutorial on its first page and hides the exit
		// button, because the first run must go through the whole tutorial.
		Run("MenuScript.OnPlayClicked");
		Assert.Equal(MenuState.Tutorial, Scene.Menu.m_eMenuState);
		Assert.True(Shown("m_Pages0"));
		Assert.False(Shown("m_ExitTutorialButton"));

		// The menu is now inside the tutorial, so Restart puts it back on the main menu, with the
		// pref kept, before Play is clicked again.
		PlayerPrefsObscured.SetInt("SeenTutorial", 1);
		Restart();
		Run("MenuScript.OnPlayClicked");
		Assert.Equal(MenuState.Play, Scene.Menu.m_eMenuState);
		Assert.True(Shown("m_MainMenuPlay"));
		// The play panel slides to x 0 and the transition must not leave input blocked. Otherwise
		// every later tap would be swallowed.
		Assert.Equal(0, X("m_MainMenuPlay"));
		Assert.False(Shown("m_MissionRestartButton"));
		Assert.False(Scene.Menu.m_UIManager.blockInput);
	}

	[Fact]
	public void TheFirstTutorialLeadsToPlayAfterItsLastPageAndASeenOneIsLeftByItsExit()
	{
		// Each Next click moves one page: two clicks go from page 0 to page 2.
		Run("MenuScript.OnPlayClicked", "MenuScript.OnTutorialNext", "MenuScript.OnTutorialNext");
		Assert.True(Shown("m_Pages2"));
		Assert.False(Shown("m_Pages0"));
		// Two more Next clicks (four in all) pass the last page. This leaves the tutorial for Play
		// and records SeenTutorial, so the next Play skips the tutorial.
		Run("MenuScript.OnTutorialNext", "MenuScript.OnTutorialNext");
		Assert.Equal(MenuState.Play, Scene.Menu.m_eMenuState);
		Assert.True(PlayerPrefsObscured.HasKey("SeenTutorial"));

		// Once the tutorial has been seen it can be reopened from its own button, and this time
		// the exit button is shown.
		Run("MenuScript.TutorialButtonClick");
		Assert.Equal(MenuState.Tutorial, Scene.Menu.m_eMenuState);
		Assert.True(Shown("m_ExitTutorialButton"));
		// In a reopened tutorial, four Next clicks wrap back to page 0 and stay in Tutorial. Only
		// the exit button leaves it.
		Run("MenuScript.OnTutorialNext", "MenuScript.OnTutorialNext", "MenuScript.OnTutorialNext", "MenuScript.OnTutorialNext");
		Assert.Equal(MenuState.Tutorial, Scene.Menu.m_eMenuState);
		Assert.True(Shown("m_Pages0"));
		Run("MenuScript.ExitTutorialButtonClick");
		Assert.Equal(MenuState.Play, Scene.Menu.m_eMenuState);
		Assert.False(Shown("m_Pages0"));
	}

	[Fact]
	public void BackLeavesThePlayPanelAndADifficultyStartsTheRound()
	{
		// The pref is set after the scene is built and without Restart, yet Play still skips the
		// tutorial, so the pref is read when Play is clicked.
		PlayerPrefsObscured.SetInt("SeenTutorial", 1);
		Run("MenuScript.OnPlayClicked", "MenuScript.OnBackDifficultyClicked");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.Equal(0, X("m_MainMenuRight"));

		// Hard is index 2: the game mode becomes 2 and the difficulty is the third entry of
		// m_Difficulties. Starting the round disables the menu script, starts glyph play and swaps
		// the menu buttons for the back button. The printed text must include the gong sound and
		// the banner being closed.
		string said = Run("MenuScript.OnPlayClicked", "MenuScript.OnHardDifficultyClicked");
		Assert.Equal(2, Scene.Game.m_CurrentMode);
		Assert.Same(Scene.Menu.m_Difficulties[2], Scene.Game.m_Difficulty);
		Assert.True(Scene.Game.bMenuOver);
		Assert.False(Scene.Menu.enabled);
		Assert.True(GlyphManager.Instance.m_bPlaying);
		Assert.True(Shown("BackToMenuButton"));
		Assert.False(Shown("MenuButtons0"));
		Assert.Contains("sound m_GongAudioSource", said);
		Assert.Contains("ad banner closed", said);
	}

	[Fact]
	public void MissionContinuePlaysTheSavedMission()
	{
		// A saved Mission of 2 is labelled "Mission 3", so the label counts from one. Continue
		// plays mode 3 with the difficulty's round set to the saved value 2.
		PlayerPrefsObscured.SetInt("Mission", 2);
		PlayerPrefsObscured.SetInt("SeenTutorial", 1);
		Restart();
		Assert.Equal("Mission 3", Text("m_MissionMenuLabel"));
		Run("MenuScript.OnPlayClicked");
		Assert.True(Shown("m_MissionRestartButton"));
		Run("MenuScript.OnMissionContinueClicked");
		Assert.Equal(3, Scene.Game.m_CurrentMode);
		Assert.Equal(2, Scene.Game.m_Difficulty.m_iRound);
		Assert.True(Scene.Game.bMenuOver);
	}

	[Fact]
	public void MissionRestartAsksFirstAndYesStartsMissionOne()
	{
		// Restart first asks for confirmation. No goes back to Play and keeps mission 2. Yes sets
		// the mission to 0 both in the game and in the prefs, relabels it "Mission 1", and starts
		// at round 0.
		PlayerPrefsObscured.SetInt("Mission", 2);
		PlayerPrefsObscured.SetInt("SeenTutorial", 1);
		Restart();
		Run("MenuScript.OnPlayClicked", "MenuScript.OnMissionRestartClicked");
		Assert.Equal(MenuState.Confirmation, Scene.Menu.m_eMenuState);
		Assert.Equal(0, X("m_MainMenuConfirmation"));
		Run("MenuScript.OnConfirmationNo");
		Assert.Equal(MenuState.Play, Scene.Menu.m_eMenuState);
		Assert.Equal(2, Scene.Game.GetMission());

		Run("MenuScript.OnMissionRestartClicked", "MenuScript.OnConfirmationYes");
		Assert.Equal(0, Scene.Game.GetMission());
		Assert.Equal(0, PlayerPrefsObscured.GetInt("Mission", -1));
		Assert.Equal("Mission 1", Text("m_MissionMenuLabel"));
		Assert.Equal(0, Scene.Game.m_Difficulty.m_iRound);
		Assert.True(Scene.Game.bMenuOver);
	}

	[Fact]
	public void ExitMenuJumpsIntoTheGameOnceAndIgnoresTapsDuringTheJump()
	{
		// A second ExitMenu while the ninja is still jumping must do nothing, so the banner is
		// closed exactly once.
		Scene.Menu.ExitMenu();
		Scene.Menu.ExitMenu();
		Assert.Single(Debug.Lines, "ad banner closed");
		Assert.Equal(BaseNinja.State.Jumping, Scene.Game.m_Ninja.GetCurrentState());
		Assert.True(Shown("TopHouse"));
		// After a second the jump has landed, the ninja stands and the menu counts as over.
		Run("wait 1");
		Assert.Equal(BaseNinja.State.Standing, Scene.Game.m_Ninja.GetCurrentState());
		Assert.True(Scene.Game.bMenuOver);
	}

	[Fact]
	public void ArmoryOpensWithTheEquippedPiecesMarkedAndCloses()
	{
		// The chest is owned at level 1 and equipped, so the first chest entry is unlocked, the
		// second stays locked, and the equipped marker moves to that entry.
		PlayerPrefsObscured.SetInt("Chest", 1);
		PlayerPrefsObscured.SetInt(ArmoringDisplay.EquippedKey + "Chest", 1);
		Run("MenuScript.ArmoryButtonClick");
		Assert.Equal(MenuState.Armory, Scene.Menu.m_eMenuState);
		Assert.True(Shown("Armory"));
		Assert.Equal(0, X("Armory"));
		// The camera shifts to x 20 while the armory is open and goes back to 0 on exit. The spark
		// counter is shown only inside the armory.
		Assert.Equal(20, X("m_Camera"));
		Assert.True(Shown("SparkCountDisplay"));
		Assert.False(Shown("ChestDisplayList1.m_Lock"));
		Assert.True(Shown("ChestDisplayList2.m_Lock"));
		Assert.Equal(new Vector3(2, -2, -1), Scene.Object("m_EquippedMarkerList1").transform.position);

		Run("MenuScript.ExitArmory");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.Equal(0, X("m_Camera"));
		Assert.False(Shown("SparkCountDisplay"));
		Assert.Equal(0, X("m_MainMenuRight"));
	}

	[Fact]
	public void TechniquesOpenTheSkillTreeAndClose()
	{
		PlayerPrefsObscured.SetInt("Skill1", 2);
		// With Skill1 set to 2 in the prefs, the first skill display shows its cost text and the
		// second does not.
		Run("MenuScript.SkillButtonOnClick");
		Assert.Equal(MenuState.SkillTree, Scene.Menu.m_eMenuState);
		Assert.True(Shown("MenuSkillScroll"));
		Assert.Equal(0, X("MenuSkillScroll"));
		Assert.True(Shown("SkillDisplays0.m_CostText"));
		Assert.False(Shown("SkillDisplays1.m_CostText"));
		Run("MenuScript.ExitSkillButtonOnClick");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.False(Shown("SparkDisplay"));
	}

	[Fact]
	public void ChallengesShowTheirProgressAndClose()
	{
		// Challenge progress is stored under the display's own name as the key, and that display
		// shows the number as its text.
		PlayerPrefsObscured.SetInt("m_ChallengeDisplays1", 7);
		Run("MenuScript.ChallengeButtonClick");
		Assert.Equal(MenuState.Challenges, Scene.Menu.m_eMenuState);
		Assert.Equal(0, X("ChallengeManager"));
		Assert.Equal("7", Text("m_ChallengeDisplays1"));
		Run("MenuScript.ExitChallengeButtonClick");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.False(Shown("m_ChallengeDisplays1"));
	}

	[Fact]
	public void HighscoresShowTheBestScoreAndTheDifficultyButtonCyclesIt()
	{
		PlayerPrefsObscured.SetInt("HighScore1", 420);
		// The button starts on Easy and one click shows Normal with the 420 stored under
		// HighScore1, so index 1 is Normal. Two more clicks (three in all) wrap back to Easy,
		// which means the cycle has three difficulties.
		Run("MenuScript.HighScoreButtonOnClick");
		Assert.Equal(MenuState.Highscores, Scene.Menu.m_eMenuState);
		Assert.True(Shown("m_HSDisplay"));
		Assert.True(Shown("ScoreCountDisplay"));
		Assert.Equal("Easy", Text("HighscoresDifficultyButtonText"));
		Run("MenuScript.HighscoresDifficultyButtonClick");
		Assert.Equal("Normal", Text("HighscoresDifficultyButtonText"));
		Assert.Equal("420", Text("ScoreCountDisplay"));
		Run("MenuScript.HighscoresDifficultyButtonClick", "MenuScript.HighscoresDifficultyButtonClick");
		Assert.Equal("Easy", Text("HighscoresDifficultyButtonText"));
		Run("MenuScript.ExitHighScoreButtonOnClick");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.False(Shown("ScoreDisplay"));
	}

	[Fact]
	public void TheDifficultyStaysWhileTheListLoads()
	{
		// FillScrollList leaves m_Loading set while the list is fetched from the leaderboard
		// server. A difficulty click during the load is ignored: the label stays Easy and the game
		// mode stays 0.
		Run("MenuScript.HighScoreButtonOnClick");
		Scene.Menu.m_HSDisplay.FillScrollList();
		Assert.True(Scene.Menu.m_HSDisplay.m_Loading);
		Scene.Menu.HighscoresDifficultyButtonClick();
		Assert.Equal("Easy", Text("HighscoresDifficultyButtonText"));
		Assert.Equal(0, Scene.Game.m_CurrentMode);
	}

	[Fact]
	public void ASavedDifficultyComesBackAfterARestart()
	{
		PlayerPrefsObscured.SetInt("SeenTutorial", 1);
		// Picking Easy saves it as the game mode, so after Restart the highscore button shows
		// Easy. Cycling the button on the highscores panel is saved too, and Normal comes back
		// after the next Restart.
		Run("MenuScript.OnPlayClicked", "MenuScript.OnEasyDifficultyClicked");
		Restart();
		Assert.Equal("Easy", Text("HighscoresDifficultyButtonText"));
		Assert.Equal(0, Scene.Game.m_CurrentMode);
		Run("MenuScript.HighscoresDifficultyButtonClick");
		Restart();
		Assert.Equal("Normal", Text("HighscoresDifficultyButtonText"));
	}

	[Fact]
	public void OptionsOpenAndCloseByConfirmOrCancel()
	{
		// Options return to the main menu whether they are left by cancel or by confirm, and after
		// confirm the main panel is back at x 0.
		Run("MenuScript.OptionButtonClick");
		Assert.Equal(MenuState.Options, Scene.Menu.m_eMenuState);
		Assert.True(Shown("m_OptionsManager"));
		Assert.Equal(0, X("m_OptionsManager"));
		Run("MenuScript.ExitOptionCancelButtonClick");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Run("MenuScript.OptionButtonClick", "MenuScript.ExitOptionComfirmButtonClick");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.Equal(0, X("m_MainMenuRight"));
	}

	[Fact]
	public void CreditsOpenAndGoBack()
	{
		Run("MenuScript.OnCredits");
		Assert.Equal(MenuState.Credits, Scene.Menu.m_eMenuState);
		Assert.True(Shown("m_MainMenuCredits"));
		Assert.Equal(0, X("m_MainMenuCredits"));
		// Going back slides the credits panel away from x 0.
		Run("MenuScript.OnCreditsBack");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.NotEqual(0, X("m_MainMenuCredits"));
	}

	[Fact]
	public void MoreGamesOpensTheLink()
	{
		// The printed output must show the ad service opening its more-games link.
		Assert.Contains("ad link opened moregame", Run("MenuScript.OnMoreGamesClicked"));
	}

	// A round from the menu to its end: the score panel's continue, the death screen, the menu.
	private void PlayARound()
	{
		Run("MenuScript.ExitMenu", "HSConfirmationDiaplay.ShowPostScore 40 0 40", "HSConfirmationDiaplay.CancelClick");
	}

	[Fact]
	public void TheRatePanelOpensOnTheFifthReturnOnlyAndYesOpensTheStore()
	{
		// Four returns to the menu leave the rate panel hidden and the fifth shows it. After No,
		// five more rounds do not show it, and neither do five after a Restart, so the refusal is
		// kept in the prefs.
		for (int i = 0; i < 4; i++)
			PlayARound();
		Assert.False(Shown("m_RatePanel"));
		PlayARound();
		Assert.True(Shown("m_RatePanel"));
		Assert.Contains("url opened https://play.google.com/", Run("MenuScript.OnRateYes"));
		Run("MenuScript.OnRateNo");
		Assert.False(Shown("m_RatePanel"));
		for (int i = 0; i < 5; i++)
			PlayARound();
		Assert.False(Shown("m_RatePanel"));
		Restart();
		for (int i = 0; i < 5; i++)
			PlayARound();
		Assert.False(Shown("m_RatePanel"));
	}

	[Fact]
	public void TheBackToMenuPanelResumesTheRoundOnNoAndEndsItOnYes()
	{
		PlayerPrefsObscured.SetInt("SeenTutorial", 1);
		// Asking to go back mid-round pauses the game and disables the back button until the
		// question is answered. No hides the panel, re-enables the button and resumes play.
		Run("MenuScript.OnPlayClicked", "MenuScript.OnHardDifficultyClicked", "MenuScript.BackToMenuButtonClick");
		Assert.True(Shown("m_BackToMenuConfirmationDisplay"));
		Assert.True(Scene.Game.IsPaused());
		Assert.False(Scene.Menu.BackToMenuButton.controlIsEnabled);
		Run("BackToMenuConfirmationDisplay.OnNo");
		Assert.False(Shown("m_BackToMenuConfirmationDisplay"));
		Assert.True(Scene.Menu.BackToMenuButton.controlIsEnabled);
		Assert.False(Scene.Game.IsPaused());

		// A game that was paused before stays paused.
		Scene.Game.Pause();
		// Because the game was already paused, No leaves it paused: the panel puts back the pause
		// state it found.
		Run("MenuScript.BackToMenuButtonClick", "BackToMenuConfirmationDisplay.OnNo");
		Assert.True(Scene.Game.IsPaused());

		// Yes unpauses the game, brings back the menu buttons, re-enables the menu script and
		// clears bMenuOver.
		Run("MenuScript.BackToMenuButtonClick", "BackToMenuConfirmationDisplay.OnYes");
		Assert.False(Scene.Game.IsPaused());
		Assert.True(Shown("MenuButtons0"));
		Assert.False(Shown("BackToMenuButton"));
		Assert.False(Scene.Game.bMenuOver);
		Assert.True(Scene.Menu.enabled);
	}

	[Fact]
	public void InGameTechniquesStopPlayAndBringItBack()
	{
		// Opening techniques in game stops glyph play and slides the back button out to the
		// screen's world width. Closing returns to InGame, puts the button back at x 0 and
		// restarts play. Both x checks are compared to 3 decimal places.
		Run("MenuScript.ExitMenu", "MenuScript.OnInGameTechniquesButtonClick");
		Assert.Equal(MenuState.SkillTree, Scene.Menu.m_eMenuState);
		Assert.True(Scene.Menu.IsInInGameSkillTree());
		Assert.False(GlyphManager.Instance.m_bPlaying);
		Assert.Equal(Scene.Game.m_fScreenWorldWidth, X("BackToMenuButton"), 3);
		Run("MenuScript.ExitSkillButtonOnClick");
		Assert.Equal(MenuState.InGame, Scene.Menu.m_eMenuState);
		Assert.False(Scene.Menu.IsInInGameSkillTree());
		Assert.True(GlyphManager.Instance.m_bPlaying);
		Assert.Equal(0, X("BackToMenuButton"), 3);
		Assert.True(Shown("SparkCountDisplay"));
	}

	[Fact]
	public void TheBackKeyLeavesEachPanelForItsParent()
	{
		PlayerPrefsObscured.SetInt("SeenTutorial", 1);
		// From every panel opened directly from the main menu, the back key returns to the main
		// menu.
		string[] opens = { "ArmoryButtonClick", "SkillButtonOnClick", "ChallengeButtonClick", "HighScoreButtonOnClick", "OptionButtonClick", "OnPlayClicked", "OnShopClicked", "OnCredits" };
		foreach (string open in opens)
		{
			Run("MenuScript." + open, "MenuScript.OnGoBack");
			Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		}
		// From a nested panel, back returns to its parent: the offers panel goes back to the shop,
		// and a tutorial opened from Play goes back to Play.
		Run("MenuScript.OnShopClicked", "MenuScript.OnShopFreeSparksClicked", "MenuScript.OnGoBack");
		Assert.Equal(MenuState.Shop, Scene.Menu.m_eMenuState);
		Run("MenuScript.OnGoBack", "MenuScript.OnPlayClicked", "MenuScript.TutorialButtonClick", "MenuScript.OnGoBack");
		Assert.Equal(MenuState.Play, Scene.Menu.m_eMenuState);

		// While input is blocked, back is ignored.
		Scene.Menu.m_UIManager.blockInput = true;
		Run("MenuScript.OnGoBack");
		Assert.Equal(MenuState.Play, Scene.Menu.m_eMenuState);
		Scene.Menu.m_UIManager.blockInput = false;
		// Back goes from Play to the main menu, and back on the main menu loads the outro level.
		Run("MenuScript.OnGoBack");
		Assert.Contains("level loaded ChartboostOutro", Run("MenuScript.OnGoBack"));
	}

	[Fact]
	public void TheFirstTutorialIgnoresTheBackKey()
	{
		// The first-run tutorial cannot be left with the back key and stays in Tutorial.
		Run("MenuScript.OnPlayClicked", "MenuScript.OnGoBack");
		Assert.Equal(MenuState.Tutorial, Scene.Menu.m_eMenuState);
	}

	[Fact]
	public void TheScorePanelsContinueBringsTheMenuBackForTheNextRound()
	{
		// Four Next clicks finish the first tutorial and land on the play panel.
		Run("MenuScript.OnPlayClicked", "MenuScript.OnTutorialNext", "MenuScript.OnTutorialNext", "MenuScript.OnTutorialNext", "MenuScript.OnTutorialNext");
		Run("MenuScript.OnEasyDifficultyClicked", "HSConfirmationDiaplay.ShowPostScore 40 0 40");
		// Continue on the score panel returns to the menu. It hides the game objects, the death
		// screen and the score panel, stops glyph play and shows the banner. After a single round
		// the rate panel has not been recorded as seen.
		string said = Run("HSConfirmationDiaplay.CancelClick");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.True(Shown("MenuButtons0"));
		Assert.True(Shown("MainTitleDisplay"));
		Assert.False(Shown("BackToMenuButton"));
		Assert.False(Shown("m_HSConfirmationDiaplay"));
		Assert.False(Shown("m_DeathScreen"));
		Assert.False(Shown("TopHouse"));
		Assert.False(Shown("m_RainManager"));
		Assert.False(GlyphManager.Instance.m_bPlaying);
		Assert.Contains("ad banner shown", said);
		Assert.False(PlayerPrefsObscured.HasKey("SeenRatePanel"));

		// The menu must work normally after a round: the skill tree opens and closes, and a new
		// difficulty starts another round.
		Run("MenuScript.SkillButtonOnClick", "MenuScript.ExitSkillButtonOnClick");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);
		Assert.Equal(0, X("m_MainMenuRight"));
		Run("MenuScript.OnPlayClicked", "MenuScript.OnNormalDifficultyClicked");
		Assert.True(Shown("BackToMenuButton"));
		Assert.False(Shown("MenuButtons0"));
	}

	[Fact]
	public void TheTitleMakesRoomForTheBannerUnlessAdsAreRemoved()
	{
		float withBanner = Scene.Object("MainTitleDisplay").transform.position.y;
		// Removing ads and updating placement raises the title by 70 times the world height per
		// screen pixel, compared to 3 decimal places. After a round, no banner is shown.
		PlayerPrefsObscured.SetInt(Game.AddsRemovedKey, 1);
		Run("MenuScript.UpdateAdPlacement");
		float withoutBanner = Scene.Object("MainTitleDisplay").transform.position.y;
		Assert.Equal(70 * Scene.Game.m_fScreenWorldHeight / Screen.height, withoutBanner - withBanner, 3);
		Run("MenuScript.ExitMenu", "HSConfirmationDiaplay.ShowPostScore 40 0 40");
		Assert.DoesNotContain("ad banner shown", Run("HSConfirmationDiaplay.CancelClick"));
	}
}
