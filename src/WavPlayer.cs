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

		/// <summary>
		/// Makes the buffers: a short tone of the given frequency in Hz and a longer tone falling
		/// from twice that frequency to half of it, both 16-bit mono little-endian PCM. The level
		/// (0..100) scales the amplitude; 0 is silence.
		/// </summary>
		public WavPlayer(double soundLevel, int frequency)
		{
			double level = soundLevel / 100;
			byteBuffer = MakeTone(frequency, frequency, duration, level);
			disappiarenceBuffer = MakeTone(frequency * 2, frequency / 2, duration * 60, 1);
			disappiarenceBufferWithLevel = MakeTone(frequency * 2, frequency / 2, duration * 60, level);
		}

		static byte[] MakeTone(double startFrequency, double endFrequency, int milliseconds, double level)
		{
			int samples = samplingRate * milliseconds / 1000;
			byte[] buffer = new byte[samples * 2];
			double phase = 0;
			for (int i = 0; i < samples; i++)
			{
				double frequency = startFrequency + (endFrequency - startFrequency) * i / samples;
				phase += 2 * Math.PI * frequency / samplingRate;
				short sample = (short)(short.MaxValue * level * Math.Sin(phase));
				buffer[2 * i] = (byte)sample;
				buffer[2 * i + 1] = (byte)(sample >> 8);
			}
			return buffer;
		}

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
