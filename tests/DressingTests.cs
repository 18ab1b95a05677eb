/*
 * Tests the scene's characters, audio, FPS label, camera-facing text, waiter, chef and throwers.
 * Each test steps or runs Engine, sends messages to objects found by name, and then reads their
 * components back. Several tests take one Engine.Step first, so Start has already run when their
 * messages arrive. The expected timings follow from the tween durations and thrower clips set up
 * in Scene.Build.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 8 to 12: characters, sound, the FPS label, camera-facing text, staff and throwers.</summary>
public class DressingTests : SceneTest
{
	/// <summary>
	/// Gives null when the body's material has no texture yet.
	/// </summary>
	static string Texture (string character) { var t = Get<Renderer> (character + "Body").material.mainTexture; return t ? t.name : null; }

	[Theory]
	[InlineData ("Char1", 1.7f)]
	[InlineData ("Char2", 1.4f)]
	[InlineData ("Char3", 1.4f)]
	public void CharactersSwitchBetweenEatAndIdel (string character, float eatSpeed)
	{
		// One step sends Start, after which Eat is already playing at 1.4.
		Engine.Step (0.02f);
		var animation = Get<Animation> (character);
		Assert.True (animation.IsPlaying ("Eat"));
		Assert.Equal (1.4f, animation["Eat"].speed);
		Send (character, "StopAnimationEat");
		Assert.True (animation.IsPlaying ("Idel"));
		Assert.Equal (1.4f, animation["Idel"].speed);
		Send (character, "PlayAnimationEat");
		Assert.True (animation.IsPlaying ("Eat"));
		Assert.Equal (eatSpeed, animation["Eat"].speed);
		Send (character, "StopAnimationEat");
		Send (character, "PlayAnimationIdel");
		Assert.True (animation.IsPlaying ("Eat"));
		Assert.Equal (1.4f, animation["Eat"].speed);
	}

	// The first animationSet comes after 1 s, then one every 50 to 70 s (Char2: 70 to 90 s).
	[Theory]
	[InlineData ("Char1", 2700)]
	[InlineData ("Char2", 3400)]
	public void BlinkingSwapsTheTextureOnEvery38thCall (string character, float seconds)
	{
		Engine.Step (0.02f);
		Send (character, "BlinkingEyes");
		// One-second frames make 2700 s only 2700 steps, instead of 135000 at 0.02 s.
		Engine.Run (seconds, 1);
		Assert.Equal (character + "Eat0", Texture (character));
	}

	[Theory]
	[InlineData ("Char1")]
	[InlineData ("Char2")]
	public void TheTextureIndexRunsOnAcrossSetsAndWraps (string character)
	{
		Engine.Step (0.02f);
		foreach (var expected in new[] { "Eat0", "Eat1", "Angry2", "Angry0" }) {
			if (expected == "Angry2")
				Send (character, "StopAnimationEat");
			// The first 37 calls must leave the texture alone and the 38th must set it. From the
			// Angry2 round on, StopAnimationEat has been sent, and the angry textures are
			// expected.
			for (int i = 0; i < 37; i++)
				Send (character, "animationSet");
			Assert.NotEqual (character + expected, Texture (character));
			Send (character, "animationSet");
			Assert.Equal (character + expected, Texture (character));
		}
	}

	[Fact]
	public void AudioManagerPlaysSoundsAndMusic ()
	{
		var source = Get<AudioSource> ("Audio");
		var sound = new AudioClip { name = "Hit" };
		var music = new AudioClip { name = "Music" };
		Assert.False (source.playOnAwake);
		AudioManager.PlaySingleSound (sound);
		Assert.Same (sound, source.oneShot);
		AudioManager.SetClip (music);
		AudioManager.PlayMusic ();
		Assert.Same (music, source.clip);
		Assert.True (source.isPlaying && source.loop);
		AudioManager.PauseMusic ();
		Assert.True (source.paused);
		AudioManager.StopMusic ();
		Assert.False (source.isPlaying || source.paused);
		AudioManager.SetVolume (1.5f);
		// Volume is clamped to 0..1, so 1.5 gives 1 and -0.2 gives 0.
		Assert.Equal (1, source.volume);
		AudioManager.SetVolume (-0.2f);
		Assert.Equal (0, source.volume);
		AudioManager.SetVolume (0.4f);
		Assert.Equal (0.4f, source.volume);
	}

	[Fact]
	public void TheFpsLabelShowsTheFramesOfTheLastSecond ()
	{
		Engine.Run (1.5f);
		// Frames of 0.02 s give about 50 a second, and frames of 0.04 s about 25.
		Assert.InRange (int.Parse (Text ("FPS")), 50, 52);
		Engine.Run (2, 0.04f);
		Assert.InRange (int.Parse (Text ("FPS")), 25, 27);
	}

	[Fact]
	public void TheTextTurnsTowardTheCameraEveryFrame ()
	{
		var text = Scene.Find ("MultiplierText").transform;
		Engine.Step (0.02f);
		// The text is at (0, 5, 0) and the camera at (0, 1, -10). Their offset (0, -4, -10) gives
		// pitch atan2(4, 10) = 21.8 and yaw atan2(0, -10) = 180, as LookAt computes. With the
		// camera at (10, 5, 0), the offset (10, 0, 0) gives (0, 90, 0).
		Assert.Equal ("(21.8, 180.0, 0.0)", text.eulerAngles.ToString ());
		Scene.Find ("Camera").transform.position = new Vector3 (10, 5, 0);
		Engine.Step (0.02f);
		Assert.Equal ("(0.0, 90.0, 0.0)", text.eulerAngles.ToString ());
	}

	[Fact]
	public void TheWaiterWalksBackAfterAPause ()
	{
		var waiter = Get<TweenPosition> ("Waiter");
		// The 10 s tween from -30 to 30 has ended, its from and to are swapped, and the waiter is
		// turned 180 for the way back.
		Engine.Run (10.1f);
		Assert.False (waiter.enabled);
		Assert.Equal ("(30.0, 0.0, 0.0)", waiter.from.ToString ());
		Assert.Equal ("(-30.0, 0.0, 0.0)", waiter.to.ToString ());
		Assert.Equal (180, waiter.transform.localEulerAngles.y);
		Engine.Run (14.8f);
		Assert.False (waiter.enabled);
		Engine.Run (4.2f);
		Assert.True (waiter.enabled);
		// It is still off at 24.9 s and on again by 29.1 s, so a new run has just begun.
		Assert.InRange (waiter.tweenFactor, 0, 0.45f);
	}

	[Fact]
	public void TheChefSwapsItsSizeAndHeightEachRun ()
	{
		var chef = Get<TweenPosition> ("Chef");
		Engine.Run (6.1f);
		Assert.False (chef.enabled);
		Assert.Equal (new Vector3 (30, -0.05f, 0.08f).ToString (), chef.from.ToString ());
		Assert.Equal (new Vector3 (-30, -0.05f, 0.08f).ToString (), chef.to.ToString ());
		Assert.Equal (0.07f, chef.transform.localScale.x);
		Assert.Equal (180, chef.transform.localEulerAngles.y);
		Engine.Run (7.8f);
		Assert.False (chef.enabled);
		Engine.Run (3.2f);
		Assert.True (chef.enabled);
		Engine.Run (6.1f);
		Assert.Equal ("(-30.0, 0.0, 0.0)", chef.from.ToString ());
		Assert.Equal (1, chef.transform.localScale.x);
	}

	[Fact]
	public void ThrowersLaunchOnTheirEventFrameUntilPaused ()
	{
		var cake = Get<TweenPosition> ("CakeTween");
		// Event frame 5 is reached after 0.5 s (5 frames at 10 fps), so the cake tween is off at
		// 0.45 s and on at 0.55 s.
		Engine.Run (0.45f);
		Assert.False (cake.enabled);
		Engine.Run (0.1f);
		Assert.True (cake.enabled);
		Assert.InRange (cake.tweenFactor, 0, 0.1f);
		Send ("Sprites", "PausePressed");
		// While paused, a 3 s run leaves the tween off; one second after release it is on again.
		Engine.Run (3);
		Assert.False (cake.enabled);
		Send ("Sprites", "PauseRelease");
		Engine.Run (1);
		Assert.True (cake.enabled);
	}
}
