/*
 * Starts the Lines app through Host.Program, on its own folder for each game, and lets tests act
 * on it as a player. One static MainLoop, started once on a background thread, runs the app. Every
 * page read and action goes through loop.Send, via On and Do, and Field reaches MainPage's private
 * fields by reflection. The constructor blocks until the App is handed back and activityIndicator
 * hides, and MessagingCenter collects page alerts into Alerts until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Lines.Platform;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Lines.Tests
{
    /// <summary>
    /// One start of Lines through the example host, on a folder of its own, and the player's taps.
    /// </summary>
    public sealed class LinesGame : IDisposable
    {
        /// <summary>
        /// Shared by every LinesGame in the test process: the first constructor creates it and
        /// starts Run on a background thread, nothing here stops it, and later games reuse it.
        /// </summary>
        static MainLoop loop;
        public readonly string Folder;
        public readonly MainPage Page;
        /// <summary>
        /// Filled from the MessagingCenter callback under a lock on the list itself; tests that
        /// read it take the same lock.
        /// </summary>
        public readonly List<AlertArguments> Alerts = new List<AlertArguments>();

        public LinesGame(string folder = null)
        {
            // A new GUID-named temp folder gives a start with no saved files; passing a folder
            // reopens what an earlier game left there.
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "lines-" + Guid.NewGuid());
            if (loop == null)
            {
                loop = new MainLoop();
                new Thread(loop.Run) { IsBackground = true }.Start();
            }
            // Subscribing before Start lets alerts raised while the app starts reach the list.
            MessagingCenter.Subscribe<Xamarin.Forms.Page, AlertArguments>(this, Xamarin.Forms.Page.AlertSignalName,
                (page, alert) => { lock (Alerts) Alerts.Add(alert); });
            var started = new TaskCompletionSource<App>();
            Host.Program.Start(loop, Folder, app => started.SetResult(app));
            Assert.True(started.Task.Wait(20000), "App did not start");
            Page = (MainPage)started.Task.Result.MainPage;
            WaitFor(() => !Named<ActivityIndicator>("activityIndicator").IsVisible, 120);
        }

        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            // Polls every 20 ms on the caller's thread and fails through Assert once the time is
            // up; the default 20 seconds allows about a thousand checks.
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Thread.Sleep(20);
            }
        }

        public T On<T>(Func<T> read)
        {
            T result = default(T);
            // result is set on the loop thread and read after Send returns, so this relies on Send
            // running the delegate to its end first.
            loop.Send(_ => result = read(), null);
            return result;
        }

        public void Do(Action action)
        {
            loop.Send(_ => action(), null);
        }

        public T Field<T>(string name)
        {
            // Names must match private instance fields of MainPage; for value fields T must be the
            // exact field type, or the unboxing cast fails.
            FieldInfo field = typeof(MainPage).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            return On(() => (T)field.GetValue(Page));
        }

        public T Named<T>(string name) where T : Element
        {
            return Field<T>(name);
        }

        public byte[] Cells
        {
            // The copy is made on the loop thread, so callers hold a snapshot that later moves do
            // not change.
            get { return On(() => (byte[])Field<byte[]>("cellsArray").Clone()); }
        }

        public int Balls
        {
            // Colour 0 marks an empty cell, as SetBoard writes it.
            get { return Cells.Count(c => c > 0); }
        }

        public int Score
        {
            get { return Field<int>("score"); }
        }

        public string File(string name)
        {
            string path = Path.Combine(Folder, name);
            // A missing file gives null rather than an exception, so WaitFor conditions can wait
            // for a file to appear.
            return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : null;
        }

        /// <summary>
        /// Taps the view, which must be shown, with every parent, as a player can tap only that.
        /// </summary>
        public void Tap(View view)
        {
            Do(() =>
            {
                // Ancestors that are not VisualElements have no IsVisible and pass.
                for (Element shown = view; shown != null; shown = shown.Parent)
                    Assert.True(!(shown is VisualElement) || ((VisualElement)shown).IsVisible, (view.StyleId ?? view.GetType().Name) + " is not shown");
                view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);
            });
        }

        public void Tap(string name)
        {
            Tap(Named<View>(name));
        }

        public void Click(Button button)
        {
            // Unlike Tap, this checks no visibility before raising Clicked.
            Do(() => ((IButtonController)button).SendClicked());
        }

        /// <summary>
        /// Taps the board's cell i (0..80), as a player taps an empty cell.
        /// </summary>
        public void TapCell(int i)
        {
            // Cell views carry StyleId "cell" plus two digits, e.g. i = 7 gives "cell07"; Single
            // throws unless exactly one matches.
            Tap(On(() => Named<Grid>("poleGrid").Children.OfType<CustomBoxView>().Single(b => b.StyleId == "cell" + i.ToString("00"))));
        }

        /// <summary>
        /// Taps the ball shown in cell i.
        /// </summary>
        public void TapBall(int i)
        {
            // ellipseArray is indexed [colour, cell], with the colour read from cellsArray.
            Tap(On(() => Field<Image[,]>("ellipseArray")[Field<byte[]>("cellsArray")[i], i]));
        }

        /// <summary>
        /// Opens the menu, once it has closed, and taps one of its images, as the player does.
        /// </summary>
        public void Menu(string image)
        {
            // Waiting for menuGrid to hide lets a menu that is still closing finish before the
            // hamburger is tapped again.
            WaitFor(() => !On(() => Named<View>("menuGrid").IsVisible));
            Tap("humburgerImage");
            WaitFor(() => Field<bool>("isMenuOpened"));
            Tap(image);
        }

        /// <summary>
        /// Lays out a board: cell → colour; every other cell empty, nothing selected.
        /// </summary>
        public void SetBoard(IDictionary<int, byte> balls)
        {
            Do(() =>
            {
                var cells = Field<byte[]>("cellsArray");
                var images = Field<Image[,]>("ellipseArray");
                var animate = Field<bool[]>("animate");
                // Covers the 81 cells of the 9 × 9 board: colour images 1 to 7 are hidden, then
                // the chosen colour's image is shown; row 0 is left alone.
                for (int i = 0; i < 81; i++)
                {
                    animate[i] = false;
                    for (int j = 1; j < 8; j++)
                        images[j, i].IsVisible = false;
                    byte colour;
                    cells[i] = balls.TryGetValue(i, out colour) ? colour : (byte)0;
                    if (cells[i] > 0)
                        images[cells[i], i].IsVisible = true;
                }
                // A first byte of 0 means no ball is selected; a selection reads {1, cell}.
                Field<byte[]>("selectedBall")[0] = 0;
            });
        }

        public void Dispose()
        {
            // Stops every bounce so it does not run on into the next test; the app and the shared
            // loop keep running.
            Do(() =>
            {
                var animate = Field<bool[]>("animate");
                for (int i = 0; i < 81; i++)
                    animate[i] = false;
            });
            MessagingCenter.Unsubscribe<Xamarin.Forms.Page, AlertArguments>(this, Xamarin.Forms.Page.AlertSignalName);
        }
    }
}
