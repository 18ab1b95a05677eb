/*
 * Drives the example scene through play by sending messages to the Eatables and Hazards objects
 * and advancing the engine clock. The tests then check which items spawn, where they spawn, how
 * fast they move, and how a landing changes their tag and the NGUI puke meter. Every test runs one
 * 0.02-second step before its first message. Scene.Items lists the spawned items. Scene.Land is
 * called twice per item: after the first call the item is retagged, and after the second the
 * effects have applied.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 4 to 7: launching, cupcake bursts, items leaving play, landing and the puke meter.</summary>
public class PlayTests : SceneTest
{
	[Fact]
	public void CountdownThenFoodIsLaunched ()
	{
		Engine.Step (0.02f);
		Send ("Eatables", "NowPlay");
		var label = Get<UILabel> ("StartText");
		// The half-second offset puts each check at 1.5, 2.5, 3.5 and 4.5 seconds after NowPlay.
		Engine.Run (0.5f);
		foreach (var text in new[] { "3", "2", "1", "START" }) {
			Engine.Run (1);
			Assert.True (label.enabled);
			Assert.Equal (text, label.text);
		}
		// At 5.5 seconds the label is hidden and nothing has spawned yet; by 6.5 seconds exactly
		// one item exists.
		Engine.Run (1);
		Assert.False (label.enabled);
		Assert.Empty (Scene.Items ());
		Engine.Run (1);
		var item = Assert.Single (Scene.Items ());
		Assert.Equal ("JUSTGENERATED", item.tag);
		Assert.InRange (Math.Abs (item.transform.position.x), 20, 34);
		// A positive x must pair with a negative velocity and the reverse, so the item always
		// heads across the screen.
		Assert.Equal (-Math.Sign (item.transform.position.x), Math.Sign (item.GetComponent<Rigidbody> ().velocity.x));
		Assert.Equal (1, Get<EatablesGenerator> ("Eatables").TotalEatableGenerates);
	}

	// The level scales the sideways impulse (mass 1000 in the scene), always toward the other side.
	[Theory]
	[InlineData (1, 18, 20)]
	[InlineData (2, 22, 27)]
	[InlineData (3, 22, 31)]
	public void TheLevelSetsTheLaunchForce (int level, float least, float most)
	{
		// The level is saved before the first step so the generator sees it from the start.
		PlayerPrefs.SetInt ("LevelNumber", level);
		Engine.Step (0.02f);
		for (int i = 0; i < 10; i++)
			Send ("Eatables", "GenerationCycle");
		foreach (var item in Scene.Items ()) {
			float x = item.transform.position.x, speed = item.GetComponent<Rigidbody> ().velocity.x;
			// Calling GenerationCycle directly skips the countdown and always spawns at exactly
			// ±34.
			Assert.Equal (34, Math.Abs (x));
			// Negating by the side's sign turns speed toward the centre into a positive number,
			// e.g. x = 34 with velocity −25 gives 25, inside level 2's 22 to 27.
			Assert.InRange (-Math.Sign (x) * speed, least, most);
		}
	}

	[Fact]
	public void SequentialOrderStartsAtOneAndWrapsAfterTheLastFood ()
	{
		Engine.Step (0.02f);
		for (int i = 0; i < 21; i++)
			Send ("Eatables", "GenerationCycle");
		// Twenty-one cycles give Food1 to Food19, then Food0 and Food1 again.
		var expected = Enumerable.Range (1, 19).Concat (new[] { 0, 1 }).Select (i => "Food" + i + "(Clone)");
		Assert.Equal (expected, Scene.Items ().Select (o => o.name));
	}

	[Fact]
	public void RandomOrderStaysInItsRanges ()
	{
		Engine.Step (0.02f);
		Get<EatablesGenerator> ("Eatables").doRandomGeneration = true;
		Get<NonEatableGeneration> ("Hazards").doRandomGeneration = true;
		for (int i = 0; i < 300; i++) {
			Send ("Eatables", "GenerationCycle");
			Send ("Hazards", "GenerationCycle");
		}
		var names = Scene.Items ().Select (o => o.name.Replace ("(Clone)", "")).Distinct ().ToList ();
		// Over 300 cycles of each generator, all 20 foods and 5 hazards are expected to appear.
		Assert.Equal (20 + 5, names.Count);
		Assert.Contains ("Food19", names);
		// The cupcake only comes from bursts, never from the random hazard cycle.
		Assert.DoesNotContain ("CupCakePlay", names);
	}

	[Fact]
	public void HazardsAfterTwentySecondsAndCupcakeBursts ()
	{
		Engine.Step (0.02f);
		Send ("Hazards", "NowPlay");
		// Nothing exists at 19.9 seconds; one hazard exists by 20.1.
		Engine.Run (19.9f);
		Assert.Empty (Scene.Items ());
		Engine.Run (0.2f);
		Assert.Equal (1, Get<NonEatableGeneration> ("Hazards").TotalEatableGenerates);

		Send ("Hazards", "Cupcakes");
		Engine.Run (0.9f);
		// Skip(1) drops the hazard spawned at 20 seconds, leaving the three burst cupcakes.
		var burst = Scene.Items ().Skip (1).Select (o => o.name).ToList ();
		Assert.Equal (3, burst.Count);
		Assert.All (burst, name => Assert.Equal ("CupCakePlay(Clone)", name));

		Send ("Hazards", "StopCupCakes");
		Engine.Run (1.1f);
		// The count of 4 is one hazard plus three cupcakes, and the food counter stays at 1.
		Assert.Equal (4, Get<NonEatableGeneration> ("Hazards").TotalEatableGenerates);
		Assert.Equal (1, Get<EatablesGenerator> ("Eatables").TotalEatableGenerates);
		// After another 20 seconds the regular hazard cycle has resumed, making 5.
		Engine.Run (20);
		Assert.Equal (5, Get<NonEatableGeneration> ("Hazards").TotalEatableGenerates);
	}

	[Fact]
	public void AResetKeepsTheCycleStoppedAfterABurst ()
	{
		Engine.Step (0.02f);
		Send ("Hazards", "NowPlay");
		Send ("Hazards", "Cupcakes");
		// No time passes between Cupcakes and StopCupCakes, and with isReset set nothing appears
		// through 25 seconds, past the 20-second hazard point.
		NGUI_Manager.isReset = true;
		Send ("Hazards", "StopCupCakes");
		Engine.Run (25);
		Assert.Empty (Scene.Items ());
	}

	[Fact]
	public void AFallenItemGoesBackToItsPoolOnce ()
	{
		Engine.Step (0.02f);
		Send ("Hazards", "GenereateOnlyCupCakes");
		var cupcake = Assert.Single (Scene.Items ());
		Engine.Run (4);
		// After 4 seconds the cupcake has fallen below the y limit and been deactivated.
		Assert.True (cupcake.transform.position.y < -17.86555f);
		Assert.False (cupcake.activeSelf);
		Engine.Run (1);
		// The first spawn reuses the deactivated cupcake and the second adds a new one, giving two
		// active items.
		Send ("Hazards", "GenereateOnlyCupCakes");
		Send ("Hazards", "GenereateOnlyCupCakes");
		Assert.True (cupcake.activeSelf);
		Assert.Equal (2, Scene.Items ().Count (o => o.activeSelf));
	}

	[Fact]
	public void AHarmfulLandingRaisesThePukeMeterAndRecyclesTheItem ()
	{
		Engine.Step (0.02f);
		Get<MeterUpgrade> ("Platform").DecreseChangeValue = 0.5f;
		Send ("Eatables", "GenerationCycle");
		var item = Assert.Single (Scene.Items ());
		Scene.Land ();
		Assert.Equal ("THROWITEMS", item.tag);
		Assert.Equal (0, Get<NGUI_Manager> ("NGUI").PukeMeter);
		Scene.Land ();
		// The meter is compared to five decimal places.
		Assert.Equal (0.02f, Get<NGUI_Manager> ("NGUI").PukeMeter, 5);
		Assert.True (item.GetComponent<Rigidbody> ().isKinematic);
		// Comparing as strings lets Vector3's rounded text absorb floating-point error.
		Assert.Equal (new Vector3 (340, 0, 0).ToString (), item.transform.eulerAngles.ToString ());
		Engine.Step (0.02f);
		Assert.False (item.activeSelf);
	}

	[Theory]
	[InlineData (0, "MULTIPLIER")]
	[InlineData (1, "ANTIACIDDRINK")]
	[InlineData (2, "SLOW")]
	[InlineData (3, "CAKE")]
	[InlineData (7, "CAKEPOWER")]
	public void EachPowerUpIsTaggedByNameAndSparesTheMeter (int prefab, string tag)
	{
		Engine.Step (0.02f);
		var item = Get<NonEatableGeneration> ("Hazards").NoneatableItemsPrefab[prefab].Spawn (Vector3.zero);
		item.tag = "JUSTGENERATED";
		// A JUSTGENERATED item counts as freshly spawned, so the first landing retags it by its
		// prefab.
		Scene.Land ();
		Assert.Equal (tag, item.tag);
		Scene.Land ();
		Assert.True (item.rigidbody.isKinematic);
		Assert.Equal (0, Get<NGUI_Manager> ("NGUI").PukeMeter);
		Engine.Step (0.02f);
		Assert.False (item.gameObject.activeSelf);
	}

	[Theory]
	[InlineData (true, false)]
	[InlineData (false, true)]
	public void ATapOrTheNoBadFoodPowerSparesTheMeter (bool tapped, bool power)
	{
		Engine.Step (0.02f);
		// The two cases turn on one protection at a time: a tap alone, or the power alone.
		Get<TapControl> ("Platform").Tapped = tapped;
		Get<NGUI_Manager> ("NGUI").isNoEffectOfBadFoodPower = power;
		Send ("Eatables", "GenerationCycle");
		Scene.Land ();
		Scene.Land ();
		Assert.Equal (0, Get<NGUI_Manager> ("NGUI").PukeMeter);
		// Tapped is cleared after the landing in both cases.
		Assert.False (Get<TapControl> ("Platform").Tapped);
	}
}
