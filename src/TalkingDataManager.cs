using UnityEngine;

public class TalkingDataManager : MonoBehaviour {

    public TalkingDataManager() { }

#if UNITY_IOS
	static string AppID = "YOUR_TALKINGDATA_IOS_APP_ID";
#else
    static string AppID = "YOUR_TALKINGDATA_APP_ID";
#endif

    private string OrderID;

    private static TalkingDataManager instance;

    public static TalkingDataManager Instance {
        get {
            if (instance == null) {//检查是否存在已实例化的Script
                if (GameObject.Find("Talkingdata") == null) {//如果不存在实例
                    //创建一个游戏物体，并确定它不会因载入新的游戏场景而被释放
                    GameObject go = new GameObject("Talkingdata");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<TalkingDataManager>();
                    instance.StartTalkingData();
                }
                else {//如果存在实例，则返回它
                    GameObject go = GameObject.Find("Talkingdata");
                    if (go.GetComponent<TalkingDataManager>() == null) {
                        instance = go.AddComponent<TalkingDataManager>();
                        instance.StartTalkingData();
                    }
                    else {
                        instance = go.GetComponent<TalkingDataManager>();
                    }
                }
            }
            return instance;
        }
    }

    private void StartTalkingData() {
        TalkingDataGA.OnStart(AppID, VkSDK.TdgaChannel);
    }

    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            StopTalkingData();
        }
        else {
            StartTalkingData();
        }
    }

    private void StopTalkingData() {
        TalkingDataGA.OnEnd();
    }

    void OnDestroy() {
        StopTalkingData();
    }

    /// <summary>
    /// 登录游戏服务器
    /// </summary>
    public void EnterGame() {
        TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType(AccountType.ANONYMOUS);
    }

    /// <summary>
    /// 下单
    /// </summary>
    /// <param name="item"></param>
    public void OnPurchaseRequest(PurchaseItem item) {
        //Order Id生成规则为 [商品Id + 当前时间]
        OrderID = item.ID + System.DateTime.Now.ToString();
        TDGAVirtualCurrency.OnChargeRequest(OrderID, item.ID, item.Price, item.Currency, item.Value, "");
    }

    /// <summary>
    /// 下单成功
    /// </summary>
    public void OnPurchaseSuccess() {
        TDGAVirtualCurrency.OnChargeSuccess(OrderID);
    }

}
