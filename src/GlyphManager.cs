using UnityEngine;

/// <summary>
/// Runs the round's play. It starts when the menu gives way to the game, stops while the in-game skill
/// tree is open and resumes when the tree is out.
/// </summary>
[System.Serializable]
public class GlyphManager : MonoBehaviour
{
	public static GlyphManager Instance;
	[System.NonSerialized]
	public bool m_bPlaying = false;

	public virtual void Awake()
	{
		Instance = this;
	}

	public virtual void Update()
	{
		if(m_bPlaying && Game.Instance.m_MenuScript.IsInInGameSkillTree())
			m_bPlaying = false;
	}

	// The menu is disabled, so MenuScript.OnDisable brings up the in-game interface.
	public virtual void StartGame()
	{
		Game.Instance.bMenuOver = true;
		Game.Instance.m_MenuScript.enabled = false;
		m_bPlaying = true;
	}

	public virtual void OnSkillTreeOut()
	{
		m_bPlaying = true;
	}
}
