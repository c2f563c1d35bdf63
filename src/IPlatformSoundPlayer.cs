/*
 * Declares a platform call that plays raw PCM sample bytes at a given sampling rate.
 */
namespace Lines
{
	public interface IPlatformSoundPlayer
	{
		void PlaySound(int samplingRate, byte[] pcmData);
	}
}
