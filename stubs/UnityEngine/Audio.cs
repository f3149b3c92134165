// Stand-in for Unity 4.6's AudioSource and AudioClip: nothing sounds; the source keeps what it was asked to play.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip lastOneShot;

		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}
}
