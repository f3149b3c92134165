/*
 * Keeps the shop's gem and coin ad buttons in step with how many ad views the player has left.
 * Enabling runs a full refresh, then re-checks the blocked icons every second until disabled. Ad
 * results come back through the two callbacks, which grant the reward through DDService on success
 * and refresh the labels either way.
 */
using UnityEngine;

public class ShopDialog : MonoBehaviour {
	private static ShopDialog instance;

	public static ShopDialog Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<ShopDialog>();
			}
			return instance;
		}
	}

	public GameObject gemAdForbbidenIcon;
	public GameObject coinAdForbbidenIcon;

	public TextMesh gemADText;
	public TextMesh coinADText;

	public void OnEnable()
	{
		Refresh();
		// InvokeRepeating takes the method name as a string, so renaming RefreshForbbidenIcon
		// silently stops this timer; the zero delay runs it at once.
		InvokeRepeating("RefreshForbbidenIcon", 0f, 1.0f);
	}

	public void OnDisable()
	{
		CancelInvoke("RefreshForbbidenIcon");
	}

	public void Refresh()
	{
		DDService.TryRefreshADTime();

		RefreshForbbidenIcon();
		// For example, if GEM_AD_TIME_PERDAY is 5 and 3 views remain, this shows the translated
		// label followed by "3/5".
		gemADText.text = string.Format("{0} {1}/{2}", Translatable.GetTranslation("UI.WatchAd", false), PlayerProgression.GemADTimes, Constants.GEM_AD_TIME_PERDAY);
		coinADText.text = string.Format("{0} {1}/{2}", Translatable.GetTranslation("UI.WatchAd", false), PlayerProgression.CoinADTimes, Constants.COIN_AD_TIME_PERDAY);
	}

	public void RefreshForbbidenIcon()
	{
		gemAdForbbidenIcon.SetActive(!CanWatchGemAD());
		coinAdForbbidenIcon.SetActive(!CanWatchCoinAD());
	}

	public bool CanWatchGemAD()
	{
		return PlayerProgression.GemADTimes > 0 && CanWatchAD();
	}

	public bool CanWatchCoinAD()
	{
		return PlayerProgression.CoinADTimes > 0 && CanWatchAD();
	}

	public bool CanWatchAD() {
		return VkSDK.Instance.CanShowAD();
	}

	public void WatchGemADCallback (bool success)
	{
		if (success) {
			DDService.OnGemWatchADSuccess();
		} else {
			Debug.Log ("WatchGemADError");
		}
		Refresh();
	}

	public void WatchCoinADCallback (bool success)
	{
		if (success) {
			DDService.OnCoinWatchADSuccess();
		} else {
			Debug.Log ("WatchCoinADError");
		}
		Refresh();
	}
}
