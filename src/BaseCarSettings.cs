/*
 * Holds min and max ranges for each car stat and turns a vehicle's upgrade levels into concrete
 * values. Each stat is min + (max - min) × (upgrades / 7 + extra magnification). Seven upgrades
 * with no extra reach the max, and extra magnification can push past it. GetBossSettings fills
 * AiCar settings from a fixed per-episode table, and GetMaxAndMin merges this car's ranges into
 * the shared AllCarSetting.
 */
using UnityEngine;



public class BaseCarSettings

{

    protected float maxTorque;

    protected float minTorque;

    protected float currentTorque;

    protected float upgradeTorque;



    protected float maxSpeed;

    protected float minSpeed;

    protected float currentSpeed;

    protected float upgradeSpeed;



    protected float maxSpin;

    protected float minSpin;

    protected float currentSpin;

    protected float upgradeSpin;



    protected float maxSuspensionFrequency;

    protected float minSuspensionFrequency;

    protected float currentSuspensionFrequency;

    protected float upgradeSuspensionFrequency;



    protected float maxSuspensionDamp;

    protected float minSuspensionDamp;

    protected float currentSuspensionDamp;

    protected float upgradeSuspensionDamp;



    protected float maxGrip;

    protected float minGrip;

    protected float currentGrip;

    protected float upgradeGrip;



    protected float maxDownforce;

    protected float minDownforce;



    protected float maxStabilizer;

    protected float minStabilizer;



    protected float maxBodyGrip;

    protected float minBodyGrip;



    protected float bodyBounciness;

	protected float wheelSpeed;

	

	protected Enums.CarType carType;

	

	protected float gravity;



  

    protected Vector2 centerOfMass = Vector2.zero;



    /// <summary>
    /// settings is passed by ref so the caller's variable receives these assignments.
    /// currentTorque, currentSpeed and currentBalance are also updated as a side effect.
    /// </summary>
    public void GetSettings(ref Car.CarSettings settings, FreakData.Vehicle vehicle)
    {
        settings.maxTorque = this.maxTorque;
        settings.maxSpeed = this.maxSpeed;
        settings.maxSpin = this.maxSpin;
        settings.maxTire = this.maxGrip;
        settings.maxDamp = this.maxSuspensionDamp;

        settings.torque = GetTorque(vehicle);
        settings.speedMultiplier = GetSpeed(vehicle);
        settings.spinMultiplier = GetSpin(vehicle);
        settings.suspensionFrequency = GetSuspensionFrequency(vehicle);
        settings.suspensionDamp = GetSuspensionDamp(vehicle);
        settings.tire = GetGrip(vehicle);
        settings.stabilizer = GetStabilizer(vehicle);
        settings.bodyGrip = GetBodyGrip(vehicle);
        settings.bodyBounciness = this.bodyBounciness;
        settings.centerOfMass = centerOfMass;
		settings.carType=carType;
		settings.gravity=gravity;
		settings.balance=GetBalance(vehicle);
        settings.downForce = GetDownforce(vehicle);
        settings.maxDownForce = this.maxDownforce;
    }
    protected float currentBalance;
    private float GetBalance(FreakData.Vehicle vehicle)
    {
        // Scales 0.5 to 1 with suspension upgrades: 0 upgrades give 0.5, 3.5 give 0.75 and 7 give
        // 1.0. Dividing by 7f keeps the division in floating point.
        currentBalance = (0.5f + 0.5f*(vehicle.SuspensionUpgrades / 7f + vehicle.SuspensionExtraMagnification));
        return currentBalance;
    }


