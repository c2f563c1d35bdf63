using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using uPLibrary.Networking.M2Mqtt;
using Xunit;

namespace Lines.Tests
{
    /// <summary>
    /// Runs Tanks' screens on a UI thread of their own under X, against MariaDB, mosquitto and the
    /// game-server stand-in on this machine, and answers their message and input boxes.
    /// </summary>
    public static class TanksUi
    {
        public const string ServerHost = "127.0.0.1";
        public const string ConStr = "server=127.0.0.1;user=DB_USER;database=Tanks;port=3306;password=DB_PASSWORD;";
        static bool started;

        /// <summary>The texts of the message and input boxes shown so far in this run.</summary>
        public static readonly List<string> Dialogs = new List<string>();

        /// <summary>
        /// Given a box's text, the button to press (a message box) or the text to type (an input
        /// box); null presses the first button, or types nothing and presses OK.
        /// </summary>
        public static Func<string, string> Answer = text => null;

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Runs the body on a new UI thread, with the server address set and the stand-in up.
        /// </summary>
        public static void Run(Action body)
        {
            if (!started)
            {
                GameServer.Program.Start(ServerHost);
                started = true;
            }
            Program.serverIP = ServerHost;
            if (Program.client == null)
            {
                Program.client = new MqttClient(IPAddress.Parse(ServerHost));
                Program.client.Connect(Guid.NewGuid().ToString());
            }
            Login.LobbyName = "";
            lock (Dialogs) Dialogs.Clear();
            Answer = text => null;

            Exception error = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (sender, e) => AnswerDialogs();
                timer.Start();
                try { body(); }
                catch (Exception e) { error = e; }
                finally
                {
                    timer.Stop();
                    Login.LobbyName = "";
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(180000), "the screens did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        static void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                var buttons = form.Controls.OfType<Button>().ToList();
                if (form.GetType().FullName.EndsWith("MessageBoxForm"))
                {
                    string text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    lock (Dialogs) Dialogs.Add(text);
                    string press = Answer(text);
                    (buttons.FirstOrDefault(b => b.Text == press) ?? buttons.First()).PerformClick();
                }
                else if (form.GetType().Assembly != typeof(Login).Assembly && form.Controls.OfType<TextBox>().Any())
                {
                    string text = string.Join(" ", form.Controls.OfType<Label>().Select(l => l.Text));
                    lock (Dialogs) Dialogs.Add(text);
                    form.Controls.OfType<TextBox>().First().Text = Answer(text) ?? "";
                    buttons.First(b => b.Text == "OK").PerformClick();
                }
            }
        }

        public static bool Saw(string text)
        {
            lock (Dialogs) return Dialogs.Any(d => d.Contains(text));
        }

        /// <summary>
        /// Lets the screens run until the condition holds.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        public static T Open<T>(T form) where T : Form
        {
            form.Show();
            WaitFor(() => form.Visible);
            return form;
        }

        /// <summary>The visible screen of type T, once it is shown.</summary>
        public static T Screen<T>() where T : Form
        {
            WaitFor(() => Application.OpenForms.OfType<T>().Any(f => f.Visible));
            return Application.OpenForms.OfType<T>().Last(f => f.Visible);
        }

        public static T Get<T>(this Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).First();
        }

        public static void Press(this Form form, string name)
        {
            form.Get<Button>(name).PerformClick();
            Application.DoEvents();
        }

        public static void Type(this Form form, string name, string text)
        {
            form.Get<TextBox>(name).Text = text;
        }

        public static void Exec(string sql, params object[] values)
        {
            using (var con = new MySqlConnection(ConStr))
            {
                con.Open();
                var cmd = new MySqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The first row that the query gives, column by column; null if none.</summary>
        public static string[] Row(string sql, params object[] values)
        {
            using (var con = new MySqlConnection(ConStr))
            {
                con.Open();
                var cmd = new MySqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@" + i, values[i]);
                using (var reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return Enumerable.Range(0, reader.FieldCount).Select(i => reader[i].ToString()).ToArray();
                }
            }
        }

        public static void AddUser(string name, string password, string lobby = "")
        {
            Exec("insert into Tanks.Users values (@0, @1, '1', '120255255', '40', @2);", name, password, lobby);
        }

        /// <summary>Logs in as a new account through the Login screen and gives the Menu.</summary>
        public static Menu LogInNew(string name)
        {
            var login = Open(new Login());
            login.Type("txtUsername", name);
            login.Type("txtPassword", "pw");
            login.Press("btnLogin");
            return Screen<Menu>();
        }
    }
}
