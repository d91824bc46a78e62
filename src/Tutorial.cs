using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tutorial's pages, shown one at a time from page 0.
/// </summary>
[System.Serializable]
public class Tutorial : MonoBehaviour
{
	public List<GameObject> m_Pages;
	private int m_iPage;

	public virtual void Show()
	{
		m_iPage = 0;
		ShowPage();
	}

	public virtual void Hide()
	{
		foreach(GameObject page in m_Pages)
			page.SetActive(false);
	}

	public virtual int GetPage()
	{
		return m_iPage;
	}

	// After the last page comes the first again.
	public virtual void OnNext()
	{
		m_iPage = (m_iPage + 1) % m_Pages.Count;
		ShowPage();
	}

	private void ShowPage()
	{
		for(int i = 0; i < m_Pages.Count; i++)
			m_Pages[i].SetActive(i == m_iPage);
	}
}
