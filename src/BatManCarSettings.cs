/*
 * Sets a four-wheel-drive car's tuning in its constructor by assigning fixed minimum and maximum
 * pairs, plus gravity and center of mass, to fields inherited from BaseCarSettings.
 */
using UnityEngine;

public class BatManCarSettings : BaseCarSettings
{
    public BatManCarSettings()
    {
        // Torque and stabilizer bounds are negative, with the max value further from zero: -6600
        // against -5500.
        maxTorque = -6600f;

        minTorque = -5500f;

        maxSpeed = 105f;

        minSpeed = 60f;

        maxSpin = 140f;

        minSpin = 60f;

        maxSuspensionFrequency = 5f;

        minSuspensionFrequency = 3.5f;

        maxSuspensionDamp = 0.55f;

        minSuspensionDamp = 0.35f;

        maxGrip = 0.55f;

        minGrip = 0.15f;

        maxStabilizer = -24f;

        minStabilizer = -10f;

        maxBodyGrip = 0.5f;

        minBodyGrip = 0.25f;

        bodyBounciness = 0.15f;

        centerOfMass = new Vector2(0f, -0.85f);

        carType = Enums.CarType.FourWheelDrive;

        gravity = 4f;

        maxDownforce = 50f;

        minDownforce = 15f;
    }
}
