// Stand-in for Unity's audio: there is no sound device here, so what plays goes to the log with
// its clip and volume.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private float level = 1;

		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public float volume
		{
			get { return level; }
			set { level = Mathf.Clamp(value, 0, 1); }
		}

		public void Play()
		{
			if (clip != null)
			{
				isPlaying = true;
				Debug.Log("Play " + clip.name + ", volume " + volume);
			}
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Debug.Log("Play " + clip.name + ", volume " + volume * volumeScale);
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			parameters[name] = value;
			return true;
		}
	}
}
