using UnityEngine;

/// <summary>
/// A driver shown in the menu: wears the helmet and the magnet when they are on, as in the race.
/// </summary>
public class UIDude : MonoBehaviour
{
	public GameObject HelmetHolder;
	public GameObject Magnet;

	void OnEnable()
	{
		Refresh();
	}

	public void Refresh()
	{
		HelmetHolder.SetActive(GameInfo.HelmetEnabled);
		Magnet.SetActive(GameInfo.MagnetEnabled);
	}
}
