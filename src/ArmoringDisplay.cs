using UnityEngine;
using CodeStage.AntiCheat;

/// <summary>
/// One armour piece of the armory. All pieces of a list share the list's PeiceKey, under which the
/// count of unlocked pieces is saved, and under EquippedKey + PeiceKey the index of the equipped one.
/// </summary>
[System.Serializable]
public class ArmoringDisplay : MonoBehaviour
{
	public static string EquippedKey = "Equipped";
	public static SpriteText TotalArmorRatingDisplay;
	public static ArmorDetailsDisplay m_ArmorDetailsDisplay;

	public string PeiceKey;
	// The piece's place in its list.
	public int m_iIndex;
	public int m_iCost;
	public SpriteText m_CostText;
	public GameObject m_Lock;
	// The piece as the ninja wears it.
	public GameObject m_NinjaPeice;

	public virtual void SetCost()
	{
		m_CostText.Text = string.Empty + m_iCost;
	}

	// The first piece is always unlocked, then one more for each unlock bought.
	public virtual void EnableDisplay(int iUnlocked)
	{
		m_Lock.SetActive(m_iIndex > iUnlocked);
	}

	public virtual void EquipAtStart()
	{
		m_NinjaPeice.SetActive(PlayerPrefsObscured.GetInt(EquippedKey + PeiceKey, 0) == m_iIndex);
	}
}
