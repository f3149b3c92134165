/*
 * Gives a four-wheel-drive car fixed tuning in its constructor, assigning min and max pairs plus
 * gravity and center of mass to inherited BaseCarSettings fields.
 */
using UnityEngine;

public class DiggerSettings : BaseCarSettings
{
    public DiggerSettings()
    {
        maxTorque = -8000f;

        minTorque = -4400f;

        maxSpeed = 120f;

        minSpeed = 75f;

        maxSpin = 145f;

        minSpin = 30f;

        maxSuspensionFrequency = 5f;

        minSuspensionFrequency = 4f;

        maxSuspensionDamp = 0.75f;

        minSuspensionDamp = 0.2f;

        maxGrip = 0.88f;

        minGrip = 0.35f;

        maxStabilizer = -20f;

        minStabilizer = -16f;

        maxBodyGrip = 2f;

        minBodyGrip = 0.4f;

        bodyBounciness = 0.05f;

        // A center of mass two units below the body origin, the lowest of these presets.
        centerOfMass = new Vector2(0f, -2f);

        carType = Enums.CarType.FourWheelDrive;

        gravity = 5f;

        maxDownforce = 75f;

        minDownforce = 40f;
    }
}
