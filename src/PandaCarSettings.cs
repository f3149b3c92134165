/*
 * Fills inherited BaseCarSettings fields with a four-wheel-drive car's fixed tuning in its
 * constructor: min and max pairs, gravity and center of mass.
 */
using UnityEngine;

public class PandaCarSettings : BaseCarSettings
{
    public PandaCarSettings()
    {
        maxTorque = -6500f;

        minTorque = -4000f;

        // Speed bounds sit close together, 96 to 112, and gravity is a low 3.2.
        maxSpeed = 112f;

        minSpeed = 96f;

        maxSpin = 140f;

        minSpin = 60f;

        maxSuspensionFrequency = 5f;

        minSuspensionFrequency = 3.5f;

        maxSuspensionDamp = 0.75f;

        minSuspensionDamp = 0.35f;

        maxGrip = 0.45f;

        minGrip = 0.05f;

        maxStabilizer = -60f;

        minStabilizer = -48f;

        maxBodyGrip = 0.5f;

        minBodyGrip = 0.25f;

        bodyBounciness = 0.15f;

        centerOfMass = new Vector2(0f, -0.85f);

        carType = Enums.CarType.FourWheelDrive;

        gravity = 3.2f;

        maxDownforce = 35f;

        minDownforce = 10f;
    }
}
