using UnityEngine;
using System.Collections;

/// <summary>
/// The in-game panel that asks whether to go back to the menu. MenuScript.BackToMenuButtonClick
/// shows it and pauses the game unless it was paused already (m_bAlreadyPaused).
/// </summary>
[System.Serializable]
public class BackToMenuConfirmationDisplay : MonoBehaviour
{
	public UIManager m_UIManager;
	public GameObject m_BackToMenuYesButton;
	public GameObject m_BackToMenuNoButton;

	public virtual void OnNo()
	{
		StartCoroutine_Auto(DoAnswer(m_BackToMenuNoButton, false));
	}

	public virtual void OnYes()
	{
		StartCoroutine_Auto(DoAnswer(m_BackToMenuYesButton, true));
	}

	// Either answer hides the panel and enables BackToMenuButton again (on Yes it is hidden in the
	// menu and the next round shows it enabled). No resumes only a game that this panel paused; Yes
	// resumes and ends the round.
	public virtual IEnumerator DoAnswer(GameObject button, bool bBackToMenu)
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(button, 1.0f);
		
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		
		m_UIManager.blockInput = false;
		gameObject.SetActive(false);
		Game.Instance.m_MenuScript.BackToMenuButton.controlIsEnabled = true;
		if(bBackToMenu || !Game.Instance.m_MenuScript.m_bAlreadyPaused)
			Game.Instance.Resume();
		if(bBackToMenu)
			GlyphManager.Instance.EndGame();
	}
}
