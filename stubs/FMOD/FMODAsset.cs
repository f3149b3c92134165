// Stand-in for FMODAsset (FMOD Studio Unity integration): the asset naming one Studio event by its path.
using UnityEngine;

public class FMODAsset : ScriptableObject
{
	public string path;
}
