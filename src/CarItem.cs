/*
 * Vehicle shop entry bound to the PlayerProgression vehicle at CarCode; it copies name,
 * description and base price, and RefreshItem rearranges child objects by purchase state.
 */
using FreakData;
using UnityEngine;

public class CarItem : ShopItem
{
    public Enums.Vehicle CarCode;
    public Vehicle Vehicle;

    void Awake()
    {
        // Casting CarCode to int indexes the list, so the order of PlayerProgression.Vehicles must
        // match Enums.Vehicle.
        Vehicle = PlayerProgression.Vehicles[(int)CarCode];
    }

    void OnEnable()
    {
        Name = Vehicle.Name;
		Description = Vehicle.Description;
        Price = Vehicle.BasePrice;
        RefreshItem();
    }

    void Start()
    {
        // Start refreshes again for every vehicle except HillbillyCar; OnEnable has already
        // refreshed once by then.
        if (Vehicle is HillbillyCar == false)
        {
            RefreshItem();
        }
    }

    protected override void RefreshItem()
    {
        if (Vehicle.Bought)
        {
            // For a bought car the price tag is hidden and the panel, the description and the name
            // text, moved to y -2.5 and turned white, take its place.
            if (transform.FindChild("Price Tag") != null)
            {
                transform.FindChild("Price Tag").gameObject.SetActive(false);

                transform.FindChild("Panel").GetComponent<SpriteRenderer>().enabled = true;
                transform.FindChild("Car Description Text").gameObject.SetActive(true);

                var nameText = transform.FindChild("Car Name Text");
                nameText.position = new Vector3(nameText.position.x, -2.5f, nameText.position.z);
                nameText.GetComponent<TextMesh>().color = Color.white;
            }

            // The first child in hierarchy order is moved to the Garage Slot position.
            transform.GetChild(0).position = transform.FindChild("Garage Slot").position;
            GameObject showCarSettingsObj = transform.FindChild("Car_State/show_car_settings").gameObject;
            showCarSettingsObj.SetActive(false);
            foreach (TextMesh item in showCarSettingsObj.GetComponentsInChildren<TextMesh>())
            {
                item.color = Color.white;
            }
        }
        else
        {
            if (transform.FindChild("Price Tag") != null)
            {
                transform.FindChild("Price Tag/Price Text").GetComponent<TextMesh>().text = Vehicle.BasePrice.ToString();
            }
        }
    }

    public void Retranslate()
    {
        Name = Vehicle.Name;
        Description = Vehicle.Description;
    }
}
