/*
 * Switches this character's Animation between "Eat", played at 1.4 speed by Start,
 * PlayAnimationEat and PlayAnimationIdel, and "Idel", played by StopAnimationEat; no textures are
 * swapped here.
 */
using UnityEngine;

public class Character_Controlling_Gogles_Character : MonoBehaviour {
	
	public Transform Character_3;
	public SkinnedMeshRenderer CharRenderer;
	
	void Start (){
		animation.Play ("Eat");
		animation["Eat"].speed = 1.4f;
	}
	
	public void PlayAnimationEat() {
		animation.Stop("Idel");
		animation.Play ("Eat");
		animation["Eat"].speed = 1.4f;
	}
	
	public void PlayAnimationIdel(){
		animation.Play ("Eat");
		animation["Eat"].speed = 1.4f;
	}
	
	public void StopAnimationEat() {
		animation.Stop("Eat");
		animation.Play("Idel");
		animation["Idel"].speed = 1.4f;
	}
}
