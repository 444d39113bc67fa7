/*
 * Checks the unlock popup for a locked item and the surprise's free first use and coin price.
 * PlayerPrefs is used to set and read the coin balance, and NewStart checks that an unlock lasts.
 */
using System.Linq;

using UnityEngine;
using Xunit;

public class ShopTests : Play {
	[Fact]
	public void UnlockingOpensTheWholeCategoryForGood() {
		OpenCategory("C00001");
		Do("tap Item 3");
		Assert.Contains("Title \"Hair\"", Screen);
		Assert.Contains("Message \"Unlock Hair?\"", Screen);
		Do("tap Close");
		Assert.DoesNotContain("UnlockPopup", Screen);
		// Closing the popup leaves the third item's child in place.
		Assert.Equal(1, ItemMenu.contentPanel.GetChild(2).childCount);

		Do("tap Item 3", "tap Unlock");
		Assert.DoesNotContain("UnlockPopup", Screen);
		Assert.All(ItemMenu.contentPanel.Cast<Transform>(), x => Assert.Equal(0, x.childCount));

		NewStart();
		OpenCategory("C00001");
		// The unlock is still there after a new start in the same save folder.
		Assert.All(ItemMenu.contentPanel.Cast<Transform>(), x => Assert.Equal(0, x.childCount));
	}

	[Fact]
	public void TheFirstSurpriseIsFreeThenOneCostsTenCoins() {
		OpenCategory("C00006");
		Do("tap Surprise");
		Assert.Contains("Try it for FREE", Screen);
		Do("tap Yes");
		Assert.StartsWith("CD06", Character.GetComponentInCharacterWithID("C00006").componentDetailID);
		// After the free surprise the next offer asks for coins, and the test has none.
		Assert.Contains("You don't have enough coins", Screen);
		Do("tap No");

		PlayerPrefs.SetInt("Coin", 15);
		Do("tap Surprise");
		// A surprise costs 10 coins: 15 becomes 5.
		Assert.Equal(5, PlayerPrefs.GetInt("Coin"));
		Assert.DoesNotContain("Dialog", Screen);

		Do("tap Surprise");
		Assert.Equal(5, PlayerPrefs.GetInt("Coin"));
		Do("tap Yes");
		// With 5 coins, saying Yes opens the shop.
		Assert.Contains("ShopPopup", Screen);
	}
}
