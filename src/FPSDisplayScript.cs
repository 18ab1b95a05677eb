/*
 * Counts frames per second of level time and shows the last count on whichever of the UILabel and
 * GUIText are set.
 */
using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {
	
	private float timeA;
	public int fps;
	public int lastFPS;
	public UILabel fpsDisplay;
	public GUIText fpsDisTExt;
	
	
	void Start () {
		if (!fpsDisplay) {
			fpsDisplay = GetComponent<UILabel>();
		}
		timeA = Time.timeSinceLevelLoad;
	}
	
	
	void Update () {
		
		if (Time.timeSinceLevelLoad - timeA <= 1) {
			fps++;
		} else {
			// The +1 counts this frame, which closes the window without incrementing fps.
			lastFPS = fps+1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
		if(fpsDisplay)
			fpsDisplay.text = lastFPS.ToString();
		if(fpsDisTExt)
			fpsDisTExt.text = lastFPS.ToString();
	}
}
