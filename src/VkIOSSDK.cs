/*
 * Calls ad, share and goComment functions linked in through DllImport("__Internal"), and turns the
 * string codes received by onADCallBack into callback results and sound changes. Init hands this
 * object's name and "onADCallBack" to initAD as the result target. RequestAD, ShareWeiXin and
 * ShareFriend mute menu music (RequestAD also pauses game sound), store a one-shot callback and
 * start the native action. onADCallBack then restores sound and invokes and clears the matching
 * callback. Only one ad callback and one share callback are held at a time, so a new request
 * replaces an earlier one still waiting.
 */
using UnityEngine;
using PelvoNia.JSON;
using System.Runtime.InteropServices;

public class VkIOSSDK : MonoBehaviour {

    [DllImport("__Internal")]
    public static extern void showAD();
    [DllImport("__Internal")]
    public static extern void initAD(string ObjName, string FuncName);
    [DllImport("__Internal")]
    public static extern bool checkAD();
    [DllImport("__Internal")]
    public static extern bool shareWX(bool timeLine);
    [DllImport("__Internal")]
    public static extern bool goComment();
    
    private const string AD_CALLBACK_NOT_SUPPORT = "400";
    private const string AD_CALLBACK_INIT_SUCCESS = "100";
    private const string AD_CALLBACK_INIT_FAIL = "101";
    
    private const string AD_SHOW_SUCCESS = "200";
    private const string AD_SHOW_FAIL = "201";
    
    private const string WX_CALLBACK_SHARE_SUCCESS = "300";
    private const string WX_CALLBACK_SHARE_FAIL = "301";
    
    // singleton stuff
    private static VkIOSSDK instance = null;

    /// <summary>
    /// Starts true and turns false on the not-supported code, after which CanShowAd returns false
    /// without calling native code.
    /// </summary>
    private bool adSupported = true;
    private System.Action<bool> currentWatchAdCallback;
    private System.Action<bool> currentShareCallback;

    /// <summary>
    /// True only after the init success code; the init failure code sets it back to false.
    /// </summary>
    private bool adInited = false;

    public static VkIOSSDK Instance {
        get {
            if (instance == null) {
                if (FindObjectOfType<VkIOSSDK> () == null) {
                    GameObject obj = new GameObject ("VkIOSSDK");
                    instance = obj.AddComponent<VkIOSSDK> ();
                    // Only an instance created here is kept across scene loads; one found in the
                    // scene is used as is.
                    DontDestroyOnLoad (instance);
                } else {
                    instance = FindObjectOfType<VkIOSSDK> ();
                }
            }

            return instance;
        }
    }

    public void Init() {
        initAD(this.gameObject.name, "onADCallBack");
    }

    /// <summary>
    /// Before init succeeds, each call starts Init again and returns false, so a polling caller
    /// gets true only once the success code has arrived and checkAD also returns true.
    /// </summary>
    public bool CanShowAd() {
        if(!adSupported) {
            return false;
        }

        if(!adInited) {
            Init();
            return false;
        }
        
        return checkAD();
    }

    /// <summary>
    /// Sound is restored on init failure and on both show outcomes, matching what RequestAD
    /// silenced. The share codes restore only menu music, since the share methods mute only that.
    /// </summary>
    public void onADCallBack(string code) {
        switch (code) {
            case AD_CALLBACK_NOT_SUPPORT:
                adSupported = false;
                break;
            case AD_CALLBACK_INIT_SUCCESS:
                adInited = true;
                break;
            case AD_CALLBACK_INIT_FAIL:
               if (MenuSoundManager.instance != null) {
                    MenuSoundManager.instance.ToggleMusicForAD(true);
                } 

                if (GameSoundManager.instance != null) {
                    GameSoundManager.instance.TogglePause(false);
                }        
                adInited = false;
                break;
            case AD_SHOW_SUCCESS:
                if (MenuSoundManager.instance != null) {
                    MenuSoundManager.instance.ToggleMusicForAD(true);
                } 

                if (GameSoundManager.instance != null) {
                    GameSoundManager.instance.TogglePause(false);
                }        
                
                if (currentWatchAdCallback != null){
                    currentWatchAdCallback(true);
                }
                // Cleared after the call so a repeated code cannot fire the same callback twice.
                currentWatchAdCallback = null;
                break;
            case AD_SHOW_FAIL:
                if (MenuSoundManager.instance != null) {
                    MenuSoundManager.instance.ToggleMusicForAD(true);
                } 

                if (GameSoundManager.instance != null) {
                    GameSoundManager.instance.TogglePause(false);
                }        
                
                if (currentWatchAdCallback != null){
                    currentWatchAdCallback(false);
                }
                currentWatchAdCallback = null;
                break;
            case WX_CALLBACK_SHARE_SUCCESS:
                if (MenuSoundManager.instance != null) {
                    MenuSoundManager.instance.ToggleMusicForAD(true);
                }           
                
                if (currentShareCallback != null){
                    currentShareCallback(true);
                }
                currentShareCallback = null;
                break;
            case WX_CALLBACK_SHARE_FAIL:
                if (MenuSoundManager.instance != null) {
                    MenuSoundManager.instance.ToggleMusicForAD(true);
                }           

                if (currentShareCallback != null){
                    currentShareCallback(false);
                }
                currentShareCallback = null;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The result is not returned here; it reaches the callback through onADCallBack.
    /// </summary>
    public void RequestAD(System.Action<bool> callback) {

        if (MenuSoundManager.instance != null) {
            MenuSoundManager.instance.ToggleMusicForAD(false);
        } 

        if (GameSoundManager.instance != null) {
            GameSoundManager.instance.TogglePause(true);
        }
        currentWatchAdCallback = callback;
        showAD();
    }

    public bool IsADInitFinished()
    {
        return adInited;
    }

    public void ShareWeiXin(System.Action<bool> callback) {
        if (MenuSoundManager.instance != null) {
            MenuSoundManager.instance.ToggleMusicForAD(false);
        } 

        // Overwrites any share callback still waiting, so that earlier caller gets no result.
        currentShareCallback = callback;
        shareWX(false);
    }

    public void ShareFriend(System.Action<bool> callback) {
        
        if (MenuSoundManager.instance != null) {
            MenuSoundManager.instance.ToggleMusicForAD(false);
        } 

        currentShareCallback = callback;
        shareWX(true);
    }

    public void GoComment() {
        goComment();
    }
}
