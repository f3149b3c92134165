/*
 * Fills inherited BaseCarSettings fields with one four-wheel-drive car's fixed tuning, as min and
 * max pairs for torque, speed, spin, suspension, grip, stabilizer and body grip.
 */
using UnityEngine;

public class DolanSettings : BaseCarSettings
{
    public DolanSettings()
    {
        maxTorque = -10000f;

        minTorque = -4000f;

        maxSpeed = 120f;

        minSpeed = 60f;

        maxSpin = 140f;

        minSpin = 60f;

        maxSuspensionFrequency = 5f;

        minSuspensionFrequency = 3.5f;

        maxSuspensionDamp = 0.75f;

        minSuspensionDamp = 0.35f;

        maxGrip = 0.45f;

        minGrip = 0.05f;

        maxStabilizer = -64f;

        minStabilizer = -48f;

        maxBodyGrip = 0.5f;

        minBodyGrip = 0.25f;

        bodyBounciness = 0.15f;

        centerOfMass = new Vector2(0f, -0.85f);

        carType = Enums.CarType.FourWheelDrive;

        // Gravity is not assigned, unlike the other presets, so it keeps its BaseCarSettings
        // value; both downforce bounds equal 20, leaving no range.
        maxDownforce = 20f;

        minDownforce = 20f;
    }
}
