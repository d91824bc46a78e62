/*
 * Tests the options panel, which the constructor opens before each test. The "set" commands move
 * the sliders, and the volumes take effect at once. Confirm saves the volumes so they survive
 * Restart. Cancel puts back the volumes found when the panel opened and saves nothing. Reset
 * applies the game's base volumes.
 */
using CodeStage.AntiCheat;
using Xunit;

public class OptionsTests : SceneTest
{
	public OptionsTests()
	{
		Run("MenuScript.OptionButtonClick");
	}

	[Fact]
	public void SlidersSetTheVolumesAndConfirmSavesThem()
	{
		// Each slider sets its volume at once. Confirm plays the button sound at the new effects
		// volume 0.3 and saves all three, so they come back after Restart.
		Run("set OptionsManager.MusicVolumeSlider.Value 0.2",
			"set OptionsManager.SFXVolumeSlider.Value 0.3",
			"set OptionsManager.VoiceVolumeSlider.Value 0.4");
		Assert.Equal(0.2f, Scene.Game.MainAudioSource.volume);
		Assert.Equal(0.3f, Scene.Game.SFXVolume);
		Assert.Equal(0.4f, Scene.Game.VoiceVolume);
		Assert.Contains("sound m_ButtonAudioSource at volume 0.3", Run("MenuScript.ExitOptionComfirmButtonClick"));
		Restart();
		Assert.Equal(0.2f, Scene.Game.MainAudioSource.volume);
		Assert.Equal(0.3f, Scene.Game.SFXVolume);
		Assert.Equal(0.4f, Scene.Game.VoiceVolume);
	}

	[Fact]
	public void CancelRestoresTheVolumesAndSavesNothing()
	{
		// Cancel puts back 0.5 music and 1.0 effects, the values of a fresh prefs file, moves the
		// music slider back, and writes no music key.
		Run("set OptionsManager.MusicVolumeSlider.Value 0.2",
			"set OptionsManager.SFXVolumeSlider.Value 0.3",
			"MenuScript.ExitOptionCancelButtonClick");
		Assert.Equal(0.5f, Scene.Game.MainAudioSource.volume);
		Assert.Equal(1.0f, Scene.Game.SFXVolume);
		Assert.Equal(0.5f, Scene.Options.MusicVolumeSlider.Value);
		Assert.False(PlayerPrefsObscured.HasKey(Scene.Game.MusicVolumeKey));
	}

	[Fact]
	public void ResetPutsTheBaseVolumesBack()
	{
		// Reset applies the base music and voice volumes and moves the voice slider to the base
		// value as well.
		Run("set OptionsManager.MusicVolumeSlider.Value 0.2",
			"set OptionsManager.VoiceVolumeSlider.Value 0.1",
			"OptionsManager.ResetToDefault");
		Assert.Equal(Scene.Game.BaseMusicVolume, Scene.Game.MainAudioSource.volume);
		Assert.Equal(Scene.Game.BaseVoiceVolume, Scene.Game.VoiceVolume);
		Assert.Equal(Scene.Game.BaseVoiceVolume, Scene.Options.VoiceVolumeSlider.Value);
	}

	[Fact]
	public void TestButtonsPlayAtTheirVolumes()
	{
		// Each test button plays its sound at the volume its slider set: 0.4 for voice and 0.3 for
		// effects.
		Run("set OptionsManager.VoiceVolumeSlider.Value 0.4",
			"set OptionsManager.SFXVolumeSlider.Value 0.3");
		Assert.Contains("sound m_AttackVoiceAudioSource at volume 0.4", Run("OptionsManager.TestVoice"));
		Assert.Contains("sound m_TestAudioSource at volume 0.3", Run("OptionsManager.TestSFX"));
	}
}
