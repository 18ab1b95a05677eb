/*
 * Animates one character. Start and the public methods switch between the "Eat" and "Idel" clips
 * and choose the current texture array: the eat set, or the angry set after StopAnimationEat. Once
 * BlinkingEyes starts its timer, animationSet steps the renderer's main texture through that
 * array.
 */
using UnityEngine;

public class Character_Controling_Script : MonoBehaviour {
	
	public Transform Character_1;
	public SkinnedMeshRenderer CharRenderer;
	public AudioClip EatingSound;
	private bool isAvailable;
	private int counter,speed;
	public Texture2D[] Character_1_Texture_Eat = new Texture2D[3];
	public Texture2D[] AngryTexture_Character_1 = new Texture2D[3];
	public Texture2D[] CurrentTextureOfCharacter_1 = new Texture2D[3];

	void Start (){
		counter=0;
		speed=0;

		animation.Play ("Eat");
		animation["Eat"].speed = 1.4f;
		CurrentTextureOfCharacter_1 = Character_1_Texture_Eat;

	}
	public void animationSet(){
		// The post-increment compares the old value, so Play_Animation runs on every 38th call,
		// the one that sees 37.
		if(speed++ > 36){
			Play_Animation();
			speed = 0;
		}
	}
	
	public void Play_Animation(){
		// counter is kept when the array is swapped, so this wrap also covers a counter left
		// beyond the end of a shorter array.
		if (counter > CurrentTextureOfCharacter_1.Length-1) {
			counter = 0;		
		}
		Character_1.renderer.material.mainTexture = CurrentTextureOfCharacter_1[counter++];
	}


	public void PlayAnimationEat() {
		CurrentTextureOfCharacter_1 = Character_1_Texture_Eat;
		animation.Stop("Idel");
		animation.Play ("Eat");
		animation["Eat"].speed = 1.7f;
	}

	public void StopAnimationEat() {
		CurrentTextureOfCharacter_1 = AngryTexture_Character_1;
		animation.Stop("Eat");
		animation.Play("Idel");
		animation["Idel"].speed = 1.4f;
	}

	public void PlayAnimationIdel(){
		animation.Play ("Eat");
		animation["Eat"].speed = 1.4f;
		CurrentTextureOfCharacter_1 = Character_1_Texture_Eat;
	}

	public void BlinkingEyes() {
		InvokeRepeating("animationSet",1.0f,Random.Range(50.0f,70.0f));
	}
}
