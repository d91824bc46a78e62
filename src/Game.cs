/*
 * Publishes the Game through the static Instance, set in Awake, and other scripts reach the
 * scene's managers through it. Awake also measures the 2D view in world units, keeps the main
 * camera's starting spot and reads the saved volumes. Sounds go through PlaySound at the SFX
 * volume. The mission, the spawn clock and the pause are plain state that other scripts read and
 * set.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat;

public enum AndroidPlatform {
	Google,
	GoogleNoBilling,
	Amazon,
}

/// <summary>
/// The game's hub, reached through Game.Instance: the scene's managers, the screen's size in world
/// units, the sounds and volumes, the saved mission and the pause.
/// </summary>
[System.Serializable]
public class Game : MonoBehaviour
{
	public static Game Instance;
	public static string AddsRemovedKey = "AddsRemoved";
	private static string MissionKey = "Mission";

	public MenuScript m_MenuScript;
	public ScoreManager m_ScoreManager;
	public Ninja m_Ninja;
	public WeatherManager m_WeatherManager;
	public AndroidPlatform m_AndroidPlatform;
	[System.NonSerialized]
	public Difficulty m_Difficulty;
	[System.NonSerialized]
	public int m_CurrentMode;
	[System.NonSerialized]
	public bool bMenuOver = false;

	public Camera m_Camera;
	public Camera m_Camera2D;
	[System.NonSerialized]
	public float m_fScreenWorldWidth;
	[System.NonSerialized]
	public float m_fScreenWorldHeight;
	[System.NonSerialized]
	public Vector3 MenuCameraPosition;

	public AudioSource MainAudioSource;
	public AudioSource m_ButtonAudioSource;
	public AudioSource m_PaperAudioSource;
	public AudioSource m_MainMenuAudioSource;
	public AudioSource m_ArmoryAudioSource;
	public AudioSource m_SkillTreeAudioSource;
	public AudioSource m_GongAudioSource;
	public AudioSource m_BuyAudioSource;
	public AudioSource m_ErrorAudioSource;
	public AudioSource m_TestAudioSource;

	public string SFXVolumeKey = "SFXVolume";
	public string MusicVolumeKey = "MusicVolume";
	public string VoiceVolumeKey = "VoiceVolume";
	public float BaseMusicVolume = 0.5f;
	public float BaseSFXVolume = 1.0f;
	public float BaseVoiceVolume = 1.0f;
	[System.NonSerialized]
	public float SFXVolume;
	[System.NonSerialized]
	public float VoiceVolume;

	// Sparks earned in a round are added with this multiplier.
	[System.NonSerialized]
	public int m_iSparksMultiplier = 1;
	[System.NonSerialized]
	public float m_fNextSpawnTime;
	/// <summary>
	/// Zero until LoadSavedMission reads the saved value; ResetMission writes zero back to prefs at
	/// once.
	/// </summary>
	private int m_iMission;
	private bool m_bPaused = false;

	public virtual void Awake()
	{
		Instance = this;
		// The 2D view's size in world units, from its bottom left to its top right corner.
		Vector3 vSize = m_Camera2D.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)) - m_Camera2D.ScreenToWorldPoint(Vector3.zero);
		m_fScreenWorldWidth = vSize.x;
		m_fScreenWorldHeight = vSize.y;
		// Taken at wake time, so it holds wherever the scene placed the main camera.
		MenuCameraPosition = m_Camera.transform.position;

		SFXVolume = PlayerPrefsObscured.GetFloat(SFXVolumeKey, BaseSFXVolume);
		// Music volume goes straight onto MainAudioSource. SFX and voice are kept in fields and
		// applied by PlaySound and the ninja's voice at each play. A missing key gives the Base
		// value, e.g. 0.5 for music.
		MainAudioSource.volume = PlayerPrefsObscured.GetFloat(MusicVolumeKey, BaseMusicVolume);
		VoiceVolume = PlayerPrefsObscured.GetFloat(VoiceVolumeKey, BaseVoiceVolume);
	}

	/// <summary>
	/// The tap feedback: the button goes back to its base scale, then grows from 80% of it.
	/// </summary>
	public virtual void DoButtonScaleBump(GameObject button, float fBaseScale)
	{
		// Resetting the scale first means a second tap mid-bump still ends at the base scale; with
		// fBaseScale 1 the button grows from 0.8 to 1 over 0.25 seconds.
		button.transform.localScale = new Vector3(fBaseScale, fBaseScale, button.transform.localScale.z);
		iTween.ScaleFrom(button, iTween.Hash("x", fBaseScale * 0.8f, "y", fBaseScale * 0.8f, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
	}

	public virtual void PlayButtonSound() { PlaySound(m_ButtonAudioSource); }
	public virtual void PlayPaperSound() { PlaySound(m_PaperAudioSource); }
	public virtual void PlayMainMenuSound() { PlaySound(m_MainMenuAudioSource); }
	public virtual void PlayArmorySound() { PlaySound(m_ArmoryAudioSource); }
	public virtual void PlaySkillTreeSound() { PlaySound(m_SkillTreeAudioSource); }
	public virtual void PlayGongSound() { PlaySound(m_GongAudioSource); }
	public virtual void PlayBuySound() { PlaySound(m_BuyAudioSource); }
	public virtual void PlayErrorSound() { PlaySound(m_ErrorAudioSource); }
	public virtual void PlayTestSound() { PlaySound(m_TestAudioSource); }

	public virtual void PlaySound(AudioSource sound)
	{
		sound.volume = SFXVolume;
		sound.Play();
	}

	public virtual void PlayMainTheme()
	{
		MainAudioSource.Play();
	}

	public virtual void LoadSavedMission()
	{
		m_iMission = PlayerPrefsObscured.GetInt(MissionKey, 0);
	}

	public virtual int GetMission()
	{
		return m_iMission;
	}

	public virtual void ResetMission()
	{
		m_iMission = 0;
		PlayerPrefsObscured.SetInt(MissionKey, m_iMission);
	}

	public virtual void ResetEnemiesSpawning()
	{
		// Needs m_Difficulty set first; with Time.time 10 and a spawn delay of 2, the next spawn
		// is due at 12.
		m_fNextSpawnTime = Time.time + m_Difficulty.m_fSpawnDelay;
	}

	// Phones are wider than 16:10; tablets are not.
	public virtual bool IsOnTablet()
	{
		// Max over min ignores orientation: 2048x1536 gives 1.33, a tablet; 1920x1080 gives 1.78,
		// a phone; exactly 1.6, as with 1280x800, counts as a tablet.
		return (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height) <= 1.6f;
	}

	// DoOnShopDailyRewardClicked stores the day of the year on which the reward was claimed.
	public virtual bool CanHaveDailyReward()
	{
		// The default 0 never matches DayOfYear, which runs 1 to 366, so the reward stays open
		// until one is claimed; a claim on day 45 blocks only day 45, in any year.
		return PlayerPrefsObscured.GetInt("DailyRewardDay", 0) != DateTime.Now.DayOfYear;
	}

	public virtual void EnableDoubledSparks()
	{
		m_iSparksMultiplier = 2;
	}

	public virtual void Pause()
	{
		m_bPaused = true;
	}

	public virtual void Resume()
	{
		m_bPaused = false;
	}

	public virtual bool IsPaused()
	{
		return m_bPaused;
	}
}
