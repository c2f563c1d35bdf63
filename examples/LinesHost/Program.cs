using System;
using System.IO;
using Lines.Platform;
using Xamarin.Forms;

namespace Lines.Host
{
    /// <summary>
    /// Does a phone platform's part for Lines on the stand-in platform: registers the services the
    /// app asks for, creates App on the main loop and lays its page out at a phone's size.
    /// Usage: LinesHost [folder for the game's files]
    /// </summary>
    public static class Program
    {
        public const double PhoneWidth = 360;
        public const double PhoneHeight = 640;

        static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lines");
            var loop = new MainLoop();
            Start(loop, folder, app => Console.WriteLine("Lines is running; its files are in " + folder));
            loop.Run();
        }

        /// <summary>
        /// Sets up the platform and services, then creates App on the loop and hands it on.
        /// </summary>
        public static void Start(MainLoop loop, string folder, Action<App> started)
        {
            StandInPlatform.Init(loop);
            DependencyService.RegisterSingleton<IFileAccess>(new FolderFileAccess(folder));
            DependencyService.RegisterSingleton<IPlatformSoundPlayer>(new WavFileSoundPlayer(Path.Combine(folder, "sound.wav")));
            DependencyService.RegisterSingleton<IAdInterstitial>(new PrintedAd());
            loop.Post(_ =>
            {
                var app = new App();
                StandInPlatform.Show(app.MainPage, PhoneWidth, PhoneHeight);
                started(app);
            }, null);
        }
    }
}
