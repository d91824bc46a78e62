// Stand-in for the ad plug-ins (Adunion4Unity's banner and links, ChartBoost's in-game ad), not the
// services: they write what a player would see to Debug's log. The in-game ad reports
// HSConfirmationDiaplay.AddsOverEvent to its listeners when the player closes it.
using UnityEngine;

public class Adunion4Unity
{
	public static Adunion4Unity Instance = new Adunion4Unity();

	public void showBannerAd(int position)
	{
		Debug.Log("ad banner shown");
	}

	public void closeBannerAd()
	{
		Debug.Log("ad banner closed");
	}

	public void linkTo(string page)
	{
		Debug.Log("ad link opened " + page);
	}
}

public class ChartBoostInGameAdd : DTMonoBehaviour
{
	public void Activate()
	{
		Debug.Log("ad in-game shown");
	}

	// The player closes the ad.
	public void Close()
	{
		Debug.Log("ad in-game closed");
		DispatchEvent(HSConfirmationDiaplay.AddsOverEvent);
	}
}
