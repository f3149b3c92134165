/*
 * Turns ad status codes into log messages, and on a finished playback reports the "watch_ad" tag
 * to DDService.OnPurchaseGasSuccess.
 */
using UnityEngine;


public class ADManger : MonoBehaviour {

	private const string CODE_REQUEST = "100";
	private const string CODE_REQUEST_ERROR = "101";
	private const string CODE_REQUEST_OK = "102";
	private const string CODE_PLAY_ERROR = "201";
	private const string CODE_PLAY_OK = "202";
	private const string CODE_PLAY_CANCEL = "203";
	private const string CODE_PLAY_FINISH = "204";
	
	private static ADManger instance = null;

	/// <summary>
	/// Reuses a component already in the scene, or else creates a GameObject named ADManager and
	/// adds one. The result is cached in the static field so later calls skip the scene search.
	/// </summary>
	public static ADManger Instance {
		get {
			if (instance == null) {
				if (FindObjectOfType<ADManger> () == null) {
					GameObject obj = new GameObject ("ADManager");
					instance = obj.AddComponent<ADManger> ();
				} else {
					instance = FindObjectOfType<ADManger> ();
				}
			}
			return ADManger.instance;
		}
	}

	/// <summary>
	/// CODE_REQUEST, CODE_PLAY_CANCEL and unknown codes do nothing.
	/// </summary>
	public void ADCallBack(string code){
		switch(code){
		case CODE_REQUEST:
			break;
		case CODE_REQUEST_ERROR:
			Debug.Log("AD Request Error");			
			break;
		case CODE_REQUEST_OK:
			Debug.Log("AD Request OK");
			break;
		case CODE_PLAY_ERROR:
			Debug.Log("AD Play Error");
			break;
		case CODE_PLAY_OK:
			Debug.Log("AD Play OK");
			break;
		case CODE_PLAY_FINISH:
        DDService.OnPurchaseGasSuccess("watch_ad");
			break;
		default:
			break;
		}
	}
	
	public void RequestAD(){
	}
}
