using UnityEngine;

/// <summary>
/// The factor on each puke meter change; 1 while nothing is upgraded.
/// </summary>
public class MeterUpgrade : MonoBehaviour {

	public float DecreseChangeValue = 1.0f;
}
