/*
 * Sorts items thrown by the generator when they enter this trigger, then stops them. On first
 * contact a "JUSTGENERATED" item is retagged by its clone name. Any name not listed becomes
 * "THROWITEMS". The other cases therefore act only on a later OnTriggerEnter. Only "THROWITEMS"
 * raises the puke meter, unless a tap or the no-bad-food power blocks it. Every other retagged
 * item is frozen, tilted and sent "DoRecycleDelay".
 */
using UnityEngine;
public class Platform : MonoBehaviour {
	
	public   NGUI_Manager NGUIRef;
	public   float Totalmeter;
	public MeterUpgrade meterUpgradeRef;
	public TapControl tap;
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider col)
	{
		switch(col.tag)
		{
		case "JUSTGENERATED":
			
				// Unity appends "(Clone)" to instantiated copies, so these names match spawned
				// prefabs exactly.
				if(col.name == "Bun_Multiplier_Power(Clone)")
				{
					col.tag = "MULTIPLIER";
				}
				else if(col.name == "SodaCan(Clone)")
				{
				col.tag = "ANTIACIDDRINK";
				}
				else if(col.name == "Candy(Clone)")
				{
					col.tag = "SLOW";
				}
			
			else if(col.name == "Cake(Clone)")
			{
				col.tag = "CAKE";
			}
			
			else if(col.name == "CupCakePlay(Clone)")
			{
				col.tag = "CAKEPOWER";
			}
				else
				{
					col.tag = "THROWITEMS";
				}
			break;

		case "THROWITEMS" :
			if(!tap.Tapped && !NGUIRef.isNoEffectOfBadFoodPower)
			NGUIRef.PukeMeterChange(0.04f * meterUpgradeRef.DecreseChangeValue);
			// Making the body kinematic freezes it in place at a fixed 340 degree tilt.
			col.rigidbody.isKinematic = true;
			col.transform.eulerAngles = new Vector3(340,0,0);
			if(col)
				col.SendMessage("DoRecycleDelay",0,SendMessageOptions.DontRequireReceiver);	
			// Tapped is cleared after each bad-food contact, so a tap protects against one item
			// only.
			tap.Tapped=false;
			break;
		case "ANTIACIDDRINK" :
			col.rigidbody.isKinematic = true;
			col.transform.eulerAngles = new Vector3(340,0,0);
			if(col)
				col.SendMessage("DoRecycleDelay",0,SendMessageOptions.DontRequireReceiver);
			break;
		case "MULTIPLIER" :
			col.rigidbody.isKinematic = true;
			col.transform.eulerAngles = new Vector3(340,0,0);
			if(col)
				col.SendMessage("DoRecycleDelay",0,SendMessageOptions.DontRequireReceiver);
			break;
		case "SLOW" :
			col.rigidbody.isKinematic = true;
			col.transform.eulerAngles = new Vector3(340,0,0);
			if(col)
				col.SendMessage("DoRecycleDelay",0,SendMessageOptions.DontRequireReceiver);
			break;
		case "CAKE" :
			col.rigidbody.isKinematic = true;
			col.transform.eulerAngles = new Vector3(340,0,0);
			if(col)
				col.SendMessage("DoRecycleDelay",0,SendMessageOptions.DontRequireReceiver);
			break;
		case "CAKEPOWER" :
			col.rigidbody.isKinematic = true;
			col.transform.eulerAngles = new Vector3(340,0,0);
			if(col)
				col.SendMessage("DoRecycleDelay",0,SendMessageOptions.DontRequireReceiver);
			break;
				
			
		}
	}
	
}
