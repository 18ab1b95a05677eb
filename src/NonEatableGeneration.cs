/*
 * Launches hazard items from the screen edges on a repeating timer, with a separate cupcake-only
 * burst mode. Start pools the prefabs. NowPlay, increseSpeed and StopPlay start, restart or stop
 * GenerationCycle by name. Cupcakes swaps the normal cycle for GenereateOnlyCupCakes, and
 * StopCupCakes switches back. Each spawn is tagged "JUSTGENERATED" and thrown with an impulse
 * toward the other side.
 */
using UnityEngine;

public class NonEatableGeneration : MonoBehaviour {

	public EatableItems[] NoneatableItemsPrefab; 
	/// <summary>
	/// Seconds between normal spawns once the cycle is running.
	/// </summary>
	public float CycleDelay = 100.5f;
	public EatablesGenerator EatableRef;
	private int NumOfItems = 7;
	public int TotalEatableGenerates ;
	
	private int indexOfFood;
	
	public bool doRandomGeneration;
	
	void  Start (){
		// The loop runs for indices 0 to 7, so NoneatableItemsPrefab needs at least 8 entries;
		// index 7 is the cupcake prefab.
		for(int Index=0;Index<=NumOfItems;Index++)
		{
			ObjectPool.CreatePool(NoneatableItemsPrefab[Index]);
		}
	}

	
	public void NowPlay (){
		// Cancelling first keeps repeated calls from stacking several timers on the same method.
		CancelInvoke("GenerationCycle");
		// The first item comes 20 seconds after the call, then one every CycleDelay seconds.
		InvokeRepeating("GenerationCycle", 20.0f, CycleDelay);
	}
	
	public void increseSpeed()
	{
		CancelInvoke("GenerationCycle");
		InvokeRepeating("GenerationCycle", 0.4f, CycleDelay);
	}
	
	public void StopPlay(){
		CancelInvoke("GenerationCycle");
	}
	
	void GenerationCycle(){
		GenerateNonEatables ();
	}
	
	void GenerateNonEatables (){
		if(doRandomGeneration){
			// The integer Range excludes 5, so only prefabs 0 to 4 appear in normal play.
			indexOfFood = Random.Range(0, 5);
		}else{
			// Sequential mode cycles 1, 2, 3, 4, 0, …; the first spawn uses index 1 because the
			// field starts at 0.
			indexOfFood++;
			if(indexOfFood==5){
				indexOfFood = 0;
			}
		}
		Vector3 positionOfItem = spwanPosition ();
		EatableItems temp = NoneatableItemsPrefab[indexOfFood].Spawn(positionOfItem);
		TotalEatableGenerates++;
		// Velocities are zeroed so the impulse below alone sets the launch.
		temp.rigidbody.isKinematic=false;
		temp.rigidbody.velocity = Vector3.zero;
		temp.rigidbody.angularVelocity = Vector3.zero;
		// This tag marks the item for Platform, which retags it by type on first contact.
		temp.tag ="JUSTGENERATED";
		
		Vector3 forceWhichHaveToApply = decideForce (temp);
		temp.rigidbody.AddForce (forceWhichHaveToApply,ForceMode.Impulse);
		
		Vector3 torqueWhichHaveToApply = decideTorque (temp);
		temp.rigidbody.AddTorque (torqueWhichHaveToApply);
		
	}

	public void StopCupCakes()
	{
		// After a reset, normal spawning is not resumed; the cupcake timer is cancelled in both
		// cases.
		if(!NGUI_Manager.isReset)
		{
			NowPlay();
			EatableRef.PlayAfterCupCake();
		}
		CancelInvoke("GenereateOnlyCupCakes");
	}
	
	public void Cupcakes()
	{
		StopPlay();
		CancelInvoke("GenerationCycle");
		// One cupcake every 0.3 seconds, starting after 0.1 seconds.
		InvokeRepeating("GenereateOnlyCupCakes", 0.1f, 0.3f);
		
	}
	
	void GenereateOnlyCupCakes()
	{
		Vector3 positionOfItem = spwanPosition ();
		EatableItems item = NoneatableItemsPrefab[7].Spawn(positionOfItem);
		TotalEatableGenerates++;
		item.rigidbody.isKinematic=false;
		item.rigidbody.velocity = Vector3.zero;
		item.rigidbody.angularVelocity = Vector3.zero;
		item.tag ="JUSTGENERATED";
		Vector3 forceWhichHaveToApply = decideForce (item);
		item.rigidbody.AddForce (forceWhichHaveToApply,ForceMode.Impulse);
		
		Vector3 torqueWhichHaveToApply = decideTorque (item);
		item.rigidbody.AddTorque (torqueWhichHaveToApply);
		
	}
	
	Vector3 spwanPosition (){
		int side = 1;
		if(Random.Range(0,2)==0){
			side = 1;
		}
		else{
			side = -1;
		}
		
		// x is either 34 or -34, height lies between 1.5 and 2.5, and depth is fixed at -8.
		return new Vector3 (34*side, Random.Range(1.5f,2.5f), -8.0f);
	}
	
	Vector3 decideForce (EatableItems temp){
		Vector3 forceWhichHaveToApply = Vector3.zero;
		
		float leftForce = 1;
		float upforce = 1;
		// Levels other than 1 to 3 keep both multipliers at 1.
		switch(PlayerPrefs.GetInt("LevelNumber",1))
		{
		case 1:
			leftForce = Random.Range(1.0f,1.1f);
			upforce = Random.Range(1.0f,1.1f);
			break;
		case 2:
			leftForce = Random.Range(1.2f,1.55f);
			upforce = Random.Range(1.2f,1.7f);
			break;
		case 3:
			leftForce = Random.Range(1.2f,1.7f);
			upforce = Random.Range(1.2f,1.7f);
			break;		
		}
		// Items on the right are pushed left and items on the left pushed right. For example,
		// level 1 with a multiplier of 1.05 gives 18900 sideways.
		if(temp.transform.localPosition.x>0){
			forceWhichHaveToApply = (-temp.transform.right * 18000 * leftForce) + (temp.transform.up * 4000 * upforce) ;

		}
		else{
			forceWhichHaveToApply = (temp.transform.right * 18000 * leftForce) + (temp.transform.up * 4000 * upforce);

		}
				return forceWhichHaveToApply;

	}
	
	Vector3 decideTorque (EatableItems temp)
	{
		// Always (-20, 190, -25): mostly spin about the up axis.
		return (Vector3.up * 190) + (Vector3.left * 20) + (Vector3.back * 25) ;
	}
}