    private float GetTorque(FreakData.Vehicle vehicle)
    {
        // Torque and speed both follow TopSpeedUpgrades. Example: min 100, max 200 and 3 upgrades
        // give 100 + 100 × 0.4286 ≈ 142.9.
        currentTorque = this.minTorque + (this.maxTorque - this.minTorque) * (vehicle.TopSpeedUpgrades / 7f + vehicle.SpeedExtraMagnification);
        return currentTorque;
    }
    private float GetSpeed(FreakData.Vehicle vehicle)
    {
        currentSpeed = this.minSpeed + (this.maxSpeed - this.minSpeed) * (vehicle.TopSpeedUpgrades / 7f + vehicle.SpeedExtraMagnification);
        return currentSpeed;
    }
    private float GetSpin(FreakData.Vehicle vehicle)
    {
        // Spin and stabilizer share the spin upgrade fraction.
        return this.minSpin + (this.maxSpin - this.minSpin) * (vehicle.SpinUpgrades / 7f + vehicle.SpinExtraMagnification);
    }
    private float GetSuspensionFrequency(FreakData.Vehicle vehicle)
    {
        // Suspension frequency, damping, balance, body grip and downforce all key off suspension
        // upgrades.
        return this.minSuspensionFrequency + (this.maxSuspensionFrequency - this.minSuspensionFrequency) * (vehicle.SuspensionUpgrades / 7f + vehicle.SuspensionExtraMagnification);
    }
    private float GetSuspensionDamp(FreakData.Vehicle vehicle)
    {
        return this.minSuspensionDamp + (this.maxSuspensionDamp - this.minSuspensionDamp) * (vehicle.SuspensionUpgrades / 7f + vehicle.SuspensionExtraMagnification);
    }
    private float GetGrip(FreakData.Vehicle vehicle)
    {
        return this.minGrip + (this.maxGrip - this.minGrip) * (vehicle.TireUpgrades / 7f + vehicle.TireExtraMagnification);
    }
    private float GetStabilizer(FreakData.Vehicle vehicle)
    {
        return this.minStabilizer + (this.maxStabilizer - this.minStabilizer) * (vehicle.SpinUpgrades / 7f + vehicle.SpinExtraMagnification);
    }
    private float GetBodyGrip(FreakData.Vehicle vehicle)
    {
        // Runs the opposite way, from maxBodyGrip toward minBodyGrip as upgrades rise. Example:
        // max 1 and min 0.5 at 7 upgrades give 0.5.
        return this.maxBodyGrip + (this.minBodyGrip - this.maxBodyGrip) * (vehicle.SuspensionUpgrades / 7f + vehicle.SuspensionExtraMagnification);
    }
    private float GetDownforce(FreakData.Vehicle vehicle)
    {
        return this.minDownforce + (this.maxDownforce - this.minDownforce) * (vehicle.SuspensionUpgrades / 7f + vehicle.SuspensionExtraMagnification);
    }

