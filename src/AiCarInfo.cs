/*
 * Static airborne and engine readings for an AI car, written by other scripts; each frame Update
 * sets isAir only while the rear, front and body flags are all true, and counts those seconds in
 * airTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class AiCarInfo : MonoBehaviour
{
    public static bool isRearAir;

    public static bool isFrontAir;

    public static bool isWheeling;

    public static bool isRearWheeling;

    public static bool isBodyAir;

    public static bool isAir;

    public static bool isScreeching;

    public static float RPM;

    public static float MaxRPM;

    public static float Speed;

    public static float MaxSpeed;

    public static float airTime;

    private void Update()
    {
        if (isRearAir && isFrontAir && isBodyAir)
        {
            isAir = true;
            airTime += Time.deltaTime;
        }
        else
        {
            isAir = false;
            airTime = 0f;
        }
		
    }
}
