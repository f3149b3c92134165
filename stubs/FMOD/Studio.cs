// Stand-in for the FMOD Studio API (FMOD.Studio): event instances keep their state and parameters; nothing sounds.
using System.Collections.Generic;

namespace FMOD.Studio
{
	public enum STOP_MODE
	{
		ALLOWFADEOUT,
		IMMEDIATE
	}

	public enum PLAYBACK_STATE
	{
		PLAYING,
		SUSTAINING,
		STOPPED,
		STARTING,
		STOPPING
	}

	public struct CPU_USAGE
	{
		public float dspUsage;
	}

	public struct BUFFER_USAGE
	{
	}

	public struct ADVANCEDSETTINGS
	{
	}

	public class System
	{
		// No banks are loaded and no DSP runs, so usage is zero.
		public RESULT getCPUUsage(out CPU_USAGE usage) { usage = new CPU_USAGE(); return RESULT.OK; }
		public RESULT getBufferUsage(out BUFFER_USAGE usage) { usage = new BUFFER_USAGE(); return RESULT.OK; }
		public RESULT getBankCount(out int count) { count = 0; return RESULT.OK; }
		public RESULT getAdvancedSettings(out ADVANCEDSETTINGS settings) { settings = new ADVANCEDSETTINGS(); return RESULT.OK; }
	}

	public class EventInstance
	{
		readonly string path;
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
		bool paused, released;
		float volume = 1f;

		public EventInstance(string path) { this.path = path; }

		// A released instance is destroyed once it is stopped.
		bool gone => released && state == PLAYBACK_STATE.STOPPED;

		public bool isValid() => !gone;

		public RESULT start()
		{
			if (gone) return RESULT.ERR_INVALID_HANDLE;
			// Turns PLAYING at once and stays so until stopped; in FMOD it passes STARTING and a
			// finished event stops itself.
			state = PLAYBACK_STATE.PLAYING;
			return RESULT.OK;
		}

		public RESULT stop(STOP_MODE mode)
		{
			if (gone) return RESULT.ERR_INVALID_HANDLE;
			// Mode is ignored: it stops at once, while FMOD with ALLOWFADEOUT passes STOPPING
			// first.
			state = PLAYBACK_STATE.STOPPED;
			return RESULT.OK;
		}

		public RESULT release()
		{
			if (gone) return RESULT.ERR_INVALID_HANDLE;
			released = true;
			return RESULT.OK;
		}

		public RESULT setPaused(bool paused)
		{
			if (gone) return RESULT.ERR_INVALID_HANDLE;
			this.paused = paused;
			return RESULT.OK;
		}

		public RESULT setVolume(float volume)
		{
			if (gone) return RESULT.ERR_INVALID_HANDLE;
			this.volume = volume;
			return RESULT.OK;
		}

		public RESULT getPlaybackState(out PLAYBACK_STATE state)
		{
			state = this.state;
			return gone ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
		}

		public RESULT getParameter(string name, out ParameterInstance instance)
		{
			instance = new ParameterInstance(this, name);
			return gone ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
		}

		internal RESULT setParameter(string name, float value)
		{
			if (gone) return RESULT.ERR_INVALID_HANDLE;
			parameters[name] = value;
			return RESULT.OK;
		}
	}

	public class ParameterInstance
	{
		readonly EventInstance owner;
		readonly string name;

		internal ParameterInstance(EventInstance owner, string name) { this.owner = owner; this.name = name; }

		public RESULT setValue(float value) => owner.setParameter(name, value);
	}
}
