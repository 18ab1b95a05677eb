/*
 * Animates Character_2 by switching the "Eat" and "Idel" clips together with the current texture
 * array. The eat set follows Start, PlayAnimationEat and PlayAnimationIdel, and the angry set
 * follows StopAnimationEat. Once BlinkingEyes runs, animationSet steps the main texture through
 * the current array.
 */
using UnityEngine;

public class Character_Controlling_Sardar_Script : MonoBehaviour {
	
	public Transform Character_2;
	public SkinnedMeshRenderer CharRenderer;
	private int counter,speed;
	public Texture2D[] Character_2_Texture_Eat = new Texture2D[3];
	public Texture2D[] AngryTexture_Character_2 = new Texture2D[3];
	public Texture2D[] CurrentTextureOfCharacter_2 = new Texture2D[3];

	void Start (){
		counter=0;
		speed=0;
		
		animation.Play ("Eat");
		animation["Eat"].speed = 1.4f;
		CurrentTextureOfCharacter_2 = Character_2_Texture_Eat;
	}
	public void animationSet(){
		// Play_Animation fires on every 38th call, because speed++ compares the old value and only
		// the call that sees 37 passes.
		if(speed++ > 36){
			Play_Animation();
			speed = 0;
		}
	}
	
	public void Play_Animation(){
		if (counter > CurrentTextureOfCharacter_2.Length-1) {
			counter = 0;		
		}
		Character_2.renderer.material.mainTexture = CurrentTextureOfCharacter_2[counter++];
	}
	
	
	public void PlayAnimationEat() {
		CurrentTextureOfCharacter_2 = Character_2_Texture_Eat;
		animation.Stop("Idel");
		animation.Play ("Eat");
		animation["Eat"].speed = 1.4f;
	}
	
	public void StopAnimationEat() {
		CurrentTextureOfCharacter_2 = AngryTexture_Character_2;
		animation.Stop("Eat");
		animation.Play("Idel");
		animation["Idel"].speed = 1.4f;
	}
	
	public void PlayAnimationIdel(){
		animation.Play ("Eat");
		animation["Eat"].speed = 1.4f;
		CurrentTextureOfCharacter_2 = Character_2_Texture_Eat;
	}
	
	public void BlinkingEyes() {
		// The 70–90 second interval is drawn once, so every repeat uses the same gap.
		InvokeRepeating("animationSet",1.0f,Random.Range(70.0f,90.0f));
	}
}
