using UnityEngine;
using System.Collections;

public class EatablesGenerator : MonoBehaviour {

	
	
	public EatableItems[] EatablesItemsPrefab;
	// Time to delay between generation cycle
	public float FrequencyDelay;
	public NGUI_Manager NguiRef;
	public int TotalEatableGenerates;
	public UILabel StartText;
	private float CycleDelay = 1.0f;
	public bool doRandomGeneration;
	public bool isNumberDisplaying;
	private int NumOfItems = 19;
	private int indexOfFood;
	public int seconds;
	void Start(){
		// Inclusive bound pools 20 prefabs, indexes 0 to 19, so the array needs at least 20
		// entries.
		for (var i = 0; i <= NumOfItems; i++)
		{
			ObjectPool.CreatePool(EatablesItemsPrefab[i]);
		}
	}
	
	// Call only once
	public void NowPlay(){
		
		StartCoroutine ("CountSeconds");
	}
	
	public void StopDisplayingNumbers(){
		isNumberDisplaying = false;
		StopCoroutine ("CountSeconds");
		StartText.enabled = false;
	}
	public void PlayAfterCupCake(){
		CancelInvoke ("GenerationCycle");
		InvokeRepeating ("GenerationCycle", 1f, FrequencyDelay);
	}
	
	public void increaseSpeed(){
		CancelInvoke ("GenerationCycle");
		// Restarts the cycle with a shorter 0.4 second first delay; the interval stays
		// FrequencyDelay.
		InvokeRepeating ("GenerationCycle", 0.4f, FrequencyDelay);
	}
	
	public void StopPlay(){
		CancelInvoke ("GenerationCycle");
	}
	
	IEnumerator CountSeconds(){
		isNumberDisplaying = true;
		seconds = 4;
		// Counts 4 down: shows 3, 2, 1, START, then at -1 hides the label and starts generation
		// after one second.
		while (seconds > -1) {
			float timer = 0.0f;
			while(timer < 1.0f)
			{
				// Yields each frame and sums deltaTime so each step lasts about one second of game
				// time.
				yield return 0;
				timer+=Time.deltaTime;
			}
			seconds--;
			StartText.enabled = true;
			StartText.text = "" + seconds.ToString();
			if(seconds == 0)
			{
				StartText.text = "START";
			}
			if(seconds == -1)
			{
				isNumberDisplaying = false;
				StartText.enabled = false;
				CancelInvoke ("GenerationCycle");
				InvokeRepeating ("GenerationCycle", 1f, FrequencyDelay);
			}
		}
	}
	// General generation cycle
	void GenerationCycle(){
		
		GenerateEatables();
		
	}
	void GenerateEatables() {

		if(doRandomGeneration){
			// NumOfItems is the last index, so the exclusive upper bound is one past it.
			indexOfFood = Random.Range(0,NumOfItems + 1);
		}
		else{
			// food sequence
			indexOfFood = indexOfFood + 1 ;
			// Sequential mode wraps after index 19; the first pick is 1, not 0.
			if(indexOfFood == NumOfItems + 1){
				indexOfFood = 0 ;
			}
		}
		
		// Choose random spawn position
		Vector3 spawnPosition = spwanPosition();
		// Create new Food
		EatableItems temp = EatablesItemsPrefab[indexOfFood].Spawn(spawnPosition);
		TotalEatableGenerates = TotalEatableGenerates + 1; 
		// Pooled items may keep old motion, so physics is re-enabled and velocities cleared before
		// new forces.
		temp.rigidbody.isKinematic = false;
		temp.rigidbody.velocity = Vector3.zero;
		temp.rigidbody.angularVelocity = Vector3.zero;
		temp.tag = "JUSTGENERATED";
		// Assign force to object
		Vector3 grandForce = decideForce(temp, spawnPosition);
		temp.rigidbody.AddForce (grandForce, ForceMode.Impulse);
		
		// Assign torque to object
		Vector3 grandTorque = decideTorque(temp);
		temp.rigidbody.AddTorque (grandTorque);
		
	}
	
	// Decide any random position for spawning
	Vector3 spwanPosition (){
		int side = 1;
		if (Random.Range (0, 2) == 0) {
			side = 1;		
		} else {
			side = -1;
		}
		// Spawns at x of 34 or -34; the int Range gives z of 0 to -7 only.
		return new Vector3 (34 * side, Random.Range (0.0f, 8.0f), Random.Range (0, -8));
	}
	// Decide any random force for object
	Vector3 decideForce(EatableItems temp, Vector3 pos){
		Vector3 totalForce = Vector3.zero;
		float LevelSpeed1 = 1.0f;
		float LevelSpeed2 = 1.0f;

		switch(PlayerPrefs.GetInt ("LevelNumber", 1)){

			case 1:
				LevelSpeed1 = Random.Range(0.9f,1.0f);
				LevelSpeed2 = Random.Range(0.9f,1.0f);
				break;

			case 2:
				LevelSpeed1 = Random.Range(1.1f,1.35f);
				LevelSpeed2 = Random.Range(1.1f,1.4f);
				break;

			case 3:
				LevelSpeed1 = Random.Range(1.1f,1.55f);
				LevelSpeed2 = Random.Range(1.2f,1.6f);
				break;
		}
		// decide random force depend on position
		if (pos.y <= 3f) {
			LevelSpeed2 *= Random.Range(1.0f,1.7f);
		}
		else{
			LevelSpeed2 *= Random.Range(0.1f,0.5f);
		}
		// Items on the right are pushed left and vice versa, e.g. level 1 gives about 18000 to
		// 20000 sideways.
		if (temp.transform.localPosition.x > 0) {
			totalForce = -temp.transform.right*20000 * LevelSpeed1 + temp.transform.up*4500 * LevelSpeed2;
		} else {
			totalForce = temp.transform.right*20000 * LevelSpeed1 + temp.transform.up*4500 * LevelSpeed2;
		}

		return totalForce;
	}
	
	// Decide any random torque for objects
	Vector3 decideTorque(EatableItems temp){
		return Vector3.up * 190 + Vector3.left * 20 + Vector3.back*25;
	}
}
