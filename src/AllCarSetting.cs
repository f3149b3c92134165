/*
 * Lazy singleton that holds the widest speed, control, grip and downforce ranges among the first
 * eight progression vehicles. The constructor folds each vehicle's BaseCarSettings into this
 * instance through GetMaxAndMin.
 */
using System.Collections.Generic;



public class AllCarSetting
{
    private static AllCarSetting allSettings;
    public float MAXSpeed;
    public float MINSpeed;
    public float MAXCarControl;
    public float MINCarControl;
    public float MAXGrip;
    public float MINGrip;
    public float MAXDownForce;
    public float MINDownForce;

    public AllCarSetting()
    {
        GetValues();
    }
    public static AllCarSetting instace
    {
        get
        {
            if (allSettings == null)
            {
                allSettings = new AllCarSetting();
            }
            return allSettings;
        }
    }
    AllCarSetting GetValues()
    {
        AllCarSetting settings = null;

        // List.GetRange throws if the list holds fewer than eight vehicles.
        List<FreakData.Vehicle> vehicles = PlayerProgression.Vehicles.GetRange(0, 8);

        foreach (FreakData.Vehicle vehicle in vehicles)
        {
            settings = vehicle.CarSettings.GetMaxAndMin(this, vehicle.CarSettings);
        }
        return settings;
    }
}
