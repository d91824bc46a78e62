/*
 * Tests the shop. It opens from the main menu or the armory and goes back to where it came from.
 * Its daily reward is paid once per day of the year. The free-sparks offers panel adds points from
 * server events. A bundle purchase either fails with a message or adds sparks and removes ads.
 * Bundles are offered only when billing and exactly three products are available.
 * IAP.purchasesSucceed chooses whether a purchase succeeds, and Dispose resets it.
 */
using System;
using CodeStage.AntiCheat;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
	[Fact]
	public void TheShopOpensWithTheSparksAndGoesBackWhereItCameFrom()
	{
		// 41.9 sparks show as "41", cut to a whole number.
		Scene.Game.m_ScoreManager.AddToScore(41.9f, 1);
		Run("MenuScript.OnShopClicked");
		Assert.Equal(MenuState.Shop, Scene.Menu.m_eMenuState);
		Assert.Equal(0, X("m_MainMenuShop"));
		Assert.Equal("41", Text("m_ShopSparks"));
		Run("MenuScript.OnShopBackClicked");
		Assert.Equal(MenuState.MainMenu, Scene.Menu.m_eMenuState);

		// Opened from the armory, the shop's back returns to the armory rather than the main menu.
		Run("MenuScript.ArmoryButtonClick", "MenuScript.OnArmoryShopClicked");
		Assert.Equal(MenuState.Shop, Scene.Menu.m_eMenuState);
		Run("MenuScript.OnShopBackClicked");
		Assert.Equal(MenuState.Armory, Scene.Menu.m_eMenuState);
	}

	[Fact]
	public void TheDailyRewardIsGivenOnceADayAndItsDisabledButtonRefusesTaps()
	{
		Run("MenuScript.OnShopClicked");
		Assert.True(Scene.Menu.m_ShopDailyRewardButton.controlIsEnabled);
		// The first tap pays 2500 and disables the button, so the second tap is refused and
		// nothing more is paid.
		string said = Run("MenuScript.OnShopDailyRewardClicked", "MenuScript.OnShopDailyRewardClicked");
		Assert.Contains("tap refused: m_ShopDailyRewardButton is hidden or disabled", said);
		Assert.Equal(2500, Sparks);
		Assert.Equal("2500", Text("m_ShopSparks"));
		Assert.False(Scene.Menu.m_ShopDailyRewardButton.controlIsEnabled);
		Assert.Equal(0.25f, Alpha("m_ShopDailyRewardButtonText"));
		Assert.False(Scene.Game.CanHaveDailyReward());

		// Setting the stored day to yesterday's day of the year and restarting re-enables the
		// reward without changing the sparks.
		PlayerPrefsObscured.SetInt("DailyRewardDay", DateTime.Now.AddDays(-1).DayOfYear);
		Restart();
		Assert.Equal(2500, Sparks);
		Run("MenuScript.OnShopClicked");
		Assert.True(Scene.Menu.m_ShopDailyRewardButton.controlIsEnabled);
	}

	[Fact]
	public void FreeSparksLeadToTheOffersPanelWhosePointsAreAdded()
	{
		Run("MenuScript.OnShopClicked", "MenuScript.OnShopFreeSparksClicked");
		Assert.Equal(MenuState.Tapjoy, Scene.Menu.m_eMenuState);
		Assert.Equal(0, X("m_MainMenuTapjoy"));
		// The offer wall shows its contacting message and dims the back button. A 300-point update
		// followed by a successful spend adds 300 sparks and saves the score in the prefs.
		Run("MenuScript.OnTapjoyOfferWallClicked");
		Assert.Equal("Contacting Server...", Text("m_TapjoyMessage"));
		Assert.Equal(0.25f, Alpha("m_TapjoyBackButtonText"));
		Run("MenuScript.getUpdatePointsEvent 300", "MenuScript.getSpendPointsResponseEvent ok");
		Assert.Equal(300, Sparks);
		Assert.Equal("You got free sparks!", Text("m_TapjoyMessage"));
		Assert.Equal("300", Text("m_TapjoyReward"));
		Assert.True(Shown("m_TapjoySpark"));
		Assert.Equal(1, Alpha("m_TapjoyBackButtonText"));
		Assert.Equal(300, PlayerPrefsObscured.GetFloat(ScoreManager.ScoreKey, 0));
		Run("MenuScript.OnTapjoyBackClicked");
		Assert.Equal(MenuState.Shop, Scene.Menu.m_eMenuState);
	}

	[Fact]
	public void TheOffersPanelTellsOfNoPointsAndOfServerErrors()
	{
		// Retry shows the load icon. Zero points play the error sound and hide the icon. Failed
		// update or spend events show the server error.
		Run("MenuScript.OnShopClicked", "MenuScript.OnShopFreeSparksClicked", "MenuScript.OnTapjoyRetryClicked");
		Assert.True(Shown("m_TapjoyLoadIcon"));
		Assert.Contains("sound m_ErrorAudioSource", Run("MenuScript.getUpdatePointsEvent 0"));
		Assert.StartsWith("No free sparks awarded.", Text("m_TapjoyMessage"));
		Assert.False(Shown("m_TapjoyLoadIcon"));
		Run("MenuScript.getUpdatePointsFailedEvent timeout");
		Assert.StartsWith("There was an error contacting the server.", Text("m_TapjoyMessage"));
		Run("MenuScript.getSpendPointsResponseFailedEvent timeout");
		Assert.StartsWith("There was an error contacting the server.", Text("m_TapjoyMessage"));
		// An ad that loads shows no error and keeps the contacting message; one that fails shows
		// the server error. Through all of this input stays free and no sparks are added.
		Run("MenuScript.OnTapjoyRetryClicked");
		Assert.DoesNotContain("sound m_ErrorAudioSource", Run("MenuScript.fullScreenAdDidLoadEvent True"));
		Assert.Equal("Contacting Server...", Text("m_TapjoyMessage"));
		Run("MenuScript.fullScreenAdDidLoadEvent False");
		Assert.StartsWith("There was an error contacting the server.", Text("m_TapjoyMessage"));
		Assert.False(Scene.Menu.m_UIManager.blockInput);
		Assert.Equal(0, Sparks);
	}

	[Fact]
	public void AnUnpaidBundleShowsNoPurchaseAndFreesTheShop()
	{
		Run("MenuScript.OnShopClicked");
		// Without payment, bundle 2 shows "No Purchase!" with the error sound. It hides the server
		// message, frees input, restores the text alpha, and adds no sparks and no ad removal.
		string said = Run("MenuScript.OnShopBundle2Clicked");
		Assert.Contains("purchase mediumbundlenew not paid", said);
		Assert.Contains("m_ServerMessage: text \"Contacting server...\"", said);
		Assert.Contains("sound m_ErrorAudioSource", said);
		Assert.Equal("No Purchase!", Text("m_ShopMessageTitle"));
		Assert.True(Shown("m_ShopMessage"));
		Assert.False(Shown("m_ServerMessage"));
		Assert.False(Scene.Menu.m_UIManager.blockInput);
		Assert.Equal(1, Alpha("m_ShopTexts0"));
		Assert.Equal(0, Sparks);
		Assert.False(PlayerPrefsObscured.HasKey(Game.AddsRemovedKey));
	}

	[Fact]
	public void APaidBundleAddsSparksAndRemovesAds()
	{
		// A paid bundle 3 adds 1500000 sparks, closes the banner and saves the ads-removed key.
		// The multiplier becomes 2 and the sparks survive Restart.
		IAP.purchasesSucceed = true;
		Run("MenuScript.OnShopClicked");
		string said = Run("MenuScript.OnShopBundle3Clicked");
		Assert.Contains("purchase bigbundlenew paid", said);
		Assert.Contains("ad banner closed", said);
		Assert.Equal(1500000, Sparks);
		Assert.Equal("1500000", Text("m_ShopSparks"));
		Assert.Equal("Success!", Text("m_ShopMessageTitle"));
		Assert.True(PlayerPrefsObscured.HasKey(Game.AddsRemovedKey));
		Assert.Equal(2, Scene.Game.m_iSparksMultiplier);
		Restart();
		Assert.Equal(1500000, Sparks);
	}

	[Fact]
	public void TheShopMessageClosesOnOK()
	{
		// OK closes the shop message that an unpaid bundle opened.
		Run("MenuScript.OnShopClicked", "MenuScript.OnShopBundle1Clicked");
		Assert.True(Shown("m_ShopMessage"));
		Run("MenuScript.OnShopMessageOK");
		Assert.False(Shown("m_ShopMessage"));
	}

	[Fact]
	public void BundlesAreOfferedOnlyWithThreeProducts()
	{
		// A product list without three products hides the bundles. Billing support shows them
		// again, and no billing hides them.
		Assert.True(Shown("m_ShopBundle1Button"));
		Scene.Menu.requestProductDataHandler(new System.Collections.Generic.List<IAPProduct>());
		Assert.False(Shown("m_ShopBundle1Button"));
		Scene.Menu.OnBillingSupportedEvent();
		Assert.True(Shown("m_ShopBundle3Button"));
		Scene.Menu.OnBillingNotSupportedEvent("no billing");
		Assert.False(Shown("m_ShopBundle3Button"));
	}
}
