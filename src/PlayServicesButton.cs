/*
 * On each enable, sets the connect button's text, translation key and sprite from the connection
 * state saved in PlayerPrefs.
 */
using UnityEngine;
using SmartLocalization;

public class PlayServicesButton : MonoBehaviour {

    public TextMesh ConnectionStatus;
	
    void OnEnable()
    {
        // GetInt returns 0 when the key is absent, so only a stored 2 shows the logout state; any
        // other value shows login.
        int playServicesState = PlayerPrefs.GetInt("Google_play_connect");
        if (playServicesState == 2)//Play services already connected
        {
            Debug.Log("Set disconnect");
            UIManagerMenu.instance.GooglePlayConnectButton.text = Translatable.GetTranslation("Facebook.Logout");
            ConnectionStatus.GetComponent<Translatable>().Key = "Facebook.Logout";
            UIManagerMenu.instance.GooglePlayConnectButtonGO.GetComponent<SpriteRenderer>().sprite = UIManagerMenu.instance.GooglePlayDisconnect;
        }
        else//play services disconnected
        {
            Debug.Log("Set connect");
            UIManagerMenu.instance.GooglePlayConnectButton.text = Translatable.GetTranslation("Facebook.Login");
            ConnectionStatus.GetComponent<Translatable>().Key = "Facebook.Login";
            UIManagerMenu.instance.GooglePlayConnectButtonGO.GetComponent<SpriteRenderer>().sprite = UIManagerMenu.instance.GooglePlayConnect;
        }
    }
}
