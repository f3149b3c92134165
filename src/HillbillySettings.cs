/*
 * Assigns fixed tuning for a four-wheel-drive car to inherited BaseCarSettings fields: min and max
 * pairs, bounciness, gravity and center of mass.
 */
using UnityEngine;

public class HillbillySettings : BaseCarSettings
{
    public HillbillySettings()
    {
        maxTorque = -7500f;

        minTorque = -4100f;

        maxSpeed = 95f;

        minSpeed = 62f;

        maxSpin = 145f;

        minSpin = 65f;

        maxSuspensionFrequency = 5f;

        minSuspensionFrequency = 3.5f;

        maxSuspensionDamp = 0.75f;

        minSuspensionDamp = 0.35f;

        // Grip ranges from 0.05 to 0.37, while the suspension, stabilizer and body grip values
        // match F1Settings.
        maxGrip = 0.37f;

        minGrip = 0.05f;

        maxStabilizer = -64f;

        minStabilizer = -48f;

        maxBodyGrip = 0.5f;

        minBodyGrip = 0.25f;

        bodyBounciness = 0.15f;

        centerOfMass = new Vector2(0f, -0.85f);

        carType = Enums.CarType.FourWheelDrive;

        gravity = 4f;

        maxDownforce = 50f;

        minDownforce = 18f;
    }
}
