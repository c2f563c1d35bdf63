// Stand-in for a phone platform's Xamarin.Forms host (no renderer and no device are rebuilt): it
// gives Xamarin.Forms a main loop, a ticker for animations, timers, a fixed native size for every
// view and the platform flag on every element of the page, prints alerts (answering them with their
// cancel button) and the addresses the app asks to open.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lines.Platform
{
    /// <summary>
    /// One thread that runs everything posted to it, in order; async methods return to it.
    /// </summary>
    public class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        Thread thread;

        public bool IsLoopThread
        {
            get { return Thread.CurrentThread == thread; }
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            queue.Add(() => callback(state));
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (IsLoopThread)
            {
                callback(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ =>
                {
                    try { callback(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, null);
                done.Wait();
                if (error != null)
                    throw new TargetInvocationException(error);
            }
        }

        public void Run()
        {
            thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception e) { Console.Error.WriteLine("main loop: " + e); }
            }
        }

        public void Quit()
        {
            queue.CompleteAdding();
        }
    }

    public class StandInPlatform : IPlatformServices
    {
        public static readonly Size NativeSize = new Size(40, 40);

        static readonly object alerts = new object();
        readonly MainLoop loop;

        public StandInPlatform(MainLoop loop)
        {
            this.loop = loop;
        }

        /// <summary>
        /// Makes Xamarin.Forms run on the given loop and registers what Application needs.
        /// </summary>
        public static void Init(MainLoop loop)
        {
            Device.PlatformServices = new StandInPlatform(loop);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            MessagingCenter.Unsubscribe<Page, AlertArguments>(alerts, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine("alert: " + alert.Title + ": " + alert.Message + " [" + alert.Cancel + "]");
                // The alert is answered at once with false, its cancel answer, where a phone shows
                // a dialog and waits for the user.
                alert.SetResult(false);
            });
        }

        /// <summary>
        /// Marks the page and every element later added to it as rendered, and lays it out once.
        /// </summary>
        public static void Show(Page page, double width, double height)
        {
            page.IsPlatformEnabled = true;
            page.DescendantAdded += (sender, e) => Enable(e.Element);
            foreach (Element element in page.Descendants())
                Enable(element);
            page.Layout(new Rectangle(0, 0, width, height));
        }

        static void Enable(Element element)
        {
            var visual = element as VisualElement;
            if (visual != null)
                visual.IsPlatformEnabled = true;
        }

        public bool IsInvokeRequired
        {
            get { return !loop.IsLoopThread; }
        }

        public OSAppTheme RequestedTheme
        {
            // This is always Light, where a device reports its own theme.
            get { return OSAppTheme.Light; }
        }

        public string RuntimePlatform
        {
            get { return "LinesHost"; }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            loop.Post(_ => action(), null);
        }

        public Ticker CreateTicker()
        {
            return new LoopTicker(loop);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public string GetMD5Hash(string input)
        {
            // This returns the SHA-256 hex digest, not an MD5 hash as a phone platform does.
            return GetHash(input);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 20;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            // Every named colour is Color.Default here, where a platform looks the name up.
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            throw new NotSupportedException("the stand-in platform loads nothing from the network");
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("the stand-in platform has no isolated storage");
        }

        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine("open: " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => loop.Post(__ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null), null, interval, interval);
        }

        public void QuitApplication()
        {
            loop.Quit();
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Every view measures 40 by 40, cut to the constraints, instead of the real size of a
            // native control.
            return new SizeRequest(new Size(Math.Min(NativeSize.Width, widthConstraint), Math.Min(NativeSize.Height, heightConstraint)));
        }

        class LoopTicker : Ticker
        {
            readonly MainLoop loop;
            Timer timer;

            public LoopTicker(MainLoop loop)
            {
                this.loop = loop;
            }

            protected override void EnableTimer()
            {
                timer = new Timer(_ => loop.Post(__ => SendSignals(-1), null), null, 0, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                return new ResourceDictionary();
            }
        }
    }
}
