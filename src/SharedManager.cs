/*
 * Logs share result codes and passes them to DDService.OnShareFinished as true or false, ignoring
 * any other code.
 */
using UnityEngine;

public class SharedManager : MonoBehaviour {
	private const string CALL_BACK_CODE_OK = "100";
	private const string CALL_BACK_CODE_FAIL = "101";

  public static int SCENE_CODE_PYQ = 1;
  public static int SCENE_CODE_LT = 0;


	private static SharedManager instance = null;

	/// <summary>
	/// Reuses a component already in the scene or creates one on a new GameObject, caching it so
	/// later calls skip the search.
	/// </summary>
	public static SharedManager Instance {
		get {
			if (instance == null) {
				if (FindObjectOfType<SharedManager> () == null) {
					GameObject obj = new GameObject ("SharedManager");
					instance = obj.AddComponent<SharedManager> ();
				} else {
					instance = FindObjectOfType<SharedManager> ();
				}
			}
			return instance;
		}
    }
    public void sharedCallBack(string code)
    {
		switch (code) {
		case CALL_BACK_CODE_OK:
			Debug.Log ("share Request ok");
			DDService.OnShareFinished(true);
			break;
		case CALL_BACK_CODE_FAIL:
			Debug.Log ("share Request Error");
			DDService.OnShareFinished(false);
			break;
		default:
			break;
		}
    }

	public void RequestShared(int sceneId){
	}

}
