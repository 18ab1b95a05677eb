/*
 * Keeps MultiplierText facing cam after each frame's movement.
 */
using UnityEngine;

public class NotRoatatingText : MonoBehaviour {

	public TextMesh MultiplierText;
	public Transform cam; 
	
	void LateUpdate() {
		
		MultiplierText.transform.LookAt(cam);	
		
	}
	
}
