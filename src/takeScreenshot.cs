/*
 * When P is pressed, saves a screenshot named with the date and 12-hour time. screenshotQuality is
 * passed as the supersize factor.
 */
using UnityEngine;

public class takeScreenshot : MonoBehaviour 
{

	public int screenshotQuality = 1;
	// Use this for initialization
	void Start() 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown ("p"))
		{
			// Get the system time
			string hour = System.DateTime.Now.ToString("hh.mm.ss");
			string date = System.DateTime.Now.ToString("yyyy-MM-dd");

			// Take Screenshot
			Application.CaptureScreenshot("Screenshot "+ date + " at " +hour+".png",screenshotQuality);

			// Let us know it was taken
			print("Screenshot taken "+ date + " at " + hour);
		}
	}
}
