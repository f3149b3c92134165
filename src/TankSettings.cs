/*
 * Sets a six-wheel-drive vehicle's tuning in its constructor, writing fixed min and max pairs,
 * gravity and center of mass into inherited BaseCarSettings fields.
 */
using UnityEngine;

public class TankSettings : BaseCarSettings
{
    public TankSettings()
    {
        maxTorque = -7600f;

        minTorque = -5400f;

        maxSpeed = 105f;

        minSpeed = 75f;

        maxSpin = 75f;

        minSpin = 30f;

        maxSuspensionFrequency = 5f;

        minSuspensionFrequency = 2.4f;

        maxSuspensionDamp = 0.4f;

        minSuspensionDamp = 0.2f;

        maxGrip = 0.88f;

        minGrip = 0.35f;

        maxStabilizer = -18f;

        minStabilizer = -16f;

        maxBodyGrip = 2f;

        minBodyGrip = 0.4f;

        bodyBounciness = 0.05f;

        centerOfMass = new Vector2(0f, -1.2f);

        // SixWheelDrive rather than the FourWheelDrive of every other preset, with the lowest max
        // spin of them, 75.
        carType = Enums.CarType.SixWheelDrive;

        gravity = 5f;

        maxDownforce = 75f;

        minDownforce = 35f;
    }
}
