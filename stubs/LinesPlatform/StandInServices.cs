// Stand-ins for the phone's ad service and sound device. There is no ad: loading and showing one
// is printed and counted. There is no sound device: nothing is played, and the last PCM given is
// written to a .wav file so that the sound can be checked.
using System;
using System.IO;
using System.Text;

namespace Lines.Platform
{
    public class PrintedAd : IAdInterstitial
    {
        public int Loaded { get; private set; }
        public int Shown { get; private set; }

        public void LoadAd()
        {
            Loaded++;
            Console.WriteLine("ad: loaded (stand-in, no ad)");
        }

        public void ShowAd()
        {
            Shown++;
            Console.WriteLine("ad: shown (stand-in, no ad)");
        }
    }

    public class WavFileSoundPlayer : IPlatformSoundPlayer
    {
        readonly string path;

        public WavFileSoundPlayer(string path)
        {
            this.path = path;
        }

        public void PlaySound(int samplingRate, byte[] pcmData)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36 + pcmData.Length);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);             // PCM
                writer.Write((short)1);             // mono
                writer.Write(samplingRate);
                writer.Write(samplingRate * 2);     // bytes a second
                writer.Write((short)2);             // bytes a frame
                writer.Write((short)16);            // bits a sample
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(pcmData.Length);
                writer.Write(pcmData);
            }
        }
    }
}
