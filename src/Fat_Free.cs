/*
 * Sells a five-tier upgrade paid from the saved "BreadStick" balance. The flow is Start, then
 * FatFreePressed, which loads the balance and picks a popup, then FatFreeSecondsCheck, which
 * spends it. Start shows the saved tier's price. FatFreePressed must come before
 * FatFreeSecondsCheck, because the charge is taken from the balance it loads. ActivateNext is
 * called separately to point current at the next tier object.
 */
using UnityEngine;

public class Fat_Free : MonoBehaviour {

	public NGUI_Manager RefNgui;
	public GameObject current;
	public int number;
	/// <summary>
	/// Tier objects indexed by number; their names must be integers, since the chosen one is saved
	/// as "FatFreeSeconds".
	/// </summary>
	public GameObject[] UlFatfreeObjects = new GameObject[4];
	/// <summary>
	/// Balance copied from prefs by FatFreePressed; FatFreeSecondsCheck lowers and saves it.
	/// </summary>
	private int ScoreUpdate;
	public int [] Breasticks = new int[4];
	/// <summary>
	/// Price index for the labels, starting at the saved tier and capped at 5 by
	/// FatFreeSecondsCheck.
	/// </summary>
	private int BreadStickScoreValueText;
	private int UpgradedBreadStickValue;
	public int UpgradedValue;
	public UILabel UpgradedFatFreeValueLabel;
	public UILabel TotalBreadStick;
	public UILabel UpgradeLabel;
	public UILabel UpgradeButtonLabel;
	public GameObject TooltipOpen;
	public GameObject DontHaveEnoughCoins;
	public GameObject CurrentMultiplierObject;
	public GameObject BlackBackGround;
	public bool isPopUpFatFree;
	public GameObject StoreScreenTab;
	public GameObject UpgradeScreenTab;
	public AudioClip NotHaveEnoughSound;
	public UIButton Upgrade ;
	// Use this for initialization
	void Start () {
		number = (PlayerPrefs.GetInt ("CurrentnumberFatFree"));
		BreadStickScoreValueText = number;
		// A saved value of 15 or more disables the button and shows UpgradeLabel instead of a
		// price.
		if (PlayerPrefs.GetInt ("FatFreeSeconds", 0) >= 15) {
			UpgradeButtonLabel.transform.parent.GetComponent<UIButton> ().enabled = false;
			UpgradeButtonLabel.enabled = false;
			UpgradeLabel.enabled = true ;
				
		} else {
			UpgradeButtonLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
		}
		UpgradedFatFreeValueLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
		UpgradedValue = (PlayerPrefs.GetInt ("FatFreeSeconds"));
		
	}
	public void FatFreePressed ()
	{
		ScoreUpdate = PlayerPrefs.GetInt ("BreadStick");
		isPopUpFatFree = true;
		// The comparison is strict: a balance of 40 against a price of 40 opens the not-enough
		// popup.
		if (ScoreUpdate > int.Parse (UpgradedFatFreeValueLabel.text)) {
			TooltipOpen.SetActive (true);		//PopUp for upgrading
			UpgradedValue = Breasticks [number];
			CurrentMultiplierObject = UlFatfreeObjects[number];
			BlackBackGround.SetActive(true);
		}
		else
		{
			BlackBackGround.SetActive(true);	
			AudioManager.PlaySingleSound(NotHaveEnoughSound);	//Play sound for Not have
			DontHaveEnoughCoins.SetActive(true);		//PopUp for not Having Enough Coins
		
		}
	}
		public void ClosePopUpOnBack ()
	{
		BlackBackGround.SetActive (false);
		TooltipOpen.SetActive (false);
		DontHaveEnoughCoins.SetActive (false);
		isPopUpFatFree = false;
	}
	public void OkPressed ()
	{
		BlackBackGround.SetActive(false);
		
		TotalBreadStick.text = ScoreUpdate.ToString ();
		// Stores the price of the last purchase; the value is 0 until FatFreeSecondsCheck has
		// charged something.
		PlayerPrefs.SetInt ("UpgradedBreadstick", UpgradedBreadStickValue);
		
		TooltipOpen.SetActive (false);
	}
	public void CancelPressed ()
	{
		BlackBackGround.SetActive(false);
		TooltipOpen.SetActive (false);
	}
	public void BuyPressed ()
	{
		
		RefNgui.StorePressed ();
		TooltipOpen.SetActive (false);
		BlackBackGround.SetActive(false);
		DontHaveEnoughCoins.SetActive (false);
		StoreScreenTab.SetActive (true);
		UpgradeScreenTab.SetActive (false);
		
	}
	public void FatFreeSecondsCheck ()
	{
		// At tier 5 or above the whole purchase is skipped, including the sprite and the prefs
		// save.
		if (number <= 4) {
			CurrentMultiplierObject = UlFatfreeObjects[number];
			UpgradedBreadStickValue = Breasticks [number];
			// The next tier is derived from the saved index rather than the field, then saved back
			// after incrementing.
			number = (PlayerPrefs.GetInt ("CurrentnumberFatFree"));
			number++;
			// For example, a balance of 90 and a price of 25 leave 65, written to "BreadStick"
			// before Save.
			ScoreUpdate -= UpgradedBreadStickValue;
			TotalBreadStick.text = ScoreUpdate.ToString ();
			
			PlayerPrefs.SetInt ("CurrentnumberFatFree", number);
			PlayerPrefs.SetInt ("BreadStick", ScoreUpdate);
			PlayerPrefs.Save ();
			if (BreadStickScoreValueText <= 4) {
				BreadStickScoreValueText++;	
				UpgradedFatFreeValueLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
				UpgradeButtonLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
				UpgradeLabel.enabled=false;
				
			}
		
		// Once the price index reaches 5 the button's collider is disabled and UpgradeLabel
		// replaces the price.
		if (BreadStickScoreValueText > 4) {
						Upgrade.collider.enabled=false;
						UpgradeLabel.enabled = true;
						UpgradeButtonLabel.enabled = false;
				}
			
			
			
			CurrentMultiplierObject.GetComponentInChildren<UISprite>().enabled=true ;
				
			// Throws FormatException if the tier object's name is not numeric.
			PlayerPrefs.SetInt ("FatFreeSeconds", int.Parse (CurrentMultiplierObject.name));
			
		}
	}
	public void ActivateNext ()
	{	
		// number already points past the last purchase here, so current is the following tier
		// object.
		current = UlFatfreeObjects[number];
	}
	public void DonthaveenoughOk ()
	{
		BlackBackGround.SetActive (false);
		DontHaveEnoughCoins.SetActive (false);
		
	}
}
