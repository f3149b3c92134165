/*
 * Gives a four-wheel-drive car fixed tuning by assigning min and max pairs, bounciness, gravity
 * and center of mass to inherited BaseCarSettings fields.
 */
using UnityEngine;

public class ScifiSettings : BaseCarSettings
{
    public ScifiSettings()
    {
        maxTorque = -5400f;

        minTorque = -4900f;

        maxSpeed = 102f;

        minSpeed = 93f;

        maxSpin = 130f;

        minSpin = 70f;

        maxSuspensionFrequency = 3f;

        minSuspensionFrequency = 2.1f;

        maxSuspensionDamp = 0.75f;

        minSuspensionDamp = 0.25f;

        maxGrip = 0.4f;

        minGrip = 0.18f;

        maxStabilizer = -48f;

        minStabilizer = -16f;

        maxBodyGrip = 1.5f;

        minBodyGrip = 0.6f;

        bodyBounciness = 0.5f;

        // Center of mass is almost at the body origin, with bounciness 0.5; torque has a narrow
        // range, -5400 to -4900.
        centerOfMass = new Vector2(0.05f, 0f);

        carType = Enums.CarType.FourWheelDrive;

        gravity = 3.2f;

        maxDownforce = 30f;

        minDownforce = 10f;
    }
}
