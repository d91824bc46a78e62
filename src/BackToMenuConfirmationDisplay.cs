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
		StartCoroutine_Auto(DoOnNo());
	}

	public virtual IEnumerator DoOnNo()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_BackToMenuNoButton, 1.0f);
		
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		
		m_UIManager.blockInput = false;
		gameObject.SetActive(false);
		Game.Instance.m_MenuScript.BackToMenuButton.controlIsEnabled = true;
		if(!Game.Instance.m_MenuScript.m_bAlreadyPaused)
			Game.Instance.Resume();
	}

	public virtual void OnYes()
	{
		StartCoroutine_Auto(DoOnYes());
	}

	public virtual IEnumerator DoOnYes()
	{
		Game.Instance.PlayButtonSound();
		m_UIManager.blockInput = true;
		
		Game.Instance.DoButtonScaleBump(m_BackToMenuYesButton, 1.0f);
		
		yield return new WaitForSeconds(MenuScript.ButtonWaitTime);
		
		m_UIManager.blockInput = false;
		gameObject.SetActive(false);
		// The button is hidden in the menu; the next round shows it enabled.
		Game.Instance.m_MenuScript.BackToMenuButton.controlIsEnabled = true;
		Game.Instance.Resume();
		GlyphManager.Instance.EndGame();
	}
}
