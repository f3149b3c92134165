using UnityEngine;
using FreakData;

/// <summary>
/// Shop entry for one upgrade of the current vehicle; level, price and label are re-read from that
/// vehicle whenever it changes.
/// </summary>
public class UpgradeItem : ShopItem {

	public Enums.CarUpgrade 	UpgradeType;
	public GameObject 			PriceTag; // price tag object in scene

	public Vehicle				Vehicle; // wich vehicle upgrade manager belong to

	public int 					Level;
	public int					NextLevelPrice;

	public bool MaxLevel {get; set;}

	string LanguageKey;

	public GameObject CreditsObject, PremiumCreditsObject;

	void Awake()
	{

		Vehicle = GameInfo.CurrentVehicle; // get current vehicle

		//Set name, level and max level..
		switch (UpgradeType) // divede upgrades based on type
		{
		case Enums.CarUpgrade.TopSpeed:

			Level = Vehicle.TopSpeedUpgrades; // get top speed level from current vehicle data
			LanguageKey = "Upgrade.TopSpeed";
			break;
			
		case Enums.CarUpgrade.Spin:
			
			Level = Vehicle.SpinUpgrades; // get spin level from current vehicle data
			LanguageKey = "Upgrade.Spin";
			break;
			
		case Enums.CarUpgrade.Suspension:
			
			Level = Vehicle.SuspensionUpgrades; // get suspension level from current vehicle data
			LanguageKey = "Upgrade.Suspension";		
			break;
			
		case Enums.CarUpgrade.Tires:
			
			Level = Vehicle.TireUpgrades; // get tire level from current vehicle data
			LanguageKey = "Upgrade.Tires";	
			break;
		}

		// Level 7 or above is treated as the cap: the price tag is hidden and the collider is
		// turned off, so the item cannot be tapped.
		if (Level >= Constants.VEHICLE_TOP_UPGRADE) {
			MaxLevel = true;
			SetPriceTag(false);
			collider2D.enabled = false;
		} else {
			SetPriceTag(true);
			// During the unfinished shop tutorial, the first top speed upgrade on the RedBull car
			// is free; this overrides the price that SetPriceTag has just set.
			if( Vehicle.GetID() == Enums.FreakCar.RedBull && UpgradeType == Enums.CarUpgrade.TopSpeed && 
			    Level == 1 && PlayerProgression.ShopTutorialCompleted == false){
				Price = 0;
			}
			transform.FindChild("Price Tag/Price Text").GetComponent<TextMesh>().text = Price.ToString();
		}
		
		transform.FindChild("Level Indicator").GetComponent<LevelBar>().SetLevel(Level);
	}

	void OnEnable(){

		 // The shop can be shown again after the player switches car; Awake then runs again to
		 // reload level and price, and the collider is switched back on first because a maxed car
		 // may have turned it off.
		 if(Vehicle != GameInfo.CurrentVehicle){
			collider2D.enabled = true;
			Awake();
		}

		// Name and description are looked up each time the item is enabled, so a language change
		// is picked up then.
		Name = Translatable.GetTranslation(LanguageKey);
		Description = Translatable.GetTranslation(LanguageKey + "Description");
	}

	void OnDisable(){
		transform.FindChild("Price Tag/Price Text").GetComponent<Translatable>().enabled = false;
	}

	protected override void RefreshItem()
	{
		Awake();
	}

	public void Retranslate(){
		Name = Translatable.GetTranslation(LanguageKey);
		Description = Translatable.GetTranslation(LanguageKey + "Description");
	}

	void SetPriceTag(bool visible){
		PriceTag.SetActive(visible);
		
		if(Vehicle != GameInfo.CurrentVehicle){
			Vehicle = GameInfo.CurrentVehicle;
		}
		
		if(visible){
			// Prices is indexed by Level - 1, so level 1 reads the first entry; a level of 0 would
			// read index -1 and throw.
			Price 		= (int) Vehicle.Prices[Level - 1].Value;
			CreditType 	= Vehicle.Prices[Level - 1].Key;
		
			// Credit types other than these two leave both currency icons as they were.
			if(CreditType.Equals(Enums.CreditType.Credits))
			{
				CreditsObject.SetActive(true);
				PremiumCreditsObject.SetActive(false);
			}
			else if(CreditType.Equals(Enums.CreditType.PremiumCredits))
			{
				CreditsObject.SetActive(false);
				PremiumCreditsObject.SetActive(true);
			}
		}
	}
}
