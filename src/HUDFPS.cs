using UnityEngine;

/// <summary>
/// Shows the average FPS over each updateInterval; disables itself if no GUIText is attached.
/// </summary>
public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5F;
	
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	
	private float timeleft; // Left time for current interval
	
	void Start()
	{
		if( !guiText )
		{
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// timeScale/deltaTime gives the instantaneous frame rate scaled by game speed; it is
		// averaged over the frames counted.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			guiText.text = System.String.Format("{0:F2} FPS",fps);
			
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}

}
