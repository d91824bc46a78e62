using UnityEngine;

/// <summary>
/// Runs the round's play. It starts when the menu gives way to the game, stops while the in-game skill
/// tree is open and resumes when the tree is out. It ends when the score panel's dialog is over.
/// </summary>
[System.Serializable]
public class GlyphManager : DTMonoBehaviour
{
	public static GlyphManager Instance;
	public HSConfirmationDiaplay m_HSConfirmationDiaplay;
	[System.NonSerialized]
	public bool m_bPlaying = false;

	public virtual void Awake()
	{
		Instance = this;
	}

	public virtual void Start()
	{
		m_HSConfirmationDiaplay.AddEventListener(HSConfirmationDiaplay.DialogOverEvent, this);
	}

	public virtual void OnEvent(DTEvent @event)
	{
		EndGame();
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

	// Undoes StartGame: MenuScript.OnEnable brings the menu buttons back and ResetMenu the rest.
	public virtual void EndGame()
	{
		m_bPlaying = false;
		m_HSConfirmationDiaplay.gameObject.SetActive(false);
		Game.Instance.bMenuOver = false;
		Game.Instance.m_MenuScript.enabled = true;
		Game.Instance.m_MenuScript.ResetMenu();
	}

	public virtual void OnSkillTreeOut()
	{
		m_bPlaying = true;
	}
}
