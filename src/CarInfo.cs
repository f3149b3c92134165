/*
 * Shares the player car's air, wheelie, engine and speed state as static fields set by other
 * scripts. Each frame Update derives isAir from the rear, front and body flags and counts airTime;
 * with the balloon item enabled it calls UseBallon on every airborne frame. Disabling the
 * component clears this state through Reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarInfo : MonoBehaviour
{

    public static bool isRearAir;

    public static bool isFrontAir;

    public static bool isWheeling;

    public static bool isRearWheeling;

    public static bool isBodyAir;

    public static bool isAir;

    public static bool isScreeching;

    public static bool isBraking;

    public static float RPM;

    public static float MaxRPM;

    public static float Speed;

    public static float MaxSpeed;

    public static float airTime;

    public static float gravityScale;

	public static bool CanUseBallon = true;
    private void Update()
    {
        if (isRearAir && isFrontAir && isBodyAir)
        {
            isAir = true;
            airTime += Time.deltaTime;
			if(GameInfo.BallonEnabled){
                Car.instance.UseBallon();
			} 
        }
        else
        {
			isAir = false;
			if(GameInfo.BallonEnabled){
				// On landing, WithoutBallon runs only if CanUseBallon is false at that moment; the
				// flag then goes back to true.
				if(!CanUseBallon){
					Car.instance.WithoutBallon();
				}
                CanUseBallon = true;
			}
            airTime = 0f;
        }
		
    }

    private void OnDisable()
    {
        Reset();
    }

    public static void Reset()
    {
        isRearAir = false;
        isFrontAir = false;
        isWheeling = false;
        isRearWheeling = false;
        isBodyAir = false;
        isAir = false;
        isScreeching = false;
        RPM = 0f;
        MaxRPM = 0f;
        Speed = 0f;
        MaxSpeed = 0f;
        airTime = 0f;
    }

}
