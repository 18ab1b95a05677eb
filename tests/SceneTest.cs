using UnityEngine;
using Xunit;

// The engine's frame loop and saved prefs are shared: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene, as the game is joined when it runs.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		NGUI_Manager.isReset = false;
		Scene.Build ();
	}

	protected static T Get<T> (string name) where T : Component { return Scene.Find (name).GetComponent<T> (); }
	protected static string Text (string name) { return Get<UILabel> (name).text; }
	protected static bool Shown (string name) { return Scene.Find (name).activeSelf; }
	protected static void Send (string name, string message, object value = null) { Scene.Find (name).SendMessage (message, value); }
}
