/*
 * Shows a checked or unchecked sprite by switching which of the two objects is active.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour
{	
	public GameObject UncheckedBoxSprite;
	public GameObject CheckedBoxSprite;
	bool isChecked;
	
	public void Toggle()
	{
		// Each sprite flips independently, so the two must start in opposite states to stay
		// exclusive.
		UncheckedBoxSprite.SetActive(!UncheckedBoxSprite.activeSelf);
		CheckedBoxSprite.SetActive(!CheckedBoxSprite.activeSelf);
	}

	public void IsChecked(bool value = true)
	{
		UncheckedBoxSprite.SetActive(!value);
		CheckedBoxSprite.SetActive(value);
	}
}
