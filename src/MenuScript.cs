/*
 * Runs the game's main menu: it hides in-game and sub-menu objects at load, restores saved
 * difficulty, equipment and mission, and slides panels between the main menu, armory, skill tree
 * and in-game interface. Button handlers are coroutines that block input, bump the pressed button,
 * wait ButtonWaitTime, store the target screen in m_eNextMenuState and then start a move
 * coroutine. Each move coroutine tweens its panels over 0.25 seconds with iTween, waits the same
 * 0.25 seconds and ends by calling OnMenuMoveDone. OnEnable and OnDisable swap the menu buttons
 * and scenery for the in-game HUD, so enabling or disabling this component switches between menu
 * and play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Screen names used by m_eMenuState, m_eNextMenuState and m_ePreviousMenuState; ResetMenu puts
/// m_eMenuState back to MainMenu.
/// </summary>
public enum MenuState {
	None,
	MainMenu,
	Play,
	Armory,
	SkillTree,
	Options,
	Difficulty,
	Shop,
	Tutorial,
	Highscores,
	Rate,
	Challenges,
	Confirmation,
	InGame,
	BackConfirmation,
	InGameSkillTree,
	Credits,
	Tapjoy,
	ServerRequest,
	Fight,
}

[System.Serializable]
public partial class MenuScript : DTMonoBehaviour
{
	public string m_AmazonBoostBundleID;
	public string m_AmazonAwesomeBundleID;
	public string m_AmazonEpicBundleID;

	/// <summary>
	/// NonSerialized keeps any inspector value from being saved, so every load starts from the
	/// MainMenu initializer.
	/// </summary>
	[System.NonSerialized]
	public MenuState m_eMenuState = MenuState.MainMenu;
	/// <summary>
	/// Written by the button coroutines before a slide starts, so it is already set when
	/// OnMenuMoveDone runs at the slide's end; MoveSkillTree also reads it to keep the spark
	/// counter visible when heading to InGame.
	/// </summary>
	private MenuState m_eNextMenuState;
	private MenuState m_ePreviousMenuState;
	/// <summary>
	/// When true, MoveSkillTree leaves the spark counter at its in-game height; MoveInGameInterface
	/// clears it once the in-game interface has slid back in.
	/// </summary>
	private bool m_bIsInInGameSkillTree = false;
	[System.NonSerialized]
	public bool m_bAlreadyPaused;

	public Ninja m_Ninja;
	public List<Transform> MenuButtons;
	public List<ArmoringDisplay> ArmDisplayList;
	public List<ArmoringDisplay> ChestDisplayList;
	public List<ArmoringDisplay> HeadDisplayList;
	public List<ArmoringDisplay> LegDisplayList;

	// Main Menu Object References
	public GameObject m_MainMenuRight;
	public GameObject m_MainMenuPlay;
	public GameObject m_MainMenuConfirmation;
	public GameObject m_MainMenuShop;
	public GameObject m_MainMenuTapjoy;
	public GameObject m_MainMenuCredits;

	public GameObject m_MainMenuTop;
	public Transform Armory;
	public Transform ExitHighScoreButton;

	// Main Menu Button Object References
	public GameObject m_ArmoryButton;
	public GameObject m_PlayButton;
	public GameObject m_MissionContinueButton;
	public GameObject m_MissionRestartButton;
	public SpriteText m_MissionMenuLabel;
	public GameObject m_ConfirmationYesButton;
	public GameObject m_ConfirmationNoButton;
	public GameObject m_MoreGamesButton;
	public GameObject m_ShopButton;
	public GameObject m_ShopArmoryButton;
	public GameObject m_ShopSkillTreeButton;
	public UIButton m_ShopDailyRewardButton;
	public SpriteText m_ShopDailyRewardButtonText;
	public SpriteText m_ShopDailyRewardButtonDesc;
	public PackedSprite m_ShopDailyRewardButtonSpark;
	public GameObject m_ShopFreeSparksButton;
	public GameObject m_ShopBundle1Button;
	public GameObject m_ShopBundle2Button;
	public GameObject m_ShopBundle3Button;
	public GameObject m_ShopBackButton;
	public SpriteText m_ShopSparks;

	public GameObject m_DifficultyEasyButton;
	public GameObject m_DifficultyNormalButton;
	public GameObject m_DifficultyHardButton;
	public GameObject m_DifficultyBackButton;

	public GameObject m_RateYesButton;
	public GameObject m_RateNoButton;
	public GameObject m_OptionsButton;
	public GameObject m_TechniquesButton;
	public GameObject m_TutorialButton;

	public GameObject m_ChallengesButton;
	public GameObject m_HighscoresButton;
	public GameObject m_ExitArmoryButton;
	public GameObject m_ExitSkillTreeButton;
	public GameObject m_ExitChallengesButton;
	public GameObject m_ExitHighscoresButton;
	public GameObject m_AcceptOptionsButton;
	public GameObject m_CancelOptionsButton;
	public GameObject m_ExitTutorialButton;
	public GameObject m_InGameTechniquesButton;

	public GameObject m_CreditsButton;
	public GameObject m_CreditsBackButton;

	public UIManager m_UIManager;
	/// <summary>
	/// Records whether the last hide of the main menu also slid the top panel up, so a later show
	/// slides it back down only in that case.
	/// </summary>
	public bool m_bMainMenuTopPanelMoved = false;
	public Transform MenuButtonsExitPoint;

	public Transform Lantern;
	public Transform BottomOfTheHouse;

	// Skill Tree Stuff
	public List<Transform> m_EquippedMarkerList;
	private int CurrentMarkerIndex;
	public UIScrollList SkillScroll;
	public List<SkillDisplay> SkillDisplays;
	public HSDisplay m_HSDisplay;

	public Transform TopHouse;
	public Transform BackGround;
	public Transform BackGroundClouds;
	public Transform MenuSkillScroll;

	public OptionsManager m_OptionsManager;

	public GameObject m_RatePanel;

	public Transform ScoreDisplay;
	public Transform ScoreCountDisplay;
	public Transform ScoreCountDisplayMenuPoint;
	public Transform ScoreCountDisplayGamePoint;
	public Transform SparkDisplay;
	public Transform SparkCountDisplay;
	public Transform MenuSparkDisplayPoint;

	public Transform MainTitleDisplay;

	public Camera m_Camera;
	public Camera m_Camera2D;
	public Transform m_ArmoryCameraPoint;

	// Difficulty Stuff
	public Difficulty[] m_Difficulties;
	public string[] m_DifficultiesText;

	public Transform m_HighscoresDifficultyButton;
	public SpriteText HighscoresDifficultyButtonText;

	public Transform SelectedArmoringDisplayMarker;
	public ArmorDetailsDisplay m_ArmorDetailsDisplay;
	public SpriteText TotalArmorRatingDisplay;

	public Tutorial m_Tutorial;

	public string m_RequiredMsg;

	public UIButton BackToMenuButton;
	/// <summary>
	/// Captured in Awake from the button's starting x scale.
	/// </summary>
	private float m_fBaseBackToMenuButtonScale;

	/// <summary>
	/// Seconds between a button's scale bump and the panel slide it triggers.
	/// </summary>
	[System.NonSerialized]
	public static float ButtonWaitTime = 0.15f;

	/// <summary>
	/// Obscured-prefs key holding the index into m_Difficulties.
	/// </summary>
	[System.NonSerialized]
	public static string DifficultyKey = "Difficulty";

	public BackToMenuConfirmationDisplay m_BackToMenuConfirmationDisplay;

	/// <summary>
	/// Counted per session, not saved: each ResetMenu call while SeenRatePanel is absent adds one,
	/// and the fifth call shows the rate panel.
	/// </summary>
	private int m_iRatePanelCount = 0;

	public SpriteText m_TapjoyMessage;
	public GameObject m_TapjoyLoadIcon;
	public SpriteText m_TapjoyReward;
	public GameObject m_TapjoySpark;
	public UIButton m_TapjoyRetryButton;
	public UIButton m_TapjoyBackButton;
	public UIButton m_TapjoyShowOfferWallButton;
	public SpriteText m_TapjoyRetryButtonText;
	public SpriteText m_TapjoyBackButtonText;
	public SpriteText m_TapjoyShowOfferWallButtonText;
	public SpriteText m_ServerMessage;
	public GameObject m_ServerMessageLoadIcon;
	public SpriteText[] m_ShopTexts;
	public PackedSprite[] m_ShopSprites;
	public GameObject m_ShopMessage;
	public PackedSprite m_ShopMessagePos;
	public SpriteText m_ShopMessageMessage;
	public SpriteText m_ShopMessageTitle;
	private float m_fMainTitlePosY;
	/// <summary>
	/// Spark counter's in-game height, taken in Awake before MoveArmory or MoveSkillTree can move
	/// it; OnDisable puts the counter back at this y.
	/// </summary>
	private float m_fSparkDisplayY;
	private string m_szTapjoyBaseText;
	private bool m_bAccessedTapjoy = false;
	private int m_iReceivedTapJoySparks = 0;
	private float m_fAmazonTimeOut = 0.0f;

	public Color DisabledButtonColor;

	/// <summary>
	/// Order matters: heights and base texts are read before anything moves or changes them, and
	/// ExitSkillTree and ExitHighScoreDisplay run so both screens start closed.
	/// </summary>
	public virtual void Awake()
	{
		InitArmorCosts();
		m_fSparkDisplayY = SparkCountDisplay.position.y;
		// Static, so every ArmoringDisplay shares this one rating label.
		ArmoringDisplay.TotalArmorRatingDisplay = TotalArmorRatingDisplay;
		BackToMenuButton.gameObject.SetActive(false);
		ScoreDisplay.gameObject.SetActive(false);
		ScoreCountDisplay.gameObject.SetActive(false);
		SparkDisplay.gameObject.SetActive(false);
		SparkCountDisplay.gameObject.SetActive(false);
		m_BackToMenuConfirmationDisplay.gameObject.SetActive(false);
		m_OptionsManager.gameObject.SetActive(false);
		m_RatePanel.SetActive(false);
		TopHouse.gameObject.SetActive(false);
		BackGround.gameObject.SetActive(false);
		BackGroundClouds.gameObject.SetActive(false);
		m_MainMenuPlay.SetActive(false);
		m_MainMenuConfirmation.SetActive(false);
		m_MainMenuShop.SetActive(false);
		m_MainMenuTapjoy.SetActive(false);
		m_MainMenuCredits.SetActive(false);
		m_ShopMessage.SetActive(false);
		m_ServerMessage.gameObject.SetActive(false);

		// x of 0 is the right panel's shown position; MoveMainMenu moves it relative to where it
		// is, so this sets the baseline those moves build on.
		m_MainMenuRight.transform.localPosition = new Vector3(0, m_MainMenuRight.transform.localPosition.y, m_MainMenuRight.transform.localPosition.z);
		foreach(SkillDisplay sd in SkillDisplays)
		{
			// Seeds only skill keys missing from prefs with AvailableToUnlock, so saved skill
			// states are kept; null list entries are skipped.
			if(sd && !CodeStage.AntiCheat.PlayerPrefsObscured.HasKey(sd.Key))
			{
				CodeStage.AntiCheat.PlayerPrefsObscured.SetInt(sd.Key, SkillDisplay.AvailableToUnlock);
			}
		}

		ExitSkillTree();
		ExitHighScoreDisplay();

		ArmoringDisplay.m_ArmorDetailsDisplay = m_ArmorDetailsDisplay;
		m_fBaseBackToMenuButtonScale = BackToMenuButton.transform.localScale.x;

		// Keeps the message's starting text before any code changes it.
		m_szTapjoyBaseText = m_TapjoyMessage.Text;

		// Purchases stay disabled until something later enables them; plugin setup follows.
		EnableIAPs(false);
		InitPlugins();
	}

	/// <summary>
	/// Besides hiding the score and emptying the list, parks the score counter at its in-game
	/// height so the HUD is right when play starts.
	/// </summary>
	public virtual void ExitHighScoreDisplay()
	{
		ScoreDisplay.gameObject.SetActive(false);
		ScoreCountDisplay.gameObject.SetActive(false);
		ScoreCountDisplay.position = new Vector3(ScoreCountDisplay.position.x, ScoreCountDisplayGamePoint.position.y, ScoreCountDisplay.position.z);

		m_HSDisplay.EmptyScrollList();
		m_HSDisplay.gameObject.SetActive(false);
	}

	public virtual void Start () 
	{
		// Falls back to index 0 when no difficulty has been saved; the value indexes
		// m_Difficulties directly.
		int iDif = CodeStage.AntiCheat.PlayerPrefsObscured.GetInt(DifficultyKey, 0);
		Game.Instance.m_Difficulty = m_Difficulties[iDif];
		Game.Instance.m_Difficulty.ResetValues();
		// Writes back the index one step below the one just loaded, wrapping 0 to 2, the last of the
		// three difficulties that SetDifficulty cycles: a saved 2 becomes 1 and a saved 0 becomes 2.
		// SetDifficulty then steps it back onto the saved one.
		CodeStage.AntiCheat.PlayerPrefsObscured.SetInt(DifficultyKey, (iDif <= 0)? 2 : iDif - 1);
		SetDifficulty();
		// Re-equips saved pieces for all four armor slots, then resets the ninja's armor pieces.
		EquipAtStart();
		m_Ninja.NinjaArmor.ResetPeices();

		DeactivateMenuDisplay();

		// The mission index is zero-based, so saved mission 0 shows as "Mission 1".
		Game.Instance.LoadSavedMission();
		m_MissionMenuLabel.Text = "Mission " + (Game.Instance.GetMission() + 1);

		// Title height read once here, after the first frame's setup.
		m_fMainTitlePosY = MainTitleDisplay.position.y;

		UpdateAdPlacement();
	}

	public virtual void EquipAtStart()
	{
		foreach(ArmoringDisplay d in ArmDisplayList)
		{
			d.EquipAtStart();
		}
		foreach(ArmoringDisplay d in ChestDisplayList)
		{
			d.EquipAtStart();
		}
		foreach(ArmoringDisplay d in HeadDisplayList)
		{
			d.EquipAtStart();
		}
		foreach(ArmoringDisplay d in LegDisplayList)
		{
			d.EquipAtStart();
		}
	}

	/// <summary>
	/// Disabling the menu means play is starting: the back button, score and spark displays appear
	/// and the menu buttons and scenery hide. Score displays stay hidden when m_CurrentMode is 3.
	/// The null checks matter because OnDisable also runs during teardown, when referenced objects
	/// may already be destroyed.
	/// </summary>
	public virtual void OnDisable()
	{
		if(BackToMenuButton)
			BackToMenuButton.gameObject.SetActive(true);
		if(ScoreDisplay && Game.Instance.m_CurrentMode != 3)
			ScoreDisplay.gameObject.SetActive(true);
		if(ScoreCountDisplay && Game.Instance.m_CurrentMode != 3)
			ScoreCountDisplay.gameObject.SetActive(true);

		if(SparkDisplay)
			SparkDisplay.gameObject.SetActive(true);
		if(SparkCountDisplay)
		{
			SparkCountDisplay.gameObject.SetActive(true);
			SparkCountDisplay.position = new Vector3(SparkCountDisplay.position.x, m_fSparkDisplayY, SparkCountDisplay.position.z);
		}

		foreach(Transform t in MenuButtons)
		{
			if(t)
				t.gameObject.SetActive(false);
		}
		if(Lantern)
			Lantern.gameObject.SetActive(false);
		if(BottomOfTheHouse)
			BottomOfTheHouse.gameObject.SetActive(false);
	}

	/// <summary>
	/// Inverse of OnDisable but without null checks, so every MenuButtons entry, Lantern and
	/// BottomOfTheHouse must be assigned.
	/// </summary>
	public virtual void OnEnable()
	{
		foreach(Transform t in MenuButtons)
		{
				t.gameObject.SetActive(true);
		}
		Lantern.gameObject.SetActive(true);
		BottomOfTheHouse.gameObject.SetActive(true);
	}

	/// <summary>
	/// Acts only while the ninja is Standing, so a click during the jump does not restart it; the
	/// banner ad closes and the gameplay background appears.
	/// </summary>
	public virtual void ExitMenu()
	{
		if(m_Ninja.GetCurrentState() == BaseNinja.State.Standing)
		{
			Adunion4Unity.Instance.closeBannerAd();

			m_Ninja.MenuJump();
			TopHouse.gameObject.SetActive(true);
			BackGround.gameObject.SetActive(true);
			BackGroundClouds.gameObject.SetActive(true);
			m_Ninja.ResetNinja();
			Game.Instance.PlayButtonSound();
			GlyphManager.Instance.StartGame();
		}
	}

	/// <summary>
	/// Returns from a run to the main menu: HUD and gameplay background hide, menu panels snap
	/// back, and the saved mission label is refreshed.
	/// </summary>
	public virtual void ResetMenu()
	{
		m_eMenuState = MenuState.MainMenu;

		BackToMenuButton.gameObject.SetActive(false);
		ScoreDisplay.gameObject.SetActive(false);
		ScoreCountDisplay.gameObject.SetActive(false);
		SparkDisplay.gameObject.SetActive(false);
		SparkCountDisplay.gameObject.SetActive(false);
		m_Ninja.ResetNinja();
		TopHouse.gameObject.SetActive(false);
		BackGround.gameObject.SetActive(false);
		BackGroundClouds.gameObject.SetActive(false);
		MainTitleDisplay.gameObject.SetActive(true);
		EquipAtStart();
	
		for(int i = 0; i < MenuButtons.Count; i++)
		{
				MenuButtons[i].gameObject.SetActive(true);
		}

		// Snaps the right panel to x 0 and the top panel to y 0, their shown positions, without
		// tweening.
		m_MainMenuRight.transform.localPosition = new Vector3(0, m_MainMenuRight.transform.localPosition.y, m_MainMenuRight.transform.localPosition.z);
		m_MainMenuTop.transform.localPosition = new Vector3(m_MainMenuTop.transform.localPosition.x, 0, m_MainMenuTop.transform.localPosition.z);

		Game.Instance.LoadSavedMission();
		m_MissionMenuLabel.Text = "Mission " + (Game.Instance.GetMission() + 1);

		// Rate panel appears only on the fifth reset of a session and only until SeenRatePanel is
		// written, so it is shown once per install.
		if(!CodeStage.AntiCheat.PlayerPrefsObscured.HasKey("SeenRatePanel"))
		{
			m_iRatePanelCount++;
			if(m_iRatePanelCount >= 5)
			{
			Game.Instance.PlayPaperSound();
			m_RatePanel.SetActive(true);
			m_RatePanel.transform.position = new Vector3(0, m_RatePanel.transform.position.y, m_RatePanel.transform.position.z);
			CodeStage.AntiCheat.PlayerPrefsObscured.SetInt("SeenRatePanel", 1);
		}
		}

		// Banner shows unless the ads-removed key exists; Save then flushes SeenRatePanel and any
		// other pending prefs.
		if(!CodeStage.AntiCheat.PlayerPrefsObscured.HasKey(Game.AddsRemovedKey))
			Adunion4Unity.Instance.showBannerAd(1);

		CodeStage.AntiCheat.PlayerPrefsObscured.Save();

		Game.Instance.m_WeatherManager.m_RainManager.SetActive(false);
	}

	public virtual void ArmoryButtonClick()
	{
		StartCoroutine(DoArmoryButtonClick());
	}

	/// <summary>
	/// Input stays blocked from here through the slide; MoveMainMenu(false) also slides the top
	/// panel away.
	/// </summary>
	public virtual IEnumerator DoArmoryButtonClick()
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump(m_ArmoryButton, 1.0f);
		yield return new WaitForSeconds(ButtonWaitTime);
		m_eNextMenuState = MenuState.Armory;
		MoveMainMenu(false);
	}

	public virtual void ExitArmory()
	{
		StartCoroutine(DoExitArmory());
	}

	/// <summary>
	/// Sets MainMenu as the next screen, then slides the armory out and the camera back.
	/// </summary>
	public virtual IEnumerator DoExitArmory()
	{
		m_UIManager.blockInput = true;
		Game.Instance.PlayButtonSound();
		Game.Instance.DoButtonScaleBump(m_ExitArmoryButton, 0.32504f);
		yield return new WaitForSeconds(ButtonWaitTime);
		m_eNextMenuState = MenuState.MainMenu;
		StartCoroutine(MoveArmory(false));
	}

	/// <summary>
	/// This overload always slides the top panel along with the right panel.
	/// </summary>
	public virtual void MoveMainMenu(bool bShow)
	{
		StartCoroutine(MoveMainMenu(bShow, true));
	}

	/// <summary>
	/// Show moves the back button and score counter left by one screen width into view, hide moves
	/// them right; the score counter moves only while active, so an inactive one keeps its place.
	/// After showing, the skill-tree glyph state is reset and m_bIsInInGameSkillTree is cleared.
	/// </summary>
	public virtual IEnumerator MoveInGameInterface(bool bShow)
	{
		Game.Instance.PlayMainMenuSound();
		if(bShow)
		{
			iTween.MoveBy(BackToMenuButton.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			if(ScoreCountDisplay.gameObject.activeSelf)
				iTween.MoveBy(ScoreCountDisplay.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			yield return new WaitForSeconds(.25f);
			GlyphManager.Instance.OnSkillTreeOut();
			m_bIsInInGameSkillTree = false;
		}
		else
		{
			iTween.MoveBy(BackToMenuButton.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			if(ScoreCountDisplay.gameObject.activeSelf)
			iTween.MoveBy(ScoreCountDisplay.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			yield return new WaitForSeconds(.25f);
		}

		OnMenuMoveDone();
	}

	/// <summary>
	/// Hiding moves the right panel one screen width right and, only when bSlideTopPanel is true,
	/// the top panel one screen height up, storing that choice. Showing reverses the right panel
	/// and undoes the top panel only if the stored flag says it moved; for example, hide(false)
	/// then show leaves the top panel still.
	/// </summary>
	public virtual IEnumerator MoveMainMenu(bool bShow, bool bSlideTopPanel)
	{
		Game.Instance.PlayMainMenuSound();
		if(bShow)
		{
			iTween.MoveBy(m_MainMenuRight, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			if(m_bMainMenuTopPanelMoved)
				iTween.MoveBy(m_MainMenuTop, iTween.Hash("y", -Game.Instance.m_fScreenWorldHeight, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
		}
		else
		{
			iTween.MoveBy(m_MainMenuRight, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			m_bMainMenuTopPanelMoved = bSlideTopPanel;
			if(bSlideTopPanel)
				iTween.MoveBy(m_MainMenuTop, iTween.Hash("y", Game.Instance.m_fScreenWorldHeight, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
		}

		yield return new WaitForSeconds(.25f);

		OnMenuMoveDone();
	}

	/// <summary>
	/// Returns null when the object has no Dynamic_UI_Object; MoveArmory uses the result without a
	/// check, so Armory must carry one.
	/// </summary>
	public virtual Dynamic_UI_Object GetDynamicUIObject(GameObject go)
	{
		return go.GetComponent(typeof(Dynamic_UI_Object)) as Dynamic_UI_Object;
	}

	/// <summary>
	/// Show places the armory one screen width right of its base x, then tweens it left by that
	/// width so it ends on the base, while the camera moves to the armory point. The spark counter
	/// appears at menu height only after the slide. Hide removes the counter first, then returns
	/// the camera to MenuCameraPosition.
	/// </summary>
	public virtual IEnumerator MoveArmory(bool bShow)
	{
		Game.Instance.PlayArmorySound();
		if(bShow)
		{
			ActivateMenuDisplay();
			iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_ArmoryCameraPoint.position, "time", .25f, "easetype", iTween.EaseType.easeInOutQuad));
			Armory.gameObject.SetActive(true);
			Armory.localPosition = new Vector3(GetDynamicUIObject(Armory.gameObject).m_fBaseLocalPosition + Game.Instance.m_fScreenWorldWidth, Armory.localPosition.y, Armory.localPosition.z);
			iTween.MoveBy(Armory.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));

			yield return new WaitForSeconds(.25f);
			SparkDisplay.gameObject.SetActive(true);
			SparkCountDisplay.gameObject.SetActive(true);
			SparkCountDisplay.position = new Vector3(SparkCountDisplay.position.x, MenuSparkDisplayPoint.position.y, SparkCountDisplay.position.z);
		}
		else
		{
			SparkDisplay.gameObject.SetActive(false);
			SparkCountDisplay.gameObject.SetActive(false);
			iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", Game.Instance.MenuCameraPosition, "time", .25f, "easetype", iTween.EaseType.easeInOutQuad));
			iTween.MoveBy(Armory.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));

			yield return new WaitForSeconds(.25f);
		}

		OnMenuMoveDone();
	}

	/// <summary>
	/// Show starts the scroll and description 1.5 screen widths right, so a 1.5-width slide ends
	/// them at local x 0; UpdateSkillTree runs before the slide so entries are current as they
	/// arrive.
	/// </summary>
	public virtual IEnumerator MoveSkillTree(bool bShow)
	{
		Game.Instance.PlaySkillTreeSound();
		if(bShow)
		{
			MenuSkillScroll.gameObject.SetActive(true);
			MenuSkillScroll.localPosition = new Vector3(Game.Instance.m_fScreenWorldWidth * 1.5f, MenuSkillScroll.localPosition.y, MenuSkillScroll.localPosition.z);
			SkillDisplay.m_SkillDescriptionDisplay.gameObject.SetActive(true);
			SkillDisplay.m_SkillDescriptionDisplay.transform.localPosition = new Vector3(Game.Instance.m_fScreenWorldWidth * 1.5f, SkillDisplay.m_SkillDescriptionDisplay.transform.localPosition.y, SkillDisplay.m_SkillDescriptionDisplay.transform.localPosition.z);
			UpdateSkillTree();
			iTween.MoveBy(MenuSkillScroll.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth * 1.5f, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			iTween.MoveBy(SkillDisplay.m_SkillDescriptionDisplay.gameObject, iTween.Hash("x", -Game.Instance.m_fScreenWorldWidth * 1.5f, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));

			yield return new WaitForSeconds(.25f);
			SparkDisplay.gameObject.SetActive(true);
			SparkCountDisplay.gameObject.SetActive(true);
			// Inside the in-game skill tree the spark counter keeps its in-game height instead of
			// moving to the menu point.
			if(!m_bIsInInGameSkillTree)
				SparkCountDisplay.position = new Vector3(SparkCountDisplay.position.x, MenuSparkDisplayPoint.position.y, SparkCountDisplay.position.z);
		}
		else
		{
			// When going back to play the spark counter stays shown, since the in-game HUD also
			// uses it.
			if(m_eNextMenuState != MenuState.InGame)
			{
				SparkDisplay.gameObject.SetActive(false);
				SparkCountDisplay.gameObject.SetActive(false);
			}
			iTween.MoveBy(MenuSkillScroll.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth * 1.5f, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));
			iTween.MoveBy(SkillDisplay.m_SkillDescriptionDisplay.gameObject, iTween.Hash("x", Game.Instance.m_fScreenWorldWidth * 1.5f, "time", .25f, "islocal", true, "easetype", iTween.EaseType.easeInOutQuad));

			yield return new WaitForSeconds(.25f);
		}

		OnMenuMoveDone();
	}
}
