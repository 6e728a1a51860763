// Stand-in for Unity's UnityEngine.AudioSource: no sound device; keeps the play state (playing from Play until Stop).
// The engine sends built-in components no messages, so playOnAwake is only kept as a setting.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool _isPlaying;
		private float _volume = 1f;

		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;

		// As Unity: kept within 0..1.
		public float volume
		{
			get { return _volume; }
			set { _volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}

		// As Unity: a source stops when it is disabled or its object deactivated.
		public bool isPlaying
		{
			get
			{
				if (_isPlaying && (_destroyed || !IsOn()))
					_isPlaying = false;
				return _isPlaying;
			}
		}

		// As Unity: a source with no clip, or disabled, does not play.
		public void Play()
		{
			_isPlaying = clip != null && IsOn();
		}

		public void Stop()
		{
			_isPlaying = false;
		}
	}
}
