/*
 * Drives a Java bridge class through AndroidJavaClass static calls for init, exit, share and ad
 * requests, and receives results as JSON strings in onFinish. Request methods store their delegate
 * in one static field per result family, so only the most recently registered delegate of each
 * family hears a result. Init also gives Java this object's name and "onFinish" as the receiver.
 * onFinish reads errCode and invokes the matching delegate with true or false plus any JSON
 * payload; on init success it first applies sound, exit and settings-name values. tryLogin and its
 * helpers keep a login listener registered for about ten seconds.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections;
using PelvoNia.JSON;
using System.Runtime.InteropServices;

public class VkSDK : MonoBehaviour {

 
    [DllImport("__Internal")]
    public static extern void requestJudgeADForCPP();

    public const int SCREEN_ORIENTATION_PORTRAIT = 1;
    public const int SCREEN_ORIENTATION_LANDSCAPE = 0;
    private const string SDK_CLASSNAME = "com.selrivik.FCUnityBridge";
    /// <summary>
    /// Assigned only in Initialize, so Instance stays null and InitSDK cannot name its receiver
    /// until Initialize has run.
    /// </summary>
    private static VkSDK msThis;
    /// <summary>
    /// Static result slots, one per family. A new request overwrites its slot, and onFinish
    /// null-checks each slot before calling it.
    /// </summary>
    private static SdkCommonEvent msCurrentInitEvent;
    private static SdkCommonEvent msCurrentLogoutEvent;
    private static SdkCommonEvent msCurrentExitEvent;
    private static SdkCommonEvent msCurrentBindEvent;
    private static SdkCommonEvent msCurrentShareEvent;
    private static SdkCommonEvent msCurrentRelogEvent;
    private static SdkLoginEvent msCurrentLoginEvent;
    private static SdkGiftNoticeEvent msCurrentGetAllSettings;
    private static SdkCommonEventWithExtra msCurrentIapSetting;

    /// <summary>
    /// Starts true, but an init success overwrites it with the JSON flag, or with false when the
    /// key is missing.
    /// </summary>
    public bool useOriginNotEnoughGems = true;
    private static SdkPayEvent msCurrentPayEvent;
    /// <summary>
    /// Set on init success from the useSdkExit key, false when absent.
    /// </summary>
    public bool useSdkExit = false;
    /// <summary>
    /// Set on init success, and only when gameSilent is present, to its inverse.
    /// </summary>
    public bool IsMusicEnabled = true;

    /// <summary>
    /// Keys read from the JSON object given to onFinish.
    /// </summary>
    private const string FC_ERROR_CODE = "errCode";
    private const string FC_USER_GEMS = "userGems";
    private const string FC_ORDERNO = "orderNO";
    private const string FC_SDK_ORDERNO = "sdkOrderNO";
    private const string FC_ERR_DESC = "errDesc";
    private const string FC_USE_SDK_EXIT = "useSdkExit";
    private const string FC_SILENT = "gameSilent";
    private const string FC_USE_ORIGIN_NOTENOUGHGEMS = "useOriginNotEnoughGems";
    private const string FC_IMSI_TYPE = "imsiType";
    private const string FC_IAPSETTING = "iapSetting";
    private const string FC_NOTICESETTING = "noticeSetting";
    private const string FC_GIFTPACKSSETTING = "giftpackSetting";
    private const string FC_REQUESTAD = "requestAD";
    private const string FC_REQUESTADRETURNCODE = "requestAdReturnCode";

    /// <summary>
    /// Values matched against errCode in onFinish. By their names, the hundreds digit groups them
    /// into init and settings, login, logout, exit, pay, bind, share, relog and ad results.
    /// </summary>
    private const int FC_INIT_SUCCESS = 100;
    private const int FC_INIT_ERROR = 101;
    private const int FC_INIT_ALL_SUCCESS = 102;
    private const int FC_INIT_ALL_ERROR = 103;
    private const int FC_INIT_IAP_SUCCESS = 104;
    private const int FC_INIT_IAP_ERROR = 105;

    private const int FC_LOGIN_SUCCESS = 200;
    private const int FC_LOGIN_CANCEL = 201;
    private const int FC_LOGIN_ERROR = 202;
    private const int FC_LOGOUT_SUCCESS = 300;
    private const int FC_LOGOUT_CANCEL = 301;
    private const int FC_LOGOUT_ERROR = 302;
    private const int FC_EXIT_SUCCESS = 400;
    private const int FC_EXIT_CANCEL = 401;
    private const int FC_EXIT_ERROR = 402;
    private const int FC_PAY_SUCCESS = 500;
    private const int FC_PAY_CANCEL = 501;
    private const int FC_PAY_ERROR = 502;
    private const int FC_PAY_ORDERSUCCESS = 503;
    private const int FC_BIND_SUCCESS = 600;
    private const int FC_SHARE_SUCCESS = 700;
    private const int FC_SHARE_ERROR = 701;
    private const int FC_RELOG_SUCCESS = 800;
    private const int FC_RELOG_CANCEL = 801;
    private const int FC_RELOG_ERROR = 802;
    private const int FC_REQUESTAD_SUCCESS = 900;
    private const int FC_REQUESTAD_FAILED = 901;
    private const int FC_REQUESTAD_ERROR = 902;

    /// <summary>
    /// The login flags are written by tryLogin, its countdown and loginEvent, for other code to
    /// poll.
    /// </summary>
    public bool mSdkLoginEnd = false;
    public bool mSdkLoginSuccess = false;
    public bool mSdkIapSettingEnd =false;
    public bool mSdkIapSettingSuccess =false;

    private static SdkRequestADEvent msCurrentRequestADEvent;
    
    /// <summary>
    /// Settings name chosen on init success from imsiType; this default is also the fallback.
    /// </summary>
    public string JsonName = "settings_uni";
    
    public VkSDK()
    {
    }

    public static VkSDK Instance
    {
        get
        {
            return msThis;
        }
    }

    public static int Channel
    {
        get;
        private set;
    }

    public static string ForumUrl
    {
        get;
        private set;
    }

    public static string TdgaChannel
    {
        get;
        private set;
    }

    /// <summary>
    /// Looks for a root object named VkSdk, creating one kept across scene loads if none is found,
    /// then reuses or adds the component and stores it for Instance. Repeat calls return the same
    /// component while that object stays active, because GameObject.Find skips inactive objects.
    /// </summary>
    public static VkSDK Initialize()
    {
        GameObject obj = GameObject.Find("/VkSdk");
        if (obj == null)
        {
            obj = new GameObject("VkSdk");
            DontDestroyOnLoad(obj);
        }
        msThis = obj.GetComponent<VkSDK>();
        if (msThis == null)
        {
            msThis = obj.AddComponent<VkSDK>();
        }
        return msThis;
    }

    #region InitSDK

    /// <summary>
    /// 初始化SDK回调委托；当SDK初始化之后，SDK会回调处理
    /// </summary>
    public void InitSDK(SdkCommonEvent initEvent,SdkCommonEvent relogEvent)
    {
        // onFinish invokes msCurrentInitEvent for the init codes and msCurrentRelogEvent for the
        // relog codes.
        msCurrentInitEvent = initEvent;
        msCurrentRelogEvent = relogEvent;
        AndroidJavaClass ajc = new AndroidJavaClass(SDK_CLASSNAME);
        // Passes the receiver object's name and "onFinish" as the method for results; msThis must
        // already be set by Initialize.
        ajc.CallStatic("init", new object[] {VkSDK.msThis.name, "onFinish", 0, string.Empty });
    }

    #endregion
    #region Login

    /// <summary>
    /// 登录游戏回调委托；当用户登录后SDK会回调此方法通知登录成功
    /// </summary>
    public void Login(SdkLoginEvent loginEvent)
    {
        // Only stores the delegate, which onFinish calls for the login codes; loginEvent re-stores
        // itself here after each failure.
        msCurrentLoginEvent = loginEvent;
    }

    #endregion
    #region Pay

	public void Pay(SdkPayEvent payEvent, string productId, string productName, double price)
	{
		// Stores the delegate for the pay codes; when none is stored, a pay success is sent to
		// DDService.OnCommonPurchaseSuccess instead.
		msCurrentPayEvent = payEvent;
	}

	#endregion
	#region ShowToolBar,HideToolBar

	public void MoreGameButtonClicked()
    {
    }
    	#endregion
	#region Exit

	/// <summary>
	/// 退出游戏委托
	/// </summary>
	public void Exit(SdkCommonEvent exitEvent)
    {
        // Exit success reports true; exit cancel and error both report false.
        msCurrentExitEvent = exitEvent;
        AndroidJavaClass ajc = new AndroidJavaClass(SDK_CLASSNAME);
        ajc.CallStatic("exit",new object[]{});
    }

    #endregion
    #region Share

    /// <summary>
    /// Call share without an pic.
    /// </summary>
    /// <param name="shareEvent"></param>
    public void FriendShare(SdkCommonEvent shareEvent)
    {
        // All four share methods write the same msCurrentShareEvent slot, so the share codes
        // report to whichever share was requested last.
        msCurrentShareEvent = shareEvent;
        AndroidJavaClass ajc = new AndroidJavaClass(SDK_CLASSNAME);
        ajc.CallStatic("FriendShare", new object[] { });
    }

    public void FriendShare(byte[] screenShot ,SdkCommonEvent shareEvent)
    {
        msCurrentShareEvent = shareEvent;
    }

    public void WeiXinShare(SdkCommonEvent shareEvent)
    {
        msCurrentShareEvent = shareEvent;
        AndroidJavaClass ajc = new AndroidJavaClass(SDK_CLASSNAME);
        ajc.CallStatic("WeiXinShare", new object[] { });
    }

    public void WeiXinShare(byte[] screenShot,SdkCommonEvent shareEvent)
    {
        msCurrentShareEvent = shareEvent;
    }
   
    #endregion
    #region Submit
    public void submit(string jsonString)
    {
    }
    #endregion

    #region AD
    /// <summary>
    /// Synchronous, unlike RequestAD: the bool comes straight back from the static Java method.
    /// </summary>
    public bool CanShowAD()
    {
        AndroidJavaClass ajc = new AndroidJavaClass(SDK_CLASSNAME);
        return ajc.CallStatic<bool>("CanShowAD", new object[] {});
    }

    public void RequestAD(SdkRequestADEvent requestADEvent)
    {
        // onFinish reports the ad success code as true, and both the failed and error codes as
        // false.
        msCurrentRequestADEvent = requestADEvent;
        AndroidJavaClass ajc = new AndroidJavaClass(SDK_CLASSNAME);
        ajc.CallStatic("RequestAD", new object[] { });
    }


	#endregion

    public void ShowRateDialog()
    {
    }

    public void customService()
    {
    }

    #region GetIAPSetting
    public void getIapSetting(SdkCommonEventWithExtra iapSettingevent)
    {
        // onFinish calls this with true and the iapSetting array, or with false and null.
        msCurrentIapSetting = iapSettingevent;
    }
    #endregion

    #region GetAllSetting
    public void getAllSetting(SdkGiftNoticeEvent allSettingEvent)
    {
        // onFinish calls this with true, the noticeSetting object and the giftpackSetting array,
        // or with false and two nulls.
        msCurrentGetAllSettings = allSettingEvent;
    }
    #endregion

    /// <summary>
    /// Parses args as a JSON object, switches on errCode and calls the delegate for that code's
    /// family. Codes without a case, including the logout and relog cancel codes, are ignored.
    /// </summary>
    private void onFinish(string args)
    {
        Debug.Log("VkSDK onFinish. args = " + args);
        JSONObject responseJson = JSONObject.Parse(args);
        // The number is read as a double and truncated, so 503.0 becomes 503 and matches
        // FC_PAY_ORDERSUCCESS.
        int errorCode = (int)responseJson.GetNumber(FC_ERROR_CODE);
        switch (errorCode)
        {

            case FC_INIT_SUCCESS:

                // Flags are applied before the init delegate runs, so that delegate already sees
                // the new useSdkExit, sound and JsonName values.
                if (responseJson.ContainsKey(FC_USE_SDK_EXIT))
                {
                    useSdkExit = responseJson.GetBoolean(FC_USE_SDK_EXIT);
                }
                else
                {
                    useSdkExit = false;
                }

                if (responseJson.ContainsKey(FC_SILENT))
                {
                    // Example: gameSilent true gives IsMusicEnabled false, which turns both SFX
                    // and music off and reapplies them for the main menu.
                    // MenuSoundManager.instance is used directly, so it must exist by then.
                    IsMusicEnabled = !responseJson.GetBoolean(FC_SILENT);
                    GameInfo.SFXEnabled = IsMusicEnabled;
                    MenuSoundManager.instance.ToggleSFX(Enums.Window.MainMenu);
                    GameInfo.MusicEnabled = IsMusicEnabled;
                    MenuSoundManager.instance.ToggleMusic(Enums.Window.MainMenu);
                }

                if (responseJson.ContainsKey(FC_USE_ORIGIN_NOTENOUGHGEMS))
                {
                    useOriginNotEnoughGems = responseJson.GetBoolean(FC_USE_ORIGIN_NOTENOUGHGEMS);
                }
                else
                {
                    useOriginNotEnoughGems = false;
                }

                // A missing imsiType key and an unmatched value both fall back to settings_uni.
                if (responseJson.ContainsKey(FC_IMSI_TYPE)){
                    string imsi_type = responseJson.GetString(FC_IMSI_TYPE);
                    if (imsi_type.Equals("DX"))
                    {
                        JsonName = "settings_egame";
                    }
                    else if (imsi_type.Equals("LT"))
                    {
                        JsonName = "settings_uni";
                    }
                    else if (imsi_type.Equals("YD"))
                    {
                        JsonName = "settings_migo";
                    }
                    else {
                        JsonName = "settings_uni";
                    }
                }
                else
                {
                    JsonName = "settings_uni";
                }

                if (msCurrentInitEvent != null)
                {
                    msCurrentInitEvent(true);
                }
                break;
            case FC_INIT_ERROR:
                if (msCurrentInitEvent != null)
                {
                    msCurrentInitEvent(false);
                }
                break;
            case FC_INIT_ALL_SUCCESS:
                // The notice object and gift pack array are forwarded as read; nothing happens
                // when no settings delegate is stored.
                if (msCurrentGetAllSettings != null)
                {
                    JSONObject notice = responseJson.GetObject(FC_NOTICESETTING);
                    JSONArray giftpacks = responseJson.GetArray(FC_GIFTPACKSSETTING);
                    msCurrentGetAllSettings(true, notice, giftpacks);
                }
                break;
            case FC_INIT_ALL_ERROR:
                if (msCurrentGetAllSettings != null)
                {
                    msCurrentGetAllSettings(false, null, null);
                }
                break;
            case FC_INIT_IAP_SUCCESS:
                // An IAP success without the iapSetting key calls no delegate at all, so the
                // caller hears neither true nor false.
                if (responseJson.ContainsKey(FC_IAPSETTING))
                {
                    JSONArray iapSetting = responseJson.GetArray(FC_IAPSETTING);
                    if (msCurrentIapSetting != null)
                    {
                        msCurrentIapSetting(true, iapSetting);
                    }
                }
                break;
            case FC_INIT_IAP_ERROR:
                if (msCurrentIapSetting != null)
                {
                    msCurrentIapSetting(false, null);
                }
                break;

                // Success passes the userGems string; cancel and error both pass false and null.
                case FC_LOGIN_SUCCESS:
                if (msCurrentLoginEvent != null)
                {
                    string userGems = responseJson.GetString(FC_USER_GEMS);
                    msCurrentLoginEvent(true,userGems);
                }
                break;
            case FC_LOGIN_CANCEL:
            case FC_LOGIN_ERROR:
                if (msCurrentLoginEvent != null)
                {
                    msCurrentLoginEvent(false, null);
                }

                break;
            // Order creation goes straight to DDService and leaves the pay delegate untouched.
            case FC_PAY_ORDERSUCCESS:
                DDService.OnCommonCreateOrderSuccess();
                break;
            // A stored pay delegate receives the orderNO and errDesc values; without one, only the
            // order number goes to DDService.
            case FC_PAY_SUCCESS:
                if (msCurrentPayEvent != null)
                {
                    msCurrentPayEvent(true, responseJson.GetString(FC_ORDERNO), responseJson.GetString(FC_ERR_DESC));
                }
                else {
                    DDService.OnCommonPurchaseSuccess(responseJson.GetString(FC_ORDERNO));
                }
                break;
            // Cancel and error share one branch, and neither reaches DDService.
            case FC_PAY_CANCEL:
            case FC_PAY_ERROR:
                if (msCurrentPayEvent != null)
                {
                    msCurrentPayEvent(false, responseJson.GetString(FC_ORDERNO), responseJson.GetString(FC_ERR_DESC));
                }
                break;
            case FC_LOGOUT_SUCCESS:
                if (msCurrentLogoutEvent != null)
                {
                    msCurrentLogoutEvent(true);
                }
                break;
            case FC_LOGOUT_ERROR:
                if (msCurrentLogoutEvent != null)
                {
                    msCurrentLogoutEvent(false);
                }
                break;
			case FC_EXIT_SUCCESS:
				if (msCurrentExitEvent != null) {
					msCurrentExitEvent (true);
				}
				break;
			case FC_EXIT_CANCEL:
			case FC_EXIT_ERROR:
				if (msCurrentExitEvent != null) {
					msCurrentExitEvent (false);
				}
				break;
            case FC_BIND_SUCCESS:
                if (msCurrentBindEvent != null)
                {
                    msCurrentBindEvent(true);
                }
                break;
            case FC_SHARE_SUCCESS:
                if (msCurrentShareEvent != null)
                {
                    msCurrentShareEvent(true);
                }
                break;
            case FC_SHARE_ERROR:
                if (msCurrentShareEvent != null)
                {
                    msCurrentShareEvent(false);
                }
                break;
            case FC_RELOG_SUCCESS:
                if (msCurrentRelogEvent != null)
                {
                    msCurrentRelogEvent(true);
                }
                break;
            case FC_RELOG_ERROR:
                if (msCurrentRelogEvent != null)
                {
                    msCurrentRelogEvent(false);
                }
                break;
			case FC_REQUESTAD_SUCCESS:
			        if (msCurrentRequestADEvent != null)
			        {
			            msCurrentRequestADEvent(true);
			        }
			        break;
			    case FC_REQUESTAD_FAILED:
			        if (msCurrentRequestADEvent != null)
			        {
			            msCurrentRequestADEvent(false);
			        }
			        break;
			    case FC_REQUESTAD_ERROR:
			        if (msCurrentRequestADEvent != null)
			        {
			            msCurrentRequestADEvent(false);
			        }
			        break;
            default:
                break;
        }
    }

    /// <summary>
    /// Callback shapes taken by the request methods; onFinish fills the extra arguments from the
    /// JSON fields.
    /// </summary>
    public delegate void SdkCommonEvent(bool success);
    public delegate void SdkCommonEventWithExtra(bool success,JSONArray extra);
    public delegate void SdkGiftNoticeEvent(bool success, JSONObject notice, JSONArray giftPacks);
    public delegate void SdkLoginEvent(bool success, string extra);
    public delegate void SdkPayEvent(bool success, string gameOrder, string sdkOrder);
    public delegate void SdkRequestADEvent(bool success);


    #region TryLogin Minm

    /// <summary>
    /// Resets the end flag, registers loginEvent and starts the countdown. Failed logins keep
    /// re-registering loginEvent until the countdown or a success sets mSdkLoginEnd. Uses Instance,
    /// so Initialize must have run.
    /// </summary>
    public void tryLogin() {
        VkSDK.Instance.mSdkLoginEnd = false;
        VkSDK.Instance.Login(loginEvent);
        StartCoroutine(LoginTimeCountDown());
    }

    /// <summary>
    /// Runs ten one-second waits in scaled time, about ten seconds unless timeScale changes, then
    /// marks login ended whether or not it succeeded; a success does not stop this.
    /// </summary>
    IEnumerator LoginTimeCountDown() {
        int time = 10;
        while (time > 0) {
            time--;
            yield return new WaitForSeconds(1);
        }
        VkSDK.Instance.mSdkLoginEnd = true;
    }

    /// <summary>
    /// On success, hides the loading indicator and sets both flags, which ends the retries.
    /// </summary>
    private void loginEvent(bool success, string extraData)
    {
        Debug.Log("VkSDK LOGIN=" + success.ToString());
        if (success)
        {
            CurtainPanel.instance.ToggleLoadingIndicator(false);
            VkSDK.Instance.mSdkLoginSuccess = true;
            VkSDK.Instance.mSdkLoginEnd = true;
        }
        else {
            // Login only stores the delegate, so a failure here re-arms loginEvent for the next
            // login result rather than starting a new attempt. After the countdown ends, failures
            // are left unanswered.
            if(!mSdkLoginEnd) {
                VkSDK.Instance.Login(loginEvent);
            }
        }
    }

    #endregion
}
