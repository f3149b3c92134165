/*
 * Assigns a four-wheel-drive car's fixed tuning to inherited BaseCarSettings fields in its
 * constructor: min and max pairs, bounciness, gravity and center of mass.
 */
using UnityEngine;

public class EscobarSettings : BaseCarSettings
{
    public EscobarSettings()
    {
        maxTorque = -7300f;

        minTorque = -5000f;

        maxSpeed = 85f;

        minSpeed = 65f;

        maxSpin = 110f;

        minSpin = 60f;

        maxSuspensionFrequency = 5f;

        minSuspensionFrequency = 3.9f;

        maxSuspensionDamp = 0.6f;

        minSuspensionDamp = 0.1f;

        maxGrip = 0.4f;

        minGrip = 0.18f;

        maxStabilizer = -8f;

        minStabilizer = -4f;

        maxBodyGrip = 1.5f;

        minBodyGrip = 0.25f;

        bodyBounciness = 0.3f;

        // Center of mass sits one unit off-center along x, where the other presets keep x at 0 or
        // 0.05.
        centerOfMass = new Vector2(1f, -0.85f);

        carType = Enums.CarType.FourWheelDrive;

        gravity = 4f;

        maxDownforce = 40f;

        minDownforce = 20f;
    }
}
