/*
 * Lazily finds and caches the scene's ShareDialog; a failed lookup retries next access.
 */
using UnityEngine;

public class ShareDialog : MonoBehaviour {
	private static ShareDialog instance;

	public static ShareDialog Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<ShareDialog>();
			}
			return instance;
		}
	}
}
