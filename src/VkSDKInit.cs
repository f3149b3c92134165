/*
 * On Start, initializes VkSDK. On success it sets the static finished flag and requests all
 * settings with DataConnectHandler's callback; a failure is only logged.
 */
using UnityEngine;

public class VkSDKInit : MonoBehaviour {
    public static bool mSdkInitializeFinished = false; 

	// Use this for initialization
    void Start()
    {
        VkSDK.Initialize();
        VkSDK.Instance.InitSDK(OnInitSuccess, OnInitFailed);
    }

    private void OnInitSuccess(bool success)
    {
        Debug.Log("VkSDK Initialize Success!");
        mSdkInitializeFinished = true;
        VkSDK.Instance.getAllSetting(DataConnectHandler.Instance.getAllSettingEvent);
    }

    private void OnInitFailed(bool success)
    {
        Debug.Log("VkSDK Initialize Failed!");
    }
}
