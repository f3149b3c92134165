using UnityEngine;

public class ShopAdNotice : MonoBehaviour {
	public GameObject noticeObject;

	// Update is called once per frame
	public void Update () {
		noticeObject.SetActive(CanShowAD());
	}

	/// <summary>
	/// True only when both gem and coin ad views remain; one at zero hides the notice.
	/// </summary>
	bool CanShowAD()
	{
		return PlayerProgression.GemADTimes > 0 && PlayerProgression.CoinADTimes > 0;
	}
}
