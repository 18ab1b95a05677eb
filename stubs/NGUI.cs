// Stand-in for the NGUI widgets that src/ uses: label, button, sprite and the position tween.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = ""; }
public class UIButton : MonoBehaviour { }
public class UISprite : MonoBehaviour { }

/// <summary>
/// Moves localPosition from `from` to `to` while enabled, as tweenFactor runs from 0 to 1 over
/// duration seconds; at the end it disables itself and sends callWhenFinished to eventReceiver.
/// </summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1, tweenFactor;
	public GameObject eventReceiver;
	public string callWhenFinished;

	void Update ()
	{
		tweenFactor = Mathf.Clamp01 (tweenFactor + Time.deltaTime / duration);
		transform.localPosition = from + (to - from) * tweenFactor;
		if (tweenFactor < 1)
			return;
		enabled = false;
		if (eventReceiver)
			eventReceiver.SendMessage (callWhenFinished, null, SendMessageOptions.DontRequireReceiver);
	}
}
