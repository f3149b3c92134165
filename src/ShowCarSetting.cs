/*
 * Fills a car stats panel of four bars (speed, spin over gravity, grip and down force) for one
 * vehicle. refresh reads the vehicle's settings, turns each stat into a 0..1 fraction of the range
 * held in AllCarSetting, and scales each bar's sprites between minSizeX and maxSizeX. With
 * ShowCurrentVehicle set, it shows the current vehicle with its upgraded values, and Update pulses
 * the alpha of those upgrade bars. Otherwise it shows the vehicle at IndexOfVehicles with its
 * maximum values.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShowCarSetting : MonoBehaviour
{
    public GameObject[] Sliders;
    public int IndexOfVehicles = 0;
    int index = 0;
    /// <summary>
    /// Twelve fractions in three groups of four: 0-3 base stats, 4-7 maximum stats and 8-11
    /// upgraded stats, each group ordered speed, spin, grip, down force.
    /// </summary>
    float[] sizeX = new float[12];
    /// <summary>
    /// Set per slot when the stat reaches or passes the top of its range, which turns on that bar's
    /// right-end sprite.
    /// </summary>
    bool[] Max = new bool[12];
    float maxSizeX = 15.535f;
    float minSizeX = 1f;
    Car.CarSettings setting;
    AllCarSetting allCarSettings;
    BaseCarSettings CarSettings;
    float ScaleY;
    FreakData.Vehicle vehicle;
    public bool ShowCurrentVehicle = false;
    List<GameObject> UpgradeSliders;
	


    // Use this for initialization
    void OnEnable() {
        // Each enable resets the settings struct and size bounds before rebuilding the panel.
        setting = default(Car.CarSettings);
        maxSizeX = 15.535f;
        minSizeX = 1f;
        // The first slider's vertical scale is reused for every bar, so only width changes.
        ScaleY = Sliders[0].transform.FindChild("slider").localScale.y;        
        refresh();
    }

	public void refresh(){
		index = IndexOfVehicles;
		if(ShowCurrentVehicle)
		{
			index = PlayerProgression.Vehicles.IndexOf(GameInfo.CurrentVehicle);
		}
		
		
		allCarSettings = AllCarSetting.instace;
		vehicle = PlayerProgression.Vehicles[index];
		CarSettings = vehicle.CarSettings;
		// GetSettings fills setting through ref for this vehicle, and every fraction method reads
		// it.
		CarSettings.GetSettings(ref setting,vehicle);        
		SetUpSizeValues();
		if(ShowCurrentVehicle)
		{
			SetUpUpgradeSizeValues();
		}
		else
		{
			SetUpMaxSizeValues();
		}
		SetUpSliders();
		
	}

    #region SetUpSize
    private void SetUpUpgradeSizeValues()
    {
        float maxUpgrade = Constants.VEHICLE_TOP_UPGRADE;
        // Each upgraded value below lerps from base toward max by 1 / (cap - upgrades): if the cap
        // were 5 with 3 upgrades that is 1/2, halfway; at or above the cap the max is used
        // directly.
        float ValueUpgrade = 0f;
        //Hastighed
        ValueUpgrade = vehicle.TopSpeedUpgrades < maxUpgrade ? Mathf.Lerp(setting.speedMultiplier, setting.maxSpeed, 1f / (maxUpgrade - vehicle.TopSpeedUpgrades)) : setting.maxSpeed;
        sizeX[8] = (ValueUpgrade - allCarSettings.MINSpeed) / (allCarSettings.MAXSpeed - allCarSettings.MINSpeed);
        Max[8] = ValueUpgrade > allCarSettings.MAXSpeed || Mathf.Approximately(ValueUpgrade, allCarSettings.MAXSpeed);
        //drift
        ValueUpgrade = vehicle.SpinUpgrades < maxUpgrade ? Mathf.Lerp(setting.spinMultiplier, setting.maxSpin, 1f / (maxUpgrade - vehicle.SpinUpgrades)) : setting.maxSpin;
        // Spin is compared as a ratio to gravity, here and in the other two groups.
        sizeX[9] = (ValueUpgrade / setting.gravity - allCarSettings.MINCarControl) / (allCarSettings.MAXCarControl - allCarSettings.MINCarControl);
        Max[9] = ValueUpgrade / setting.gravity > allCarSettings.MAXCarControl || Mathf.Approximately(ValueUpgrade / setting.gravity, allCarSettings.MAXCarControl);
        //tire
        ValueUpgrade = vehicle.TireUpgrades < maxUpgrade ? Mathf.Lerp(setting.tire, setting.maxTire, 1f / (maxUpgrade - vehicle.TireUpgrades)) : setting.maxTire;
        sizeX[10] = (ValueUpgrade - allCarSettings.MINGrip) / (allCarSettings.MAXGrip - allCarSettings.MINGrip);
        Max[10] = ValueUpgrade > allCarSettings.MAXGrip || Mathf.Approximately(ValueUpgrade, allCarSettings.MAXGrip);
        //Down
        ValueUpgrade = vehicle.SuspensionUpgrades < maxUpgrade ? Mathf.Lerp(setting.downForce, setting.maxDownForce, 1f / (maxUpgrade - vehicle.SuspensionUpgrades)) : setting.maxDownForce;
        sizeX[11] = (ValueUpgrade - allCarSettings.MINDownForce) / (allCarSettings.MAXDownForce - allCarSettings.MINDownForce);
        Max[11] = ValueUpgrade > allCarSettings.MAXDownForce || Mathf.Approximately(ValueUpgrade, allCarSettings.MAXDownForce);
    }

    /// <summary>
    /// Same fractions as SetUpSizeValues but from the max fields, filling slots 4-7.
    /// </summary>
    private void SetUpMaxSizeValues() {
        //Hastighed
        sizeX[4] = (setting.maxSpeed - allCarSettings.MINSpeed) / (allCarSettings.MAXSpeed - allCarSettings.MINSpeed);
        Max[4] = setting.maxSpeed > allCarSettings.MAXSpeed || Mathf.Approximately(setting.maxSpeed, allCarSettings.MAXSpeed);
        //drift
        sizeX[5] = (setting.maxSpin / setting.gravity - allCarSettings.MINCarControl) / (allCarSettings.MAXCarControl - allCarSettings.MINCarControl);
        Max[5] = setting.maxSpin / setting.gravity > allCarSettings.MAXCarControl || Mathf.Approximately(setting.maxSpin / setting.gravity, allCarSettings.MAXCarControl);
        //tire
        sizeX[6] = (setting.maxTire - allCarSettings.MINGrip) / (allCarSettings.MAXGrip - allCarSettings.MINGrip);
        Max[6] = setting.maxTire > allCarSettings.MAXGrip || Mathf.Approximately(setting.maxTire, allCarSettings.MAXGrip);
        //Down
        sizeX[7] = (setting.maxDownForce - allCarSettings.MINDownForce) / (allCarSettings.MAXDownForce - allCarSettings.MINDownForce);
        Max[7] = setting.maxDownForce > allCarSettings.MAXDownForce || Mathf.Approximately(setting.maxDownForce, allCarSettings.MAXDownForce);
    }

    /// <summary>
    /// Fraction = (value - MIN) / (MAX - MIN): with MIN 10, MAX 30 and speed 20, slot 0 gets 0.5;
    /// values outside the range give fractions below 0 or above 1.
    /// </summary>
    private void SetUpSizeValues() {
        //Hastighed
        sizeX[0] = (setting.speedMultiplier - allCarSettings.MINSpeed) / (allCarSettings.MAXSpeed - allCarSettings.MINSpeed);
        Max[0] = setting.speedMultiplier > allCarSettings.MAXSpeed || Mathf.Approximately(setting.speedMultiplier, allCarSettings.MAXSpeed);
        //drift
        sizeX[1] = (setting.spinMultiplier / setting.gravity - allCarSettings.MINCarControl) / (allCarSettings.MAXCarControl - allCarSettings.MINCarControl);
        Max[1] = setting.spinMultiplier / setting.gravity > allCarSettings.MAXCarControl || Mathf.Approximately(setting.spinMultiplier / setting.gravity, allCarSettings.MAXCarControl);
        //tire
        sizeX[2] = (setting.tire - allCarSettings.MINGrip) / (allCarSettings.MAXGrip - allCarSettings.MINGrip);
        Max[2] = setting.tire > allCarSettings.MAXGrip || Mathf.Approximately(setting.tire, allCarSettings.MAXGrip);
        //Down
        sizeX[3] = (setting.downForce - allCarSettings.MINDownForce) / (allCarSettings.MAXDownForce - allCarSettings.MINDownForce);
        Max[3] = setting.downForce > allCarSettings.MAXDownForce || Mathf.Approximately(setting.downForce, allCarSettings.MAXDownForce);
    }
    #endregion

    private void SetUpSliders()
    {
        // The list is rebuilt on every refresh and filled only in current-vehicle mode, with each
        // upgrade bar and, at the cap, its right end.
        UpgradeSliders = new List<GameObject>();
        for (int i = 0; i < 4; i++) {            
            // Mathf.Lerp clamps the fraction, so a bar's width runs from 1 to 15.535; a fraction
            // of 0.5 gives 8.2675.
            Sliders[i].transform.FindChild("slider").localScale = new Vector3(Mathf.Lerp(minSizeX, maxSizeX, sizeX[i]), ScaleY);
            Sliders[i].transform.FindChild("max_upgrade_slider").localScale = new Vector3(Mathf.Lerp(minSizeX, maxSizeX, sizeX[i + 4]), ScaleY);
            Sliders[i].transform.FindChild("slider_right").gameObject.SetActive(Max[i]);
            Sliders[i].transform.FindChild("max_upgrade_slider_right").gameObject.SetActive(Max[i + 4]);
            if(ShowCurrentVehicle)
            {
                Sliders[i].transform.FindChild("upgrade_slider").localScale = new Vector3(Mathf.Lerp(minSizeX, maxSizeX, sizeX[i + 8]), ScaleY);
                UpgradeSliders.Add(Sliders[i].transform.FindChild("upgrade_slider").gameObject);
                if (Max[i +8])
                {
                    Sliders[i].transform.FindChild("upgrade_slider_right").gameObject.SetActive(true);
                    UpgradeSliders.Add(Sliders[i].transform.FindChild("upgrade_slider_right").gameObject);
                }
                else
                {
                    Sliders[i].transform.FindChild("upgrade_slider_right").gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Alfa runs from 0 to 2 seconds and restarts; the alpha |Alfa - 0.9| falls from 0.9 to 0, then
    /// climbs to about 1.1 before the reset.
    /// </summary>
    private float Alfa = 0;
    void Update()
    {
        if (ShowCurrentVehicle)
        {
            Alfa += Time.deltaTime;
            ShowUpgrade(Mathf.Abs(Alfa - 0.9f));
            if (Alfa > 2)
            {
                Alfa = 0;
            }
        }
    }

    void ShowUpgrade(float alfa)
    {
        foreach (GameObject slider in UpgradeSliders)
        {
            // The colour stays white and only alpha changes, and only for the sprites gathered in
            // SetUpSliders.
            slider.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alfa);
        }
    }
}
