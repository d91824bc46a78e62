/*
 * Exposes the challenge displays through a static Instance set in Awake, refreshes their text from
 * saved prefs, and shows or hides them all at once.
 */
using UnityEngine;
using CodeStage.AntiCheat;
using System.Collections.Generic;

/// <summary>
/// The challenges panel. Each display shows the progress saved under its object's name.
/// </summary>
[System.Serializable]
public class ChallengeManager : MonoBehaviour
{
	public static ChallengeManager Instance;
	public List<SpriteText> m_ChallengeDisplays;

	public virtual void Awake()
	{
		Instance = this;
	}

	public virtual void SetChallengeDisplaysProgress()
	{
		// A display with no saved progress under its name shows "0", since GetInt falls back to 0.
		foreach(SpriteText display in m_ChallengeDisplays)
			display.Text = string.Empty + PlayerPrefsObscured.GetInt(display.gameObject.name, 0);
	}

	public virtual void ShowDisplays()
	{
		foreach(SpriteText display in m_ChallengeDisplays)
			display.gameObject.SetActive(true);
	}

	public virtual void HideDisplays()
	{
		foreach(SpriteText display in m_ChallengeDisplays)
			display.gameObject.SetActive(false);
	}
}
