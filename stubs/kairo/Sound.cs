// Stand-in for the in-house framework's sound (kairo.unity.ui.SoundBase, SoundPlayer): nothing is
// played; a sound keeps a settable state (0 and 3 are stopped) and the player keeps each channel's volume.
namespace kairo.unity.ui
{
	public class SoundBase
	{
		public int state_;
		public int GetState() { return state_; }
	}

	public class SoundPlayer
	{
		private static SoundPlayer instance_;
		private readonly int[] volumes_ = new int[8];

		public static SoundPlayer GetInstance() { return instance_ ?? (instance_ = new SoundPlayer()); }
		public void SetVolume(int channel, int volume) { volumes_[channel] = volume; }
		public int GetVolume(int channel) { return volumes_[channel]; }
	}
}
