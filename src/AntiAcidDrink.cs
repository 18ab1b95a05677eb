/*
 * Sells a five-tier upgrade that is paid for from the saved "BreadStick" balance. Start restores
 * the saved tier and shows its price. AntiAcidPressed loads the balance and opens either the
 * confirm tooltip or the not-enough popup. AntiAcidDrinkSecondsCheck then charges the price from
 * that loaded balance, saves the next tier and marks the bought tier object, so it must run after
 * AntiAcidPressed.
 */
using UnityEngine;

public class AntiAcidDrink : MonoBehaviour
{
		public ReferencePlayerPrefs refer;
		/// <summary>
		/// One object per tier, indexed by number; each name must parse as an integer, because
		/// AntiAcidDrinkSecondsCheck saves it as the upgrade value.
		/// </summary>
		public GameObject[] AntiAcidDrinkSeconds = new GameObject[7];
	
		public int[] Breasticks = new int[6];
		public NGUI_Manager RefNgui;
		public GameObject current;
		public int number;
		/// <summary>
		/// Index of the price shown on the labels; it starts at the saved tier and grows to at most
		/// 5.
		/// </summary>
		private int BreadStickScoreValueText;
		/// <summary>
		/// Balance loaded by AntiAcidPressed; purchases subtract from this copy, not from a fresh
		/// read.
		/// </summary>
		private int ScoreUpdate;
		public int UpgradedValue;
		private int UpgradedBreadStickValue;
	

		public UILabel AntiAcidUpgradedLabel;
		public UILabel TotalBreadStick;
		public UILabel UpgradeButtonLabel;
		public UILabel UpgradeLabel;
	
		public GameObject BlackBackGround;
		public GameObject TooltipOpen;
		public GameObject DontHaveEnoughCoins;
		public GameObject CurrentMultiplierObject;
		public bool isPopUpOnAntiAcid;
		public GameObject StoreScreenTab;
		public GameObject UpgradeScreenTab;
		public AudioClip NotHaveEnoughSound;
		public UIButton Upgrade;

		void Start ()
		{
				number = (PlayerPrefs.GetInt ("CurrentnumberAntiAcid"));

				BreadStickScoreValueText = number;

				// A saved upgrade value of 50 or more locks the button and shows UpgradeLabel in
				// place of a price.
				if (PlayerPrefs.GetInt ("AntiAcidDrink", 0) >= 50) {
						UpgradeButtonLabel.transform.parent.GetComponent<UIButton> ().enabled = false;
						UpgradeButtonLabel.enabled = false;
						UpgradeLabel.enabled=true;
				} else {
						UpgradeButtonLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
				}
				AntiAcidUpgradedLabel.text = Breasticks [BreadStickScoreValueText].ToString ();	
				UpgradedValue = (PlayerPrefs.GetInt ("AntiAcidDrink"));	
		}
		public void AntiAcidPressed ()
		{
				ScoreUpdate = PlayerPrefs.GetInt ("BreadStick");
				isPopUpOnAntiAcid = true;
			
				// The balance must be strictly greater than the displayed price, so a balance of
				// 30 against a price of 30 opens the not-enough popup.
				if (ScoreUpdate > int.Parse (AntiAcidUpgradedLabel.text)) {
						TooltipOpen.SetActive (true);
						UpgradedValue = Breasticks [number];
						CurrentMultiplierObject = AntiAcidDrinkSeconds [number];
						BlackBackGround.SetActive (true);
				} else {
						AudioManager.PlaySingleSound(NotHaveEnoughSound);	//Play sound for Not have 
						DontHaveEnoughCoins.SetActive (true);		//PopUp for not Having Enough Coins
						BlackBackGround.SetActive (true);
			
				}
		}
		public void ClosePopUpOnBack ()
		{
			BlackBackGround.SetActive (false);
			TooltipOpen.SetActive (false);
			DontHaveEnoughCoins.SetActive (false);
			isPopUpOnAntiAcid = false;
		}
		public void OkPressed ()
		{
				BlackBackGround.SetActive (false);
		
				TotalBreadStick.text = ScoreUpdate.ToString ();
				PlayerPrefs.SetInt ("UpgradedBreadstick", UpgradedBreadStickValue);
				TooltipOpen.SetActive (false);
		}
		public void BuyPressed ()
		{
				RefNgui.StorePressed ();
				BlackBackGround.SetActive (false);
				DontHaveEnoughCoins.SetActive (false);
				StoreScreenTab.SetActive (true);
				UpgradeScreenTab.SetActive (false);

		}
		public void CancelPressed ()
		{
				BlackBackGround.SetActive (false);
				TooltipOpen.SetActive (false);
		}

		public void AntiAcidDrinkSecondsCheck ()
		{
				// Only tiers 0 to 4 are charged; the lines after this block still run and mark
				// whatever CurrentMultiplierObject holds.
				if (number <= 4) {
						CurrentMultiplierObject = AntiAcidDrinkSeconds [number];
				
						UpgradedBreadStickValue = Breasticks [number];
						// The index is reloaded from prefs before the increment, so the saved
						// tier, not the in-memory one, decides the next tier.
						number = (PlayerPrefs.GetInt ("CurrentnumberAntiAcid"));
						number++;
				
						// For example, a balance of 100 and a price of 30 leave 70, which is saved
						// with the new tier index.
						ScoreUpdate -= UpgradedBreadStickValue;
						TotalBreadStick.text = ScoreUpdate.ToString ();
						PlayerPrefs.SetInt ("CurrentnumberAntiAcid", number);
						PlayerPrefs.SetInt ("BreadStick", ScoreUpdate);
						PlayerPrefs.Save ();
						if (BreadStickScoreValueText <= 4) {
								BreadStickScoreValueText++;
								AntiAcidUpgradedLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
								UpgradeButtonLabel.text = Breasticks [BreadStickScoreValueText].ToString ();
								UpgradeLabel.enabled=false;
						}
						// When the label index reaches 5, the button's collider is turned off so
						// it takes no more clicks.
						if (BreadStickScoreValueText > 4)	 {
								Upgrade.collider.enabled=false;
								UpgradeLabel.enabled = true;
								UpgradeButtonLabel.enabled = false;
						}
			
			
				}	
				CurrentMultiplierObject.GetComponentInChildren<UISprite>().enabled=true ;
				
				// int.Parse throws FormatException if the object's name is not an integer.
				PlayerPrefs.SetInt ("AntiAcidDrink", int.Parse (CurrentMultiplierObject.name));
				current = AntiAcidDrinkSeconds [number];
		}
		public void DonthaveenoughOk ()
		{
				BlackBackGround.SetActive (false);
				DontHaveEnoughCoins.SetActive (false);
		
		
		}


}
