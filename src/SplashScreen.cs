/*
 * Starts loading MenuScene in the background at once but holds back its activation. Each splash
 * image is hidden after SplashTime seconds, and when the last image's time is up the loaded scene
 * may activate.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {

	public GameObject[] SplashImages;
	public float SplashTime = 1f;

	int CurrentImage;
	float Timer;
	AsyncOperation async;
	// Use this for initialization
	void Start () {
		async = Application.LoadLevelAsync("MenuScene");//无论在Editor下测试还是真机测试，必须从首屏启动
		async.allowSceneActivation = false;
		CurrentImage = 0;
		Timer = 0f;
	}

	// Update is called once per frame
	void Update ()
	{
		Timer += Time.deltaTime;
		if(Timer >= SplashTime)
		{
			CurrentImage ++;
			if(CurrentImage < SplashImages.Length)
			{
				// Hides the previous image; the last image is never hidden and stays until the
				// scene switches.
				SplashImages[CurrentImage - 1].SetActive(false);
				Timer = 0f;
			}
			else
			{
				async.allowSceneActivation = true;
			}
		}
	}
}
