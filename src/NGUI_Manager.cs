using UnityEngine;

/// <summary>
/// The UI hub: opens the store screen, holds the puke meter and the no-bad-food power, and the
/// reset flag that keeps the generators from restarting after a cupcake burst.
/// </summary>
public class NGUI_Manager : MonoBehaviour {

	public static bool isReset;
	public bool isNoEffectOfBadFoodPower;
	public GameObject StoreScreen;
	public float PukeMeter;

	public void StorePressed () {
		StoreScreen.SetActive (true);
	}

	public void PukeMeterChange (float changeValue) {
		PukeMeter += changeValue;
	}
}
