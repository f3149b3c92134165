// Stand-in for FMOD_StudioSystem (FMOD Studio Unity integration): hands out event instances; nothing sounds.
using UnityEngine;

public class FMOD_StudioSystem
{
	static FMOD_StudioSystem sInstance;

	public static FMOD_StudioSystem instance => sInstance ?? (sInstance = new FMOD_StudioSystem());

	public FMOD.Studio.System System { get; } = new FMOD.Studio.System();

	public FMOD.Studio.EventInstance GetEvent(FMODAsset asset) => GetEvent(asset.path);

	public FMOD.Studio.EventInstance GetEvent(string path) => new FMOD.Studio.EventInstance(path);

	public void PlayOneShot(FMODAsset asset, Vector3 position) => PlayOneShot(asset.path, position);

	/// <summary>
	/// Position is ignored; FMOD's integration sets it as the event's 3D position.
	/// </summary>
	public void PlayOneShot(string path, Vector3 position)
	{
		FMOD.Studio.EventInstance e = GetEvent(path);
		e.start();
		e.release();
	}
}
