/*
 * Runs three upgrade screens through the same purchase flow. The screens table maps each screen to
 * its press and confirm messages, its saved tier and value keys, and its maximum. Each test seeds
 * PlayerPrefs before the first 0.02-second step, then sends messages and checks labels, popups,
 * audio and saved prefs. Scene objects are found by adding suffixes such as Price, Confirm or
 * Mark1 to the screen name.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 3: the anti-acid drink, fat-free and favourite dessert upgrade screens.</summary>
public class UpgradeTests : SceneTest
{
	// Each screen's press and confirm messages, its saved tier and value keys, and the maximum value.
	static readonly Dictionary<string, (string press, string confirm, string tierKey, string valueKey, int max)> screens = new () {
		["AntiAcid"] = ("AntiAcidPressed", "AntiAcidDrinkSecondsCheck", "CurrentnumberAntiAcid", "AntiAcidDrink", 50),
		["FatFree"] = ("FatFreePressed", "FatFreeSecondsCheck", "CurrentnumberFatFree", "FatFreeSeconds", 15),
		["Dessert"] = ("FavouriteDessetPressed", "FavouriteDesertSecondsCheck", "CurrentnumberFavDessert", "FavouriteDesert", 15),
	};
	/// <summary>
	/// Supplies the screen names to each theory.
	/// </summary>
	public static readonly TheoryData<string> Screens = new () { "AntiAcid", "FatFree", "Dessert" };

	[Theory, MemberData (nameof (Screens))]
	public void BuysTheNextTier (string screen)
	{
		var s = screens[screen];
		PlayerPrefs.SetInt ("BreadStick", 1000);
		// With tier 1 saved, the shown price is 200.
		PlayerPrefs.SetInt (s.tierKey, 1);
		Engine.Step (0.02f);
		Assert.Equal ("200", Text (screen + "Price"));
		Assert.Equal ("200", Text (screen + "ButtonPrice"));

		Send (screen, s.press);
		Assert.True (Shown (screen + "Confirm"));
		Send (screen, s.confirm);
		Send (screen, "OkPressed");
		// Confirm then OkPressed: 1000 − 200 leaves 800, UpgradedBreadstick records 200 spent, and
		// the tier becomes 2.
		Assert.Equal ("800", Text (screen + "Balance"));
		Assert.Equal (800, PlayerPrefs.GetInt ("BreadStick"));
		Assert.Equal (200, PlayerPrefs.GetInt ("UpgradedBreadstick"));
		Assert.Equal (2, PlayerPrefs.GetInt (s.tierKey));
		Assert.Equal (s.max / 5 * 2, PlayerPrefs.GetInt (s.valueKey));	// tier 1 of five even steps
		// For example AntiAcid saves 50 / 5 × 2 = 20 and FatFree 15 / 5 × 2 = 6; the next price
		// then shows 300.
		Assert.Equal ("300", Text (screen + "Price"));
		Assert.Equal ("300", Text (screen + "ButtonPrice"));
		// After this purchase only the first mark is lit.
		Assert.True (Get<UISprite> (screen + "Mark1").enabled);
		Assert.False (Get<UISprite> (screen + "Mark2").enabled);
	}

	[Theory, MemberData (nameof (Screens))]
	public void ABalanceNotAboveThePriceIsRefused (string screen)
	{
		var s = screens[screen];
		// A balance of 100 with no saved tier is refused: the NotEnough sound plays, its popup
		// replaces Confirm, and neither the balance nor the tier changes.
		PlayerPrefs.SetInt ("BreadStick", 100);
		Engine.Step (0.02f);
		Send (screen, s.press);
		Assert.Equal ("NotEnough", Get<AudioSource> ("Audio").oneShot.name);
		Assert.True (Shown (screen + "NotEnough"));
		Assert.False (Shown (screen + "Confirm"));
		Assert.Equal (100, PlayerPrefs.GetInt ("BreadStick"));
		Assert.Equal (0, PlayerPrefs.GetInt (s.tierKey));
	}

	[Theory, MemberData (nameof (Screens))]
	public void TheFifthTierClosesTheUpgradeButton (string screen)
	{
		var s = screens[screen];
		PlayerPrefs.SetInt ("BreadStick", 1000);
		// Buying from tier 4 saves the maximum value, disables the upgrade collider and price
		// label, and shows Maxed; no OkPressed is needed for this.
		PlayerPrefs.SetInt (s.tierKey, 4);
		Engine.Step (0.02f);
		Send (screen, s.press);
		Send (screen, s.confirm);
		Assert.Equal (s.max, PlayerPrefs.GetInt (s.valueKey));
		Assert.False (Get<Collider> (screen + "Upgrade").enabled);
		Assert.False (Get<UILabel> (screen + "ButtonPrice").enabled);
		Assert.True (Get<UILabel> (screen + "Maxed").enabled);
	}

	[Theory, MemberData (nameof (Screens))]
	public void ASavedMaximumHidesThePriceAtStart (string screen)
	{
		var s = screens[screen];
		// Only the value key is seeded, so a saved maximum alone must hide the price when the
		// screen starts.
		PlayerPrefs.SetInt (s.valueKey, s.max);
		Engine.Step (0.02f);
		Assert.False (Get<UIButton> (screen + "Upgrade").enabled);
		Assert.False (Get<UILabel> (screen + "ButtonPrice").enabled);
		Assert.True (Get<UILabel> (screen + "Maxed").enabled);
	}

	[Theory, MemberData (nameof (Screens))]
	public void BuyGoesToTheStore (string screen)
	{
		var s = screens[screen];
		Engine.Step (0.02f);
		Send (screen, s.press);
		// BuyPressed from the open popup switches to the store screen on its store tab and hides
		// the popup and shade.
		Send (screen, "BuyPressed");
		Assert.True (Shown ("StoreScreen"));
		Assert.True (Shown ("StoreTab"));
		Assert.False (Shown ("UpgradeTab"));
		Assert.False (Shown (screen + "NotEnough"));
		Assert.False (Shown (screen + "Shade"));
	}

	[Theory, MemberData (nameof (Screens))]
	public void PopupsClose (string screen)
	{
		var s = screens[screen];
		PlayerPrefs.SetInt ("BreadStick", 1000);
		Engine.Step (0.02f);
		// With a balance of 1000 the press opens Confirm, and each of the three messages must
		// close it along with the shade.
		foreach (var close in new[] { "OkPressed", "CancelPressed", "ClosePopUpOnBack" }) {
			Send (screen, s.press);
			Send (screen, close);
			Assert.False (Shown (screen + "Confirm"));
			Assert.False (Shown (screen + "Shade"));
		}
		// With a balance of zero the press opens NotEnough instead, which has its own two ways to
		// close.
		PlayerPrefs.SetInt ("BreadStick", 0);
		foreach (var close in new[] { "DonthaveenoughOk", "ClosePopUpOnBack" }) {
			Send (screen, s.press);
			Send (screen, close);
			Assert.False (Shown (screen + "NotEnough"));
			Assert.False (Shown (screen + "Shade"));
		}
	}
}
