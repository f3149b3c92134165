// Stand-in for the FMOD low level API types the game names (FMOD.RESULT, FMOD.Channel).
namespace FMOD
{
	public enum RESULT
	{
		OK,
		ERR_INVALID_HANDLE
	}

	public class Channel
	{
	}
}
