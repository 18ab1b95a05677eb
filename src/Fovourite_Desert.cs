/*
 * Sells a five-tier upgrade bought with the saved "BreadStick" balance. Start shows the price for
 * the tier saved under "CurrentnumberFavDessert". FavouriteDessetPressed loads the balance and
 * opens the confirm tooltip or the not-enough popup. FavouriteDesertSecondsCheck charges that
 * loaded balance, so it must come after the press. It then saves the next tier and the new
 * balance, and records the bought object's numeric name under "FavouriteDesert".
 */
using UnityEngine;

public class Fovourite_Desert : MonoBehaviour {

	/// <summary>
	/// Tier objects indexed by number; each name must parse as an integer for the saved value.
	/// </summary>
	public GameObject[] UlFovouriteDesert = new GameObject[6];
	public int [] Breasticks = new int[6];
	public NGUI_Manager RefNgui;
	public GameObject current;
	public int number;
	public int UpgradedValue;
	/// <summary>
	/// Index of the price on the labels; starts at the saved tier and never exceeds 5.
	/// </summary>
	private int BreadStickScoreValueText;
	private int ScoreUpdate;
	private int UpgradedBreadStickValue;
	

	public UILabel FavouriteDesertUpgradedLabel;
	public UILabel TotalBreadStick;
	public UILabel UpgradeButtonLabel;
	public UILabel UpgradeLabel;
	public GameObject TooltipOpen;
	public GameObject BlackBackGround;
	public GameObject DontHaveEnoughCoins;
	public GameObject CurrentMultiplierObject;
	public bool isPopUpFavouriteDesert;
	public GameObject StoreScreenTab;
	public GameObject UpgradeScreenTab;
	public AudioClip NotHaveEnoughSound;
	public UIButton Upgrade ;
	// Use this for initialization
	void Start () {
		number = (PlayerPrefs.GetInt ("CurrentnumberFavDessert"));
		BreadStickScoreValueText = number;
		// A saved value of 15 or more hides the price and disables the button's UIButton
		// component.
		if (PlayerPrefs.GetInt ("FavouriteDesert", 0) >= 15) {
			UpgradeButtonLabel.transform.parent.GetComponent<UIButton> ().enabled = false;
			UpgradeButtonLabel.enabled = false;
			UpgradeLabel.enabled = true ;
		} else {
			UpgradeButtonLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
		}
		FavouriteDesertUpgradedLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
		UpgradedValue = (PlayerPrefs.GetInt ("FavouriteDesert"));
		
	}
	public void FavouriteDessetPressed ()
	{
		ScoreUpdate = PlayerPrefs.GetInt ("BreadStick");
		isPopUpFavouriteDesert = true;
		// Only a balance strictly above the shown price opens the tooltip; an equal balance counts
		// as not enough.
		if (ScoreUpdate > int.Parse (FavouriteDesertUpgradedLabel.text)) {
			TooltipOpen.SetActive (true);
			UpgradedValue = Breasticks [number];
			CurrentMultiplierObject = UlFovouriteDesert[number];
			BlackBackGround.SetActive (true);
		} else {
			AudioManager.PlaySingleSound(NotHaveEnoughSound);	//Play sound for Not have 
			DontHaveEnoughCoins.SetActive (true);		//PopUp for not Having Enough Coins
			BlackBackGround.SetActive (true);
		}
	}
	public void BuyPressed ()
	{
		RefNgui.StorePressed ();
		BlackBackGround.SetActive (false);
		DontHaveEnoughCoins.SetActive (false);
		StoreScreenTab.SetActive (true);
		UpgradeScreenTab.SetActive (false);
		
	}
	public void ClosePopUpOnBack ()
	{
		BlackBackGround.SetActive (false);
		TooltipOpen.SetActive (false);
		DontHaveEnoughCoins.SetActive (false);
		isPopUpFavouriteDesert = false;
	}
	public void OkPressed ()
	{
		BlackBackGround.SetActive (false);
		
		TotalBreadStick.text = ScoreUpdate.ToString ();
		// Records the last price charged; it stays 0 if no purchase ran in this session.
		PlayerPrefs.SetInt ("UpgradedBreadstick", UpgradedBreadStickValue);
		
		TooltipOpen.SetActive (false);
	}
	public void CancelPressed ()
	{
		BlackBackGround.SetActive (false);
		TooltipOpen.SetActive (false);
	}
		public void FavouriteDesertSecondsCheck ()
	{
		// Tiers 5 and up are ignored entirely, so nothing is charged or saved.
		if (number <= 4) {
			CurrentMultiplierObject = UlFovouriteDesert[number];
			UpgradedBreadStickValue = Breasticks [number];
			
			// Re-reads the saved tier so the increment builds on what was last stored.
			number = (PlayerPrefs.GetInt ("CurrentnumberFavDessert"));
			number++;
			
			// For example, 120 breadsticks and a price of 50 leave 70, then both tier and balance
			// are saved.
			ScoreUpdate -= UpgradedBreadStickValue;
			TotalBreadStick.text = ScoreUpdate.ToString ();
			PlayerPrefs.SetInt ("CurrentnumberFavDessert", number);
			PlayerPrefs.SetInt ("BreadStick", ScoreUpdate);
			PlayerPrefs.Save ();
			if (BreadStickScoreValueText <= 4) {
				BreadStickScoreValueText++;
				FavouriteDesertUpgradedLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
				UpgradeButtonLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
				UpgradeLabel.enabled=false;
			}
			
			// After the fifth step the label index is 5, so the button's collider is turned off
			// for good.
			if (BreadStickScoreValueText > 4) {
				Upgrade.collider.enabled=false;
				UpgradeLabel.enabled = true;
				UpgradeButtonLabel.enabled = false;
			}
			
			
			CurrentMultiplierObject.GetComponentInChildren<UISprite>().enabled=true ;
				
			// int.Parse throws FormatException on a non-numeric object name.
			PlayerPrefs.SetInt ("FavouriteDesert", int.Parse (CurrentMultiplierObject.name));
			// number was just incremented, so current becomes the next tier's object.
			current = UlFovouriteDesert[number];
		}
	}

	public void ActivateNext ()
	{	
	}

	public void DonthaveenoughOk ()
	{
		BlackBackGround.SetActive (false);
		DontHaveEnoughCoins.SetActive (false);
		
	}
}
