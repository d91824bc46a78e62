/*
 * Options panel that previews music, effects and voice volumes live on Game.Instance, then either
 * stores them or rolls them back. Init copies the current volumes into the sliders and into
 * private base fields. The Update methods push slider values to Game while the player drags,
 * Comfirm writes them to PlayerPrefsObscured, and Cancel restores the values captured by Init.
 * Start also narrows the panel to fit the screen width.
 */
using UnityEngine;
using CodeStage.AntiCheat;

[System.Serializable]
public class OptionsManager : MonoBehaviour
{
	public UISlider MusicVolumeSlider;
	public UISlider SFXVolumeSlider;
    public UISlider VoiceVolumeSlider;

    public GameObject m_TestVoiceButton;
    public GameObject m_TestSoundButton;
    public GameObject m_DefaultButton;

    public GameObject m_TopScroll;
	
	private float BaseMusicVolume;
	private float BaseSFXVolume;
    private float BaseVoiceVolume;

    private float m_fBaseButtonScale;

    public AudioSource SFXTestAudioSource;

	public void Start()
    {
        // The test sound button's x scale is the base used for the press animation of both test
        // buttons.
        m_fBaseButtonScale = m_TestSoundButton.transform.localScale.x;

        // Only the x scale shrinks, and only when the scroll is too wide. For example, a scroll 12
        // units wide on a 10-unit screen gives a ratio of 0.833, so an x scale of 1 becomes 0.833;
        // a narrower scroll leaves the scale unchanged.
        if(m_TopScroll.renderer.bounds.size.x > Game.Instance.m_fScreenWorldWidth)
        {
            float scaleRatio = Game.Instance.m_fScreenWorldWidth / m_TopScroll.renderer.bounds.size.x;
            float oldScale = this.transform.localScale.x;
            this.transform.localScale = new Vector3( oldScale * scaleRatio,
                                                     this.transform.localScale.y,
                                                     this.transform.localScale.z);
        }

	}
		
	public void Comfirm()
	{
		PlayerPrefsObscured.SetFloat(Game.Instance.SFXVolumeKey, SFXVolumeSlider.Value);
		PlayerPrefsObscured.SetFloat (Game.Instance.MusicVolumeKey, MusicVolumeSlider.Value);
        PlayerPrefsObscured.SetFloat(Game.Instance.VoiceVolumeKey, VoiceVolumeSlider.Value);
	}

	/// <summary>
	/// Restores the values from the last Init; if Init never ran, the base fields are still 0 and
	/// all three volumes become 0.
	/// </summary>
	public void Cancel()
	{
		Game.Instance.SFXVolume = BaseSFXVolume;
		Game.Instance.MainAudioSource.volume = BaseMusicVolume;
        Game.Instance.VoiceVolume = BaseVoiceVolume;
	}

	public void Init()
	{
		// Chained assignment: the current Game volume becomes the rollback base, the slider
		// position and the slider's default in one step.
		BaseSFXVolume = SFXVolumeSlider.Value = SFXVolumeSlider.defaultValue = Game.Instance.SFXVolume;
		BaseMusicVolume = MusicVolumeSlider.Value = MusicVolumeSlider.defaultValue =  Game.Instance.MainAudioSource.volume;
        BaseVoiceVolume = VoiceVolumeSlider.Value = VoiceVolumeSlider.defaultValue = Game.Instance.VoiceVolume;
	}
	
	/// <summary>
	/// Called as the slider moves; the change is heard at once but is not stored until Comfirm.
	/// </summary>
	public void UpdateMusicVolume()
	{
		Game.Instance.MainAudioSource.volume = MusicVolumeSlider.Value;
	}
	
	public void UpdateSFXVolume()
	{
		Game.Instance.SFXVolume = SFXVolumeSlider.Value;
	}

    public void UpdateVoiceVolume()
    {
        Game.Instance.VoiceVolume = VoiceVolumeSlider.Value;
    }

    public void ResetToDefault()
    {
        Game.Instance.DoButtonScaleBump(m_DefaultButton, 1.5f);
        
        // Sets both the live volume and the slider from Game's base volumes; nothing is written to
        // PlayerPrefsObscured here.
        Game.Instance.MainAudioSource.volume = MusicVolumeSlider.Value = Game.Instance.BaseMusicVolume;
        Game.Instance.SFXVolume = SFXVolumeSlider.Value = Game.Instance.BaseSFXVolume;
        Game.Instance.VoiceVolume = VoiceVolumeSlider.Value = Game.Instance.BaseVoiceVolume;
        Game.Instance.PlayButtonSound();
    }

    public void TestVoice()
    {
        Game.Instance.m_Ninja.PlayAttackVoiceAudio();
        // Resets x and y to the base before ScaleFrom, which tweens from 80% back to the current
        // scale, so a press during a running tween still ends at full size.
        m_TestVoiceButton.transform.localScale = new Vector3 (m_fBaseButtonScale, m_TestVoiceButton.transform.localScale.y, m_TestVoiceButton.transform.localScale.z); 
        m_TestVoiceButton.transform.localScale = new Vector3 (m_TestVoiceButton.transform.localScale.x, m_fBaseButtonScale, m_TestVoiceButton.transform.localScale.z); 

        iTween.ScaleFrom (m_TestVoiceButton, iTween.Hash("x", m_fBaseButtonScale * 0.8f, "y", m_fBaseButtonScale * 0.8f,
                                                         "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
    }

    public void TestSFX()
    {
        Game.Instance.PlayTestSound ();
        m_TestSoundButton.transform.localScale = new Vector3 (m_fBaseButtonScale, m_TestSoundButton.transform.localScale.y, m_TestSoundButton.transform.localScale.z); 
        m_TestSoundButton.transform.localScale = new Vector3 (m_TestSoundButton.transform.localScale.x, m_fBaseButtonScale, m_TestSoundButton.transform.localScale.z);

        iTween.ScaleFrom (m_TestSoundButton, iTween.Hash("x", m_fBaseButtonScale * 0.8f, "y", m_fBaseButtonScale * 0.8f,
                                                         "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
    }
}
