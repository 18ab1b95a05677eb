using UnityEngine;

public class EatableItems : MonoBehaviour {


	private Transform _myTransform;

	void DoRecycleDelay(int delay)
	{
		Invoke ("DoRecycle", delay);
	}


	public void DoRecycle()
	{
		if (gameObject)
		{
			this.Recycle();
		}
	}


	Transform myTransform {
		get { 
			if (!_myTransform)
					_myTransform = transform;
			return _myTransform;
		}
	}


	/// <summary>
	/// A random 0.06 to 0.1 second poll spreads checks across items instead of all on one frame.
	/// </summary>
	void OnEnable(){
		Invoke("Check", Random.Range(0.06f,0.1f));
	}

	void Check(){
		// Items below this height have fallen off screen and go back to the pool.
		if(myTransform.position.y < -17.86555f){
			DoRecycle();
			return;
		}
		// Rescheduled only while the item stays in play; a recycled item is checked again from
		// OnEnable once it is spawned.
		Invoke("Check", Random.Range(0.06f,0.1f));
	}
	void OnDisable(){
		CancelInvoke("Check");
	}
}
