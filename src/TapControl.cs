using UnityEngine;

/// <summary>
/// Set when the player taps the item in play; the platform reads and clears it.
/// </summary>
public class TapControl : MonoBehaviour {

	public bool Tapped;
}
