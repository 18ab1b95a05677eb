// The host's part, which Unity plays in the game: Scene builds the objects that the game's scenes
// hold, wired as the inspector would; Program reads commands from standard input (README.md) and
// prints what each one changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the whole scene through Engine and reads it back. Find and Items look objects up, Land
/// plays the part of trigger contacts, and State turns the scene into text entries that Main
/// compares after each command.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Screen reads these, so Build must set them before its first Screen call; every upgrade
	/// screen then shares the same manager, tabs and sound.
	/// </summary>
	static NGUI_Manager ngui;
	static GameObject storeTab, upgradeTab;
	static AudioClip notEnough;

	public static void Build ()
	{
		// Reset comes first, so calling Build again replaces the objects, the clock, the invokes
		// and the saved prefs instead of adding to them.
		Engine.Reset ();
		// StoreScreen starts inactive under NGUI, and StorePressed is what shows it.
		ngui = Add<NGUI_Manager> (Go ("NGUI"), "StoreScreen", Go ("StoreScreen", null, false));
		var audio = Go ("Audio");
		Add<AudioManager> (audio);
		Add<AudioSource> (audio, "clip", new AudioClip { name = "Theme" });
		notEnough = new AudioClip { name = "NotEnough" };
		storeTab = Go ("StoreTab", null, false);
		upgradeTab = Go ("UpgradeTab");
		// Screen has already added AntiAcidDrink to the screen object, so this Add finds that
		// component and only sets its refer field.
		Add<AntiAcidDrink> (Screen<AntiAcidDrink> ("AntiAcid", "AntiAcidDrinkSeconds", "AntiAcidUpgradedLabel", 10), "refer", Add<ReferencePlayerPrefs> (Go ("Refer")));
		Screen<Fat_Free> ("FatFree", "UlFatfreeObjects", "UpgradedFatFreeValueLabel", 3);
		Screen<Fovourite_Desert> ("Dessert", "UlFovouriteDesert", "FavouriteDesertUpgradedLabel", 3);

		// Twenty inactive prefabs, Food0 to Food19. Items picks out their copies by the (Clone)
		// suffix that Instantiate gives.
		var eatables = Add<EatablesGenerator> (Go ("Eatables"), "EatablesItemsPrefab", Enumerable.Range (0, 20).Select (i => Item ("Food" + i)).ToArray (),
			"FrequencyDelay", 1.5f, "NguiRef", ngui, "StartText", Add<UILabel> (Go ("StartText")));
		var hazards = new[] { "Bun_Multiplier_Power", "SodaCan", "Candy", "Cake", "Chilli", "Fork", "Shoe", "CupCakePlay" };
		Add<NonEatableGeneration> (Go ("Hazards"), "NoneatableItemsPrefab", hazards.Select (Item).ToArray (), "CycleDelay", 5f, "EatableRef", eatables);
		var platform = Go ("Platform");
		Add<Platform> (platform, "NGUIRef", ngui, "meterUpgradeRef", Add<MeterUpgrade> (platform), "tap", Add<TapControl> (platform));

		Character<Character_Controling_Script> ("Char1", "Character_1", "Character_1_Texture_Eat", "AngryTexture_Character_1");
		Character<Character_Controlling_Sardar_Script> ("Char2", "Character_2", "Character_2_Texture_Eat", "AngryTexture_Character_2");
		// Char3 gets no eat or angry textures, because Character skips those fields when eat is
		// null.
		Character<Character_Controlling_Gogles_Character> ("Char3", "Character_3", null, null);
		var fps = Go ("FPS");
		Add<UILabel> (fps);
		Add<FPSDisplayScript> (fps);
		var cam = Go ("Camera");
		// With the camera at (0, 1, -10) and the text at (0, 5, 0), a LookAt from the text gives
		// angles (21.8, 180, 0).
		cam.transform.position = new Vector3 (0, 1, -10);
		var text = Go ("MultiplierText");
		text.transform.position = new Vector3 (0, 5, 0);
		Add<NotRoatatingText> (text, "MultiplierText", Add<TextMesh> (text, "text", "x2"), "cam", cam.transform);

		var sprites = Go ("Sprites");
		// Waiter and Chef run from the start and report their end to Sprites. The four throw
		// tweens have no receiver, so Tween leaves them disabled.
		Add<SpritesManager> (sprites, "waiterAnimation", Tween ("Waiter", 10, sprites, "WaiterAnimationOver"),
			"chefAnimation", Tween ("Chef", 6, sprites, "chefAnimationOver"),
			"cakeThrower", Thrower ("CakeThrower"), "foodThrower", Thrower ("FoodThrower"),
			"chairThrower", Thrower ("ChairThrower"), "vadapavThrower", Thrower ("VadapavThrower"),
			"cake", Tween ("CakeTween", 1, null, null), "chair", Tween ("ChairTween", 1, null, null),
			"food", Tween ("FoodTween", 1, null, null), "vadapav", Tween ("VadapavTween", 1, null, null));
	}

	static GameObject Go (string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject (name);
		// A child of an inactive object is inactive in the hierarchy even when its own flag is on.
		// Because Go deactivates before any component is added, behaviours added later get Awake
		// but no OnEnable.
		go.transform.parent = parent ? parent.transform : null;
		go.SetActive (active);
		return go;
	}

	// Sets serialized fields by name, as the inspector does.
	static T Add<T> (GameObject go, params object[] fields) where T : Component, new ()
	{
		// GetComponent comes first, so a second Add of the same type reuses the component and only
		// sets more fields. The fields are set only after AddComponent has sent Awake and, on an
		// active object, OnEnable, so those two see default values. Start, sent on the first
		// Engine step, sees the set values.
		var c = go.GetComponent<T> () ?? go.AddComponent<T> ();
		// Fields come as name and value pairs. A name that is not a public instance field of T
		// makes GetField return null and SetValue throw NullReferenceException, and an odd count
		// throws IndexOutOfRangeException.
		for (int i = 0; i < fields.Length; i += 2)
			typeof (T).GetField ((string)fields[i]).SetValue (c, fields[i + 1]);
		return c;
	}

	// An upgrade screen: six tiers named by their value, each marked by a UISprite under it.
	static GameObject Screen<T> (string p, string tiers, string price, int step) where T : MonoBehaviour, new ()
	{
		var screen = Go (p);
		var tierObjects = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// Tiers are named step times tier number: step 10 gives 10, 20 up to 60, and step 3
			// gives 3 up to 18. Each tier holds a disabled UISprite named like AntiAcidMark0.
			tierObjects[i] = Go ((step * (i + 1)).ToString (), screen);
			Add<UISprite> (Go (p + "Mark" + i, tierObjects[i])).enabled = false;
		}
		var button = Go (p + "Upgrade", screen);
		Add<Collider> (button);
		var maxed = Add<UILabel> (Go (p + "Maxed", screen), "text", "MAX");
		maxed.enabled = false;
		// Prices run from 100 to 600, one per tier. The Collider and UIButton sit on the Upgrade
		// object, with the price label under it.
		Add<T> (screen, tiers, tierObjects, price, Add<UILabel> (Go (p + "Price", screen)), "Breasticks", new[] { 100, 200, 300, 400, 500, 600 },
			"TotalBreadStick", Add<UILabel> (Go (p + "Balance", screen)), "UpgradeButtonLabel", Add<UILabel> (Go (p + "ButtonPrice", button)),
			"UpgradeLabel", maxed, "RefNgui", ngui, "BlackBackGround", Go (p + "Shade", screen, false), "TooltipOpen", Go (p + "Confirm", screen, false),
			"DontHaveEnoughCoins", Go (p + "NotEnough", screen, false), "StoreScreenTab", storeTab, "UpgradeScreenTab", upgradeTab,
			"NotHaveEnoughSound", notEnough, "Upgrade", Add<UIButton> (button));
		return screen;
	}

	static EatableItems Item (string name)
	{
		var go = Go (name, null, false);
		// Mass matters only to AddForce, which divides by it; gravity in Engine.Step ignores it.
		Add<Rigidbody> (go, "mass", 1000f);
		Add<Collider> (go);
		return Add<EatableItems> (go);
	}

	static void Character<T> (string name, string body, string eat, string angry) where T : MonoBehaviour, new ()
	{
		var go = Go (name);
		Add<Animation> (go);
		var b = Go (name + "Body", go);
		// The body, eat and angry arguments are field names. Each character type gets its body
		// transform under its own field name, and each texture field gets three textures named
		// like Char1Eat0 to Char1Eat2.
		var fields = new List<object> { body, b.transform, "CharRenderer", Add<SkinnedMeshRenderer> (b) };
		if (eat != null)
			fields.AddRange (new object[] { eat, Textures (name + "Eat"), angry, Textures (name + "Angry") });
		Add<T> (go, fields.ToArray ());
	}

	static Texture2D[] Textures (string name)
	{
		return Enumerable.Range (0, 3).Select (i => new Texture2D { name = name + i }).ToArray ();
	}

	static TweenPosition Tween (string name, float duration, GameObject receiver, string message)
	{
		var t = Add<TweenPosition> (Go (name), "from", new Vector3 (-30, 0, 0), "to", new Vector3 (30, 0, 0), "duration", duration,
			"eventReceiver", receiver, "callWhenFinished", message);
		// This uses GameObject's implicit bool: a null receiver leaves the tween disabled until
		// something enables it.
		t.enabled = receiver;
		return t;
	}

	static tk2dSpriteAnimator Thrower (string name)
	{
		// At 10 fps with event frame 5, the animator reaches the event after about 0.5 s, then
		// every 0.8 s around the 8-frame loop.
		return Add<tk2dSpriteAnimator> (Go (name), "DefaultClip", new tk2dSpriteAnimationClip { name = name, fps = 10, frameCount = 8, eventFrame = 5 });
	}

	public static GameObject Find (string name)
	{
		// Returns the first match in creation order. No match throws InvalidOperationException,
		// which Main prints as an error line.
		return Engine.objects.First (o => o.name == name);
	}

	public static IEnumerable<GameObject> Items ()
	{
		// Recycled clones stay in Engine.objects while inactive, so they count here; only Destroy
		// removes one.
		return Engine.objects.Where (o => o.name.EndsWith ("(Clone)"));
	}

	// Every item in flight touches the platform, as Unity's physics would report it.
	public static void Land ()
	{
		// ToArray fixes the set first, since handlers may spawn, recycle or destroy items during
		// the loop. Inactive clones are skipped, so pooled ones never land.
		foreach (var item in Items ().Where (o => o.activeSelf).ToArray ())
			Find ("Platform").SendMessage ("OnTriggerEnter", item.GetComponent<Collider> ());
	}

	public static Dictionary<string, string> State ()
	{
		var state = new Dictionary<string, string> ();
		// Objects with EatableItems, meaning the food and hazard prefabs and their clones, are
		// left out here and summed up in the items entry instead.
		foreach (var go in Engine.objects.Where (o => !o.GetComponent<EatableItems> ()))
			foreach (var c in go.GetComponents<Component> ()) {
				var value = Describe (c);
				// Describe returns null for types it does not list, so those leave no entry. Two
				// components of one type on the same object share a key, and the later one wins.
				if (value != null)
					state[Path (go) + " " + c.GetType ().Name] = value;
			}
		var inFlight = Items ().Where (o => o.activeSelf).ToList ();
		// Gives, for example, "made 3, in flight 2: 2 Untagged", counting active clones grouped by
		// tag.
		state["items"] = "made " + Items ().Count () + ", in flight " + inFlight.Count + ": "
			+ string.Join (", ", inFlight.GroupBy (o => o.tag).Select (g => g.Count () + " " + g.Key));
		foreach (var pref in PlayerPrefs.saved)
			state["pref " + pref.Key] = pref.Value.ToString ();
		return state;
	}

	static string Path (GameObject go)
	{
		// Joins names from the root down, for example AntiAcid/10/AntiAcidMark0.
		return go.transform.parent ? Path (go.transform.parent.gameObject) + "/" + go.name : go.name;
	}

	static string Describe (Component c)
	{
		// The first matching case wins, so SkinnedMeshRenderer falls under Renderer. Transform
		// reports the object's own active flag, not activeInHierarchy.
		switch (c) {
		case Transform t:
			return t.gameObject.activeSelf ? "shown" : "hidden";
		case UILabel l:
			return (l.enabled ? "" : "(hidden) ") + "\"" + l.text + "\"";
		case UISprite _:
		case UIButton _:
		case Collider _:
		case tk2dSpriteAnimator _:
			return ((Behaviour)c).enabled ? "on" : "off";
		case Animation a:
			// Eat is checked before Idel, and the indexer is read only for the clip that is
			// playing.
			return a.IsPlaying ("Eat") ? "Eat at " + a["Eat"].speed : a.IsPlaying ("Idel") ? "Idel at " + a["Idel"].speed : "still";
		case Renderer r:
			return "texture " + (r.material.mainTexture ? r.material.mainTexture.name : "none");
		case AudioSource a:
			return (a.isPlaying ? "playing " : a.paused ? "paused " : "stopped ") + a.clip.name + (a.loop ? " looped" : "")
				+ ", volume " + a.volume + (a.oneShot ? ", sound " + a.oneShot.name : "");
		case TweenPosition t:
			return (t.enabled ? "running" : "waiting") + " from " + t.from + " to " + t.to + ", turned " + t.transform.localEulerAngles + ", scale " + t.transform.localScale;
		case TextMesh m:
			return "turned " + m.transform.eulerAngles;
		case NGUI_Manager m:
			return "puke meter " + m.PukeMeter.ToString ("0.00");
		case EatablesGenerator g:
			return "launched " + g.TotalEatableGenerates;
		case NonEatableGeneration g:
			return "launched " + g.TotalEatableGenerates;
		}
		return null;
	}
}