    /// <summary>
    /// Sets only the nine fields below; every other field keeps whatever the caller passed in.
    /// </summary>
    public void GetBossSettings(ref AiCar.CarSettings settings, Enums.Episode bossCode)
    {
        switch (bossCode)
        {
            case Enums.Episode.Hillbilly:
                settings.maxTorque = -5500;
                settings.maxSpeed = 120;
                settings.torque = -4500;
                settings.speedMultiplier = 90;
                settings.spinMultiplier = 128;
                settings.suspensionFrequency = 5;
                settings.suspensionDamp = 0.75f;
                settings.tire = 0.1F;
                settings.stabilizer = -48;
                break;

            case Enums.Episode.Ghetto:
                settings.maxTorque = -20000;
                settings.maxSpeed = 970;
                settings.torque = -7450;
                settings.speedMultiplier = 245;
                settings.spinMultiplier = 128;
                settings.suspensionFrequency = 3.5f;
                settings.suspensionDamp = 0.5f;
                settings.tire = 1.5f;
                settings.stabilizer = -18;
                break;

            case Enums.Episode.Scifi:
                settings.maxTorque = -2700;
                settings.maxSpeed = 80;
                settings.torque = -2200;
                settings.speedMultiplier = 90;
                settings.spinMultiplier = 128;
                settings.suspensionFrequency = 3;
                settings.suspensionDamp = 1f;
                settings.tire = 0.01F;
                settings.stabilizer = -16;
                break;
            case Enums.Episode.Communism:
                settings.maxTorque = -2500;
                settings.maxSpeed = 75;
                settings.torque = -2000;
                settings.speedMultiplier = 85;
                settings.spinMultiplier = 128;
                settings.suspensionFrequency = 3;
                settings.suspensionDamp = 1f;
                settings.tire = 0.01F;
                settings.stabilizer = -16;
                break;
            case Enums.Episode.Escobar:
                settings.maxTorque = -3000;
                settings.maxSpeed = 5;
                settings.torque = -16500;
                settings.speedMultiplier = 157;
                settings.spinMultiplier = 128;
                settings.suspensionFrequency = 3.7f;
                settings.suspensionDamp = 1.1f;
                settings.tire = 0.6F;
                settings.stabilizer = -320;
                break;
            // Any episode not listed above falls through to these values.
            default:
                // set up defaults
                settings.maxTorque = -9500;
                settings.maxSpeed = 110;
                settings.torque = -9500;
                settings.speedMultiplier = 110;
                settings.spinMultiplier = 128;
                settings.suspensionFrequency = 5;
                settings.suspensionDamp = 0.75f;
                settings.tire = 0.05F;
                settings.stabilizer = -48;
                break;
        }
    }
    /// <summary>
    /// A MINCarControl of 0 is read as "nothing merged yet", so that call copies this car's ranges
    /// outright. That includes a 0 left by a car whose minSpin is 0. Later calls only widen the
    /// ranges, and the same instance is returned.
    /// </summary>
    public AllCarSetting GetMaxAndMin(AllCarSetting allSettings, BaseCarSettings settings)
    {
        
        if (allSettings.MINCarControl == 0)
        {
            allSettings.MAXSpeed = settings.maxSpeed;
            // Car control is spin divided by gravity; for example, spin 300 and gravity 2 give
            // 150. A gravity of 0 yields infinity or NaN.
            allSettings.MAXCarControl = settings.maxSpin / settings.gravity;
            allSettings.MAXGrip = settings.maxGrip;
            allSettings.MAXDownForce = settings.maxDownforce;
    
            allSettings.MINSpeed = settings.minSpeed;
            allSettings.MINCarControl = settings.minSpin / settings.gravity;
            allSettings.MINGrip = settings.minGrip;
            allSettings.MINDownForce = settings.minDownforce;
    
        }
        else
        {
            // Keeps the larger maximum and the smaller minimum. Example: a stored MAXSpeed of 200
            // and a car max of 250 give 250.
            allSettings.MAXSpeed = allSettings.MAXSpeed < settings.maxSpeed ? settings.maxSpeed : allSettings.MAXSpeed;
            allSettings.MINSpeed = allSettings.MINSpeed>settings.minSpeed? settings.minSpeed : allSettings.MINSpeed;

            allSettings.MAXGrip = allSettings.MAXGrip < settings.maxGrip ? settings.maxGrip : allSettings.MAXGrip;
            allSettings.MINGrip = allSettings.MINGrip > settings.minGrip ? settings.minGrip : allSettings.MINGrip;

            allSettings.MAXDownForce = allSettings.MAXDownForce < settings.maxDownforce ? settings.maxDownforce : allSettings.MAXDownForce;
            allSettings.MINDownForce = allSettings.MINDownForce > settings.minDownforce ? settings.minDownforce : allSettings.MINDownForce;

            allSettings.MAXCarControl = allSettings.MAXCarControl > settings.maxSpin/settings.gravity ? allSettings.MAXCarControl : settings.maxSpin/settings.gravity;
            allSettings.MINCarControl = allSettings.MINCarControl < settings.minSpin/settings.gravity ? allSettings.MINCarControl : settings.minSpin / settings.gravity;
        }

        return allSettings;
    }
}
