/*
 * FillScrollList starts a coroutine that waits for the current mode's scores from HSController and
 * adds one numbered SpriteText per line. It never clears the list, so EmptyScrollList goes first
 * for a fresh list. m_Loading covers the wait, and Cancel stops it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The highscores list: loads the current mode's scores from the server, one entry each.
/// </summary>
[System.Serializable]
public class HSDisplay : MonoBehaviour
{
	public HSController m_HSController;
	public UIScrollList m_ScrollList;
	[System.NonSerialized]
	public bool m_Loading = false;

	public virtual void FillScrollList()
	{
		StartCoroutine(DoFillScrollList());
	}

	public virtual IEnumerator DoFillScrollList()
	{
		m_Loading = true;
		WWW www = m_HSController.getScores(Game.Instance.m_CurrentMode);
		yield return www;
		m_Loading = false;
		int iRank = 0;
		foreach(string szLine in www.text.Split('\n'))
		{
			string[] szFields = szLine.Split('\t');
			// Lines without a tab, such as the empty one after a final newline, are skipped and
			// take no rank.
			if(szFields.Length < 2)
				continue;
			iRank++;
			SpriteText entry = new GameObject("HighScore" + iRank).AddComponent(typeof(SpriteText)) as SpriteText;
			entry.Text = iRank + ". " + szFields[0] + " " + szFields[1];
			m_ScrollList.AddItem(entry.gameObject);
		}
	}

	public virtual void EmptyScrollList()
	{
		m_ScrollList.ClearList(true);
	}

	public virtual void Cancel()
	{
		StopAllCoroutines();
		m_Loading = false;
	}
}
