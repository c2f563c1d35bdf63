using System;
using Xamarin.Forms;

namespace Lines
{
	/// <summary>
	/// Sends prepared PCM buffers to the platform player at a fixed sampling rate of 22050 Hz.
	/// </summary>
	internal class WavPlayer
	{
		const Int32 samplingRate = 22050;
		const Int32 duration = 5;
		byte[] byteBuffer;
		byte[] disappiarenceBufferWithLevel;
		byte[] disappiarenceBuffer;

		public void PlaySound()
		{
			var soundPlayer = DependencyService.Get<IPlatformSoundPlayer>();
			// The player is resolved anew on every call, so a platform must register
			// IPlatformSoundPlayer first.
			soundPlayer.PlaySound(samplingRate, byteBuffer);
		}

		public void PlayDisappiarenceSound()
		{
			var soundPlayer = DependencyService.Get<IPlatformSoundPlayer>();
			soundPlayer.PlaySound(samplingRate, disappiarenceBufferWithLevel);
		}
	}
}
