using UnityEngine;

/// <summary>
/// The tuning screen's car and driver. The drivers are the children of "Character Holder", in
/// character ID order; the current one sits at the car's dude point.
/// </summary>
public class TuningPanel : MonoBehaviour
{
	public void SetCharacter(Transform dudePoint)
	{
		Transform holder = transform.FindChild("Character Holder");
		for (int i = 0; i < holder.childCount; i++)
		{
			GameObject character = holder.GetChild(i).gameObject;
			if (i == (int)GameInfo.CurrentCharacter.ID)
			{
				character.transform.position = dudePoint.position;
				character.SetActive(true);
			}
			else
			{
				character.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the current vehicle's upgrades and boost on the car placed on the panel, if one is
	/// there yet, and the items the driver wears.
	/// </summary>
	public void Refresh()
	{
		UpgradeGraphics car = GetComponentInChildren<UpgradeGraphics>();
		if (car != null)
		{
			car.UpdateParts(GameInfo.CurrentVehicle);
		}
		UIDude dude = GetComponentInChildren<UIDude>();
		if (dude != null)
		{
			dude.Refresh();
		}
	}
}
