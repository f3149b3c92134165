/*
 * Runs the shop panel where players watch ads for gems or coins. While the panel is enabled, it
 * re-checks ad availability every second and shows a denied icon on each button that can't be
 * used. After an ad, DDService records the reward, and the counts and credit labels are refreshed
 * whether the ad succeeded or not.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopPanel_spinWheel : MonoBehaviour
{
    public Text adGemCount;
    public Text adCoinCount;

    public GameObject gemAdDeneid;
    public GameObject coinAdDeneid;

    public SpinWheelEvent spinWheelEvent;

    void OnEnable()
    {
        Refresh();

        // The repeating check starts on enable and is cancelled in OnDisable, so it only runs
        // while the panel is visible.
        InvokeRepeating("RefreshForbbidenIcon", 0, 1.0f);
    }

    public void OnDisable()
    {
        CancelInvoke("RefreshForbbidenIcon");
    }

    void Refresh()
    {
        DDService.TryRefreshADTime();

        RefreshForbbidenIcon();
        // Remaining ad uses are shown against a fixed maximum of 5, after the translated "watch
        // ad" label.
        adGemCount.text = string.Format ("{0} {1}/{2}", Translatable.GetTranslation ("UI.WatchAd"),  PlayerProgression.GemADTimes, Constants.GEM_AD_TIME_PERDAY);
        adCoinCount.text = string.Format("{0} {1}/{2}", Translatable.GetTranslation("UI.WatchAd"),  PlayerProgression.CoinADTimes, Constants.COIN_AD_TIME_PERDAY);
        spinWheelEvent.SetUpCredits();
    }

    protected void RefreshForbbidenIcon()
    {
        gemAdDeneid.SetActive(!CanWatchGemAD());
        coinAdDeneid.SetActive(!CanWatchCoinAD());
    }

    bool CanWatchGemAD()
    {
        return (PlayerProgression.GemADTimes > 0 && VkSDK.Instance.CanShowAD());
    }

    bool CanWatchCoinAD()
    {
        return (PlayerProgression.CoinADTimes > 0 && VkSDK.Instance.CanShowAD());
    }

    public void OnGemADButtonClicked()
    {
        if (CanWatchGemAD())
        {
            VkSDK.Instance.RequestAD(WatchGemADCallback);
        }
        else if (!VkSDK.Instance.CanShowAD())
        {
            spinWheelEvent.ShowNoADDialog();
        }
    }

    public void OnCoinADButtonClicked()
    {
        if (CanWatchCoinAD())
        {
            VkSDK.Instance.RequestAD(WatchCoinADCallback);
        }
        else if (!VkSDK.Instance.CanShowAD())
        {
            spinWheelEvent.ShowNoADDialog();
        }
    }

    public void WatchGemADCallback(bool success)
    {
        // Resumes music only if music is enabled, as PauseMusic allows.
        spinWheelEvent.PauseMusic(false);
        if (success)
        {
            DDService.OnGemWatchADSuccess();
        }
        else
        {
            Debug.Log("WatchGemADError");
        }
        Refresh();
    }

    public void WatchCoinADCallback(bool success)
    {
        spinWheelEvent.PauseMusic(false);
        if (success)
        {
            DDService.OnCoinWatchADSuccess();
        }
        else
        {
            Debug.Log("WatchGemADError");
        }
        Refresh();
    }
}
