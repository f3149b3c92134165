/*
 * Shows a header and description in this box and hides it three seconds later.
 */
using UnityEngine;

public class NotificationBox : MonoBehaviour {

    public Translatable Header;
    public Translatable Description;

    public void ShowNotification(string headerText, string descriptionText)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

		// Each call queues its own hide, so after a second call made 2 s after the first, the
		// first call's timer hides the box 1 s later.
		Invoke("HideNotification", 3.0f);

        Header.SetText(headerText);
        Description.SetText(descriptionText);
    }

    void HideNotification()
    {
        gameObject.SetActive(false);
    }
}
