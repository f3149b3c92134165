/*
 * Shows the refill countdown when no spins are left and hides it otherwise. When the countdown
 * reaches zero, it asks the screen to refresh, which checks the counts again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class timeControl_spinWheel : MonoBehaviour {
	
	public Text Timetext;

	public void CheckState(bool canSpin){
		if (canSpin) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
			// For example, a refill 3725 seconds away starts the display at "01 : 02 : 05". If the
			// time has already passed, the loop is skipped.
			double seconds = (PlayerProgression.NextRefreshSpinWheelTime - System.DateTime.Now).TotalSeconds;
			StartCoroutine (TimeCountDown ((int)seconds));
		}
	}



	IEnumerator TimeCountDown (int Seconds)
	{
		SetTimeText(Seconds);
		float elapsed = 0f;
		while (Seconds > 0) {
            // Steps down one second each time more than one second of frame time has built up,
            // keeping the excess and this frame's time.
            if (elapsed > 1f)
            {
                --Seconds;
                SetTimeText(Seconds);
                elapsed += Time.deltaTime - 1f;
            }
            else
            {
                elapsed += Time.deltaTime;
            }
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForSeconds (1f);
		// If the spins still haven't refilled, RefreshWheelState calls CheckState(false) again and
		// a new countdown starts.
		SpinWheelEvent.instance.RefreshWheelState ();	
	}
		
	 
	void SetTimeText(int Seconds)
	{
		// Only hours, minutes and seconds are shown. A span of a day or more drops the days, so
		// 90000 seconds shows "01 : 00 : 00".
		System.TimeSpan ts = new System.TimeSpan(0,0,Seconds);
		string str = ts.Hours.ToString("00")+" : ";
		str +=  ts.Minutes.ToString("00") + " : " ;
		str += ts.Seconds.ToString ("00");
		Timetext.text = str;
	}

}
