using UnityEngine;
using System.Collections;

/// <summary>
/// The player's ninja. From the menu it jumps into the game and stands again once it lands.
/// </summary>
[System.Serializable]
public class Ninja : BaseNinja
{
	public NinjaArmor NinjaArmor;
	public AudioSource m_AttackVoiceAudioSource;
	public float m_fMenuJumpTime = 0.5f;
	private Vector3 m_vStartPosition;

	public virtual void Awake()
	{
		m_vStartPosition = transform.position;
	}

	public virtual void MenuJump()
	{
		m_eState = State.Jumping;
		StartCoroutine(DoMenuJump());
	}

	public virtual IEnumerator DoMenuJump()
	{
		yield return new WaitForSeconds(m_fMenuJumpTime);
		m_eState = State.Standing;
	}

	// Puts the ninja back where the scene placed it.
	public virtual void ResetNinja()
	{
		transform.position = m_vStartPosition;
	}

	public virtual void PlayAttackVoiceAudio()
	{
		m_AttackVoiceAudioSource.volume = Game.Instance.VoiceVolume;
		m_AttackVoiceAudioSource.Play();
	}
}