public static class Program
{
	public static void Main ()
	{
		// Invariant culture makes float.Parse accept a dot and makes floats print with one,
		// whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build ();
		var before = Scene.State ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are echoed unchanged, and no state diff
			// follows them.
			if (words.Length == 0 || words[0].StartsWith ("#")) {
				Console.WriteLine (line);
				continue;
			}
			Console.WriteLine ("> " + line);
			try {
				// The commands are pref KEY N, wait SECONDS (wait 1.5 runs 75 steps of 0.02 s),
				// land, or OBJECT MESSAGE [NUMBER]. A missing word throws
				// IndexOutOfRangeException, which is caught below.
				if (words[0] == "pref")
					PlayerPrefs.SetInt (words[1], int.Parse (words[2]));
				else if (words[0] == "wait")
					Engine.Run (float.Parse (words[1]));
				else if (words[0] == "land")
					Scene.Land ();
				else
					Scene.Find (words[0]).SendMessage (words[1], words.Length > 2 ? (object)float.Parse (words[2]) : null);
			} catch (Exception e) {
				Console.WriteLine ("  error: " + e.Message);
				// A failure does not stop the run; only the exit code records it, and anything
				// that changed before the throw is still printed.
				Environment.ExitCode = 1;
			}
			var after = Scene.State ();
			// Only new or changed entries print. An entry that vanished, such as a destroyed
			// object's, prints nothing.
			foreach (var entry in after)
				if (!before.ContainsKey (entry.Key) || before[entry.Key] != entry.Value)
					Console.WriteLine ("  " + entry.Key + ": " + entry.Value);
			before = after;
		}
	}
}
