/*
 * Sets one four-wheel-drive car's tuning in its constructor, writing fixed min and max pairs,
 * gravity and center of mass into inherited BaseCarSettings fields.
 */
using UnityEngine;

public class GhettoSettings : BaseCarSettings
{
    public GhettoSettings()
    {
        maxTorque = -8100f;

        minTorque = -5200f;

        maxSpeed = 120f;

        minSpeed = 60f;

        maxSpin = 85f;

        minSpin = 48f;

        maxSuspensionFrequency = 3.5f;

        minSuspensionFrequency = 2.9f;

        maxSuspensionDamp = 0.5f;

        minSuspensionDamp = 0.1f;

        maxGrip = 0.32f;

        minGrip = 0.1f;

        maxStabilizer = -18f;

        minStabilizer = -16f;

        maxBodyGrip = 0.9f;

        minBodyGrip = 0.4f;

        // Body bounciness is zero, and the stabilizer bounds differ by only 2, from -18 to -16.
        bodyBounciness = 0f;

        centerOfMass = new Vector2(0f, -0.25f);

        carType = Enums.CarType.FourWheelDrive;

        gravity = 4f;

        maxDownforce = 40f;

        minDownforce = 15f;
    }
}
