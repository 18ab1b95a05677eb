using UnityEngine;

/// <summary>
/// Referenced by the anti-acid drink screen; has no behaviour of its own.
/// </summary>
public class ReferencePlayerPrefs : MonoBehaviour {

}
