/*
 * Queues challenge-complete notifications and shows them one at a time. AddNotification appends an
 * entry. On each Update, while the popup is hidden and the in-game skill tree is closed, the
 * oldest entry's points are displayed, added to the score, and the entry is dropped.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class ChallengeCompleteNotificationManager : UnityEngine.MonoBehaviour
{
	public ChallengeCompleteNotificationManager()
	{
		NotificationTitleList = new List<string>();
		NotificationLevelList = new List<string>();
		NotificationPointsList = new List<int>();
	}

	/// <summary>
	/// These three lists stay index-aligned: they are added to together and removed from together
	/// at index 0.
	/// </summary>
	private List<string> NotificationTitleList;
	private List<string> NotificationLevelList;
	private List<int> NotificationPointsList;
	public ChallengeCompleteNotification m_ChallengeCompleteNotification;
	public virtual void Start()
	{
		m_ChallengeCompleteNotification.gameObject.SetActive(false);
	}
	
	public virtual void Update()
	{
		if (NotificationTitleList.Count > 0 && !m_ChallengeCompleteNotification.gameObject.activeSelf && !Game.Instance.m_MenuScript.IsInInGameSkillTree()) {
			// The level text field shows the points, so 50 points displays as "50".
			m_ChallengeCompleteNotification.m_LevelText.Text = RuntimeServices.op_Addition(string.Empty, NotificationPointsList[0]);
			Game.Instance.m_ScoreManager.AddToScore(NotificationPointsList[0], 1);
			// Once active, the popup blocks the next entry until it is hidden again.
			m_ChallengeCompleteNotification.gameObject.SetActive(true);
			NotificationTitleList.RemoveAt(0);
			NotificationLevelList.RemoveAt(0);
			NotificationPointsList.RemoveAt(0);
			m_ChallengeCompleteNotification.audio.Play();
		}
	}
	
	public virtual void AddNotification(string szTitle, string szLevel, int iPoints)
	{
		NotificationTitleList.Add(szTitle);
		NotificationLevelList.Add(szLevel);
		NotificationPointsList.Add(iPoints);
	}
}
