/*
 * Drives the Tanks screens end to end and checks both what they show and what they write to the
 * Tanks.Users and Tanks.Servers tables. Each test seeds rows with Exec or AddUser, then runs
 * inside TanksUi.Run on its own UI thread. There it opens forms, presses buttons, sets Answer to
 * reply to message and input boxes, and uses Screen and WaitFor to let events run until the
 * expected form or value appears. Private fields and handlers such as txtBox, OnKeyDownHandler,
 * mapArray and General are reached by reflection. The constructor snapshots both tables and
 * Dispose restores them, so the order seed, run, restore holds for every test.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;
using static Lines.Tests.TanksUi;

namespace Lines.Tests
{
    /// <summary>
    /// The Tanks jobs, through the real screens.
    /// </summary>
    [Collection("Tanks")]
    public class TanksJobTests : IDisposable
    {
        // The accounts and lobbies as they were before the test, put back after it, so the
        // program's database keeps none of the test's rows.
        readonly MySqlConnection kept = new MySqlConnection(ConStr);

        /// <summary>
        /// xUnit builds a new instance for each test method, so the snapshot is taken fresh before
        /// every test and restored after it.
        /// </summary>
        public TanksJobTests()
        {
            kept.Open();
            // Temporary tables exist only on the connection that made them, which is why kept
            // stays open until Dispose instead of being closed here.
            new MySqlCommand("create temporary table KeptUsers as select * from Tanks.Users; create temporary table KeptServers as select * from Tanks.Servers;", kept).ExecuteNonQuery();
        }

        public void Dispose()
        {
            // Runs after each test, even one that wiped a table (the admin and join tests delete
            // every row first). Deleting before inserting keeps the restored rows from clashing
            // with leftovers, and the copies are dropped last.
            new MySqlCommand("delete from Tanks.Users; insert into Tanks.Users select * from KeptUsers; delete from Tanks.Servers; insert into Tanks.Servers select * from KeptServers; drop temporary table KeptUsers, KeptServers;", kept).ExecuteNonQuery();
            kept.Dispose();
        }

        [Fact]
        public void StartAsksServerAddressConnectsAndOpensLogin()
        {
            // Clearing the client makes Run connect a new one before the body runs.
            Program.client = null;
            Run(() =>
            {
                // Only the box whose text contains "Serber IP" gets the host typed in; every other
                // box gets the default answer.
                Answer = text => text.Contains("Serber IP") ? ServerHost : null;
                // Main is private and static, so reflection is the only way to call it.
                MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                // This timer ticks on the UI thread inside Main's own event loop. It closes the
                // first visible Login so that main.Invoke can return instead of waiting on a
                // screen no one uses.
                var closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (sender, e) =>
                {
                    var login = Application.OpenForms.OfType<Login>().FirstOrDefault(f => f.Visible);
                    if (login != null)
                    {
                        // Stopping first keeps a later tick from closing the form again while it
                        // is being torn down.
                        closer.Stop();
                        login.Close();
                    }
                };
                closer.Start();
                main.Invoke(null, null);
                Assert.True(Saw("Please enter Server IP."));
                Assert.Equal(ServerHost, Program.serverIP);
                Assert.NotNull(Program.client);
            });
        }

        [Fact]
        public void RegisterMakesAccountAndOpensMenuInItsColour()
        {
            Run(() =>
            {
                // Unique appends eight hex digits of a new Guid, for example "new1a2b3c4d", so the
                // name never matches an existing row.
                string name = Unique("new");
                Menu menu = LogInNew(name);
                // LogInNew uses "pw". The other columns show the defaults for a new account:
                // colour "120255255", volume "40" and no connected lobby.
                Assert.Equal(new[] { name, "pw", "120255255", "40", "" }, Row("select username, password, RGB, Volume, ConnectedLobby from Tanks.Users where username = @0;", name));
                // The stored colour is three three-digit parts, so "120255255" becomes red 120,
                // green 255 and blue 255.
                Assert.Equal(Color.FromArgb(120, 255, 255).ToArgb(), menu.BackColor.ToArgb());

                string blank = Unique("blank");
                // An empty password brings up a confirmation box; "Yes" accepts it and registers
                // the account.
                Answer = text => text.Contains("keep your password blank") ? "Yes" : null;
                var login = Open(new Login());
                login.Type("txtUsername", blank);
                login.Type("txtPassword", "");
                login.Press("btnLogin");
                // The Menu from LogInNew is still open, so success means a second visible Menu.
                WaitFor(() => Application.OpenForms.OfType<Menu>().Count(f => f.Visible) == 2);
                Assert.Equal("", Row("select password from Tanks.Users where username = @0;", blank)[0]);
            });
        }

        [Fact]
        public void LogInWithRightPasswordOpensMenu()
        {
            string name = Unique("old");
            AddUser(name, "secret");
            // Leading zeros are part of the format: "010020030" splits into 10, 20 and 30, which
            // the Menu must use as its background.
            Exec("update Tanks.Users set RGB = '010020030' where username = @0;", name);
            Run(() =>
            {
                var login = Open(new Login());
                login.Type("txtUsername", name);
                login.Type("txtPassword", "secret");
                login.Press("btnLogin");
                Menu menu = Screen<Menu>();
                Assert.Equal(name, Login.username);
                Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), menu.BackColor.ToArgb());
                Assert.Equal(Color.White, menu.Get<Label>("lblUsername").ForeColor);
            });
        }

        [Fact]
        public void LoginRefusesEmptyOrBadNamesAndWrongPassword_BlankPasswordCanBeDeclined()
        {
            string name = Unique("old");
            AddUser(name, "secret");
            Run(() =>
            {
                var login = Open(new Login());
                // Each entry is a username, a password and the message that attempt must raise.
                // They cover an empty name, a space, a semicolon, a space in the password and a
                // wrong password for an account that exists.
                foreach (var attempt in new[] { new[] { "", "x", "Error, invalid username" }, new[] { "a b", "x", "Error, invalid character in username" },
                    new[] { "a;b", "x", "Error, invalid character in username" }, new[] { name, "se cret", "Error, invalid character in Password" },
                    new[] { name, "wrong", "Incorrect password" } })
                {
                    login.Type("txtUsername", attempt[0]);
                    login.Type("txtPassword", attempt[1]);
                    login.Press("btnLogin");
                    // Saw searches every box shown so far in this run, and the message is passed
                    // as the failure text.
                    Assert.True(Saw(attempt[2]), attempt[2]);
                }
                // After the failed attempts the password box is left empty.
                Assert.Equal("", login.Get<TextBox>("txtPassword").Text);

                string blank = Unique("blank");
                // The password box is already empty from the failed attempts, so only the name is
                // typed; declining the blank password must create no account and keep Login open.
                Answer = text => text.Contains("keep your password blank") ? "No" : null;
                login.Type("txtUsername", blank);
                login.Press("btnLogin");
                Assert.Null(Row("select * from Tanks.Users where username = @0;", blank));
                Assert.True(login.Visible);
                Assert.False(Application.OpenForms.OfType<Menu>().Any());
            });
        }

        [Fact]
        public void ClosingLoginRemembersNameAndPassword()
        {
            Run(() =>
            {
                var login = Open(new Login());
                login.Type("txtUsername", "remembered");
                login.Type("txtPassword", "typed");
                // Closing must keep what was typed, because a fresh Login shows both values again.
                login.Close();
                var next = Open(new Login());
                Assert.Equal("remembered", next.Get<TextBox>("txtUsername").Text);
                Assert.Equal("typed", next.Get<TextBox>("txtPassword").Text);
            });
        }

        [Fact]
        public void AdminListsEditsCreatesAndDeletesAccounts()
        {
            // All accounts are removed so that the Admin list starts from exactly these two rows;
            // Dispose puts the old ones back.
            Exec("delete from Tanks.Users;");
            // The columns are username, password, UserID, colour, volume and lobby, so ann has ID
            // 1 and ben has ID 2.
            Exec("insert into Tanks.Users values ('ann', 'a', '1', '120255255', '40', ''), ('ben', 'b', '2', '120255255', '40', '');");
            Run(() =>
            {
                var login = Open(new Login());
                // The name and password "admin" open the Admin screen instead of the Menu.
                login.Type("txtUsername", "admin");
                login.Type("txtPassword", "admin");
                login.Press("btnLogin");
                Admin admin = Screen<Admin>();
                // The private dictionaries are keyed by control name. Boxes run three to a row
                // (name, password, ID), so txtBox0 to txtBox2 hold ann and txtBox3 to txtBox5 hold
                // ben.
                var boxes = (System.Collections.Generic.Dictionary<string, TextBox>)typeof(Admin).GetField("txtBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(admin);
                var creates = (System.Collections.Generic.Dictionary<string, Button>)typeof(Admin).GetField("btnCreate", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(admin);
                var deletes = (System.Collections.Generic.Dictionary<string, Button>)typeof(Admin).GetField("btnDelete", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(admin);
                Assert.Equal(new[] { "ann", "a", "1", "ben", "b", "2" }, Enumerable.Range(0, 6).Select(i => boxes["txtBox" + i].Text));

                // Renaming in the first box and applying must update the row that has ID 1.
                boxes["txtBox0"].Text = "anna";
                admin.Press("btnApply");
                Assert.NotNull(Row("select * from Tanks.Users where username = 'anna' and UserID = '1';"));

                // txtBox4 is ben's password. Return in that box, sent through the private key
                // handler, must save it without Apply.
                boxes["txtBox4"].Text = "bb";
                typeof(Admin).GetMethod("OnKeyDownHandler", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(admin, new object[] { boxes["txtBox4"], new KeyEventArgs(Keys.Return) });
                Assert.NotNull(Row("select * from Tanks.Users where password = 'bb' and UserID = '2';"));

                // btnCreate6 belongs to the third row, the first empty one. It must add an account
                // with a blank name and the next ID, 3, and show that ID in txtBox8.
                creates["btnCreate6"].PerformClick();
                Assert.Equal(new[] { "", "3", "" }, Row("select username, UserID, ConnectedLobby from Tanks.Users where UserID = '3';"));
                Assert.Equal("3", boxes["txtBox8"].Text);

                // Deleting the first row removes ID 1, and the list moves up, so txtBox1 now shows
                // ben's password "bb".
                deletes["btnDelete0"].PerformClick();
                Assert.Null(Row("select * from Tanks.Users where UserID = '1';"));
                Assert.Equal("bb", boxes["txtBox1"].Text);

                // more accounts than rows: the rows that fit are listed
                for (int i = 1; i <= 200; i++)
                    AddUser("user" + i, "pw");
                // Two accounts were left (IDs 2 and 3), and adding 200 makes 202. Applying must
                // still list the first rows, with ben's row at the top.
                admin.Press("btnApply");
                Assert.Equal("bb", boxes["txtBox1"].Text);
                Assert.Equal("202", Row("select count(*) from Tanks.Users;")[0]);

                // Logging out of Admin brings back a visible Login.
                admin.Press("btnLogOut");
                Screen<Login>();
            });
        }

        [Fact]
        public void MenuButtonsTurnGreyUnderPointerAndSwitchAccountOpensLogin()
        {
            Run(() =>
            {
                Menu menu = LogInNew(Unique("menu"));
                // Each button in turn must turn dark grey when the pointer rests five pixels
                // inside its corner, while every other button on the Menu stays another colour.
                foreach (string name in new[] { "btnCreate", "btnJoin", "btnSettings", "btnLogOut", "btnExit" })
                {
                    Button button = menu.Get<Button>(name);
                    Cursor.Position = new Point(button.Left + 5, button.Top + 5);
                    WaitFor(() => button.BackColor == Color.DarkGray);
                    Assert.True(menu.Controls.OfType<Button>().Where(b => b != button).All(b => b.BackColor != Color.DarkGray));
                }
                menu.Press("btnLogOut");
                // Logging out shows a Login and hides the Menu.
                WaitFor(() => Application.OpenForms.OfType<Login>().Count(f => f.Visible) == 1 && !menu.Visible);
            });
        }

        [Fact]
        public void SettingsSaveColourAndVolume_BackChangesNothing()
        {
            Run(() =>
            {
                string name = Unique("set");
                Menu menu = LogInNew(name);
                menu.Press("btnSettings");
                Settings settings = Screen<Settings>();
                // Settings opens with the account's stored values: red 120 from "120255255" and
                // volume 40.
                Assert.Equal(120, settings.Get<HScrollBar>("ScrRed").Value);
                Assert.Equal(40, settings.Get<HScrollBar>("ScrVolume").Value);
                // Green is changed and then Back is pressed. Reopening must show the stored 255,
                // proving Back saved nothing.
                settings.Get<HScrollBar>("ScrGreen").Value = 100;
                settings.Press("btnBack");
                Screen<Menu>().Press("btnSettings");

                settings = Screen<Settings>();
                Assert.Equal(255, settings.Get<HScrollBar>("ScrGreen").Value);
                settings.Get<HScrollBar>("ScrRed").Value = 5;
                settings.Get<HScrollBar>("ScrGreen").Value = 60;
                settings.Get<HScrollBar>("ScrBlue").Value = 7;
                settings.Get<HScrollBar>("ScrVolume").Value = 90;
                // The label follows the volume bar's value; waiting for it lets the change event
                // run before saving.
                WaitFor(() => settings.Get<Label>("lblVolume").Text == "Volume: 90");
                settings.Press("btnSave");
                menu = Screen<Menu>();
                // Saved parts are padded to three digits, so 5, 60 and 7 are stored as
                // "005060007", with volume "90".
                Assert.Equal(new[] { "005060007", "90" }, Row("select RGB, Volume from Tanks.Users where username = @0;", name));
                Assert.Equal(Color.FromArgb(5, 60, 7).ToArgb(), menu.BackColor.ToArgb());
                menu.Press("btnCreate");
                // The new colour also carries to CreateLobby.
                Assert.Equal(Color.FromArgb(5, 60, 7).ToArgb(), Screen<CreateLobby>().BackColor.ToArgb());
            });
        }

        [Fact]
        public void CreateLobbyStoresItGetsItsMapAndOpensLobby_TakenNameIsRefused()
        {
            Run(() =>
            {
                string name = Unique("lob");
                LogInNew(name).Press("btnCreate");
                CreateLobby create = Screen<CreateLobby>();
                // The lobby name box starts filled with the username.
                Assert.Equal(name, create.Get<TextBox>("txtLobbyName").Text);
                // With two of the four map boxes cleared, the stored Maps value becomes "0101",
                // one digit per box.
                create.Get<CheckBox>("CheckBoxDesert").Checked = false;
                create.Get<CheckBox>("CheckBoxSnow").Checked = false;
                create.Get<HScrollBar>("ScrWindSpeed").Value = 20;
                create.Press("btnCreate");
                Screen<Lobby>();
                // The other values come from the screen's defaults (8 players, gravity 50) plus
                // the wind limit of 20 set above. The creator counts as the one current player.
                Assert.Equal(new[] { "0101", "8", "20", "50", "1" }, Row("select Maps, MaxPlayers, MaxWindSpeed, Gravity, CurrentPlayers from Tanks.Servers where ServerName = @0;", name));
                // MapCode is filled in only after the lobby opens, so the test polls until it is
                // not empty.
                WaitFor(() => Row("select MapCode from Tanks.Servers where ServerName = @0;", name)[0] != "");
                string[] map = Row("select MapCode, CurrentWindSpeed from Tanks.Servers where ServerName = @0;", name);
                // Split with no arguments splits on whitespace. The code holds 199 numbers: a
                // first value of 2 or 4, then 198 heights, each between 1 and 98.
                string[] heights = map[0].Split();
                Assert.Equal(199, heights.Length);
                Assert.Contains(heights[0], new[] { "2", "4" });
                Assert.All(heights.Skip(1), h => Assert.InRange(int.Parse(h), 1, 98));
                // The current wind must lie within the limit of 20 set on the screen.
                Assert.InRange(int.Parse(map[1]), 0, 20);

                // The Lobby screen is still open, so the lobby name is cleared and a new Menu
                // shown. A second lobby with the same default name (the username) must then be
                // refused.
                Login.LobbyName = "";
                new Menu().Show();
                Screen<Menu>().Press("btnCreate");
                create = Screen<CreateLobby>();
                create.Press("btnCreate");
                Assert.True(Saw("Error, lobby already exists with that name"));
                create.Press("btnBack");
                // Back disposes CreateLobby and a Menu is visible again.
                WaitFor(() => create.IsDisposed);
                Screen<Menu>();
            });
        }

        /// <summary>
        /// Each lobby in the list is a row of controls with the same Top. The Join button is the
        /// one that lines up with the box holding the lobby's name. First throws if no such box or
        /// button exists.
        /// </summary>
        static Button JoinButtonFor(JoinLobby join, string lobby)
        {
            TextBox nameBox = join.Controls.OfType<TextBox>().First(t => t.Text == lobby);
            return join.Controls.OfType<Button>().First(b => b.Text == "Join" && b.Top == nameBox.Top);
        }

        [Fact]
        public void JoinLobbyListsRefreshesAndJoins()
        {
            Exec("delete from Tanks.Servers;");
            // Servers columns in order include the name, a password, the Maps flags, MaxPlayers,
            // the wind limit, Gravity and CurrentPlayers last. 'open' has no password and 'locked'
            // is full at 2 of 4 is not the case: it has 2 of 4 players.
            Exec("insert into Tanks.Servers values ('open', '', '', '1111', '8', '0', '50', '', '1');");
            Exec("insert into Tanks.Servers values ('locked', 'sesame', '', '1111', '4', '0', '50', '', '2');");
            Run(() =>
            {
                LogInNew(Unique("join")).Press("btnJoin");
                JoinLobby join = Screen<JoinLobby>();
                TextBox lockedName = join.Controls.OfType<TextBox>().First(t => t.Text == "locked");
                // Ordered from left to right, the locked lobby's row shows "Yes" for its password,
                // "2 / 4" players, and then its name.
                var row = join.Controls.OfType<TextBox>().Where(t => t.Top == lockedName.Top).OrderBy(t => t.Left).Select(t => t.Text);
                Assert.Equal(new[] { "Yes", "2 / 4", "locked" }, row);

                // The list is read when the screen opens, so a row added later appears only after
                // Refresh.
                Exec("insert into Tanks.Servers values ('later', '', '', '1111', '8', '0', '50', '', '1');");
                Assert.DoesNotContain(join.Controls.OfType<TextBox>(), t => t.Text == "later");
                join.Press("btnRefresh");
                Assert.Contains(join.Controls.OfType<TextBox>(), t => t.Text == "later");

                // The password prompt gets "sesame". Joining raises the player count from 2 to 3
                // and sets Login.LobbyName.
                Answer = text => "sesame";
                JoinButtonFor(join, "locked").PerformClick();
                Screen<Lobby>();
                Assert.Equal("locked", Login.LobbyName);
                Assert.Equal("3", Row("select CurrentPlayers from Tanks.Servers where ServerName = 'locked';")[0]);

                // A fresh Menu is shown because the Lobby screen is still open from the join
                // before.
                Login.LobbyName = "";
                new Menu().Show();
                Screen<Menu>().Press("btnJoin");
                join = Screen<JoinLobby>();
                TextBox openName = join.Controls.OfType<TextBox>().First(t => t.Text == "open");
                // Return in a lobby's name box joins it, like its Join button does.
                typeof(JoinLobby).GetMethod("OnKeyDownHandler", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(join, new object[] { openName, new KeyEventArgs(Keys.Return) });
                WaitFor(() => Login.LobbyName == "open");

                Login.LobbyName = "";
                new Menu().Show();
                Screen<Menu>().Press("btnJoin");
                join = Screen<JoinLobby>();
                join.Press("btnBack");
                WaitFor(() => join.IsDisposed);
                Screen<Menu>();
            });
        }

        [Fact]
        public void JoinLobbyAsksPasswordUntilRightOrEmpty_AndRefusesAFullLobby()
        {
            Exec("delete from Tanks.Servers;");
            Exec("insert into Tanks.Servers values ('locked', 'sesame', '', '1111', '4', '0', '50', '', '1');");
            Exec("insert into Tanks.Servers values ('full', '', '', '1111', '2', '0', '50', '', '2');");
            Run(() =>
            {
                LogInNew(Unique("join")).Press("btnJoin");
                JoinLobby join = Screen<JoinLobby>();

                // The first two prompts get "wrong" and the third gets an empty answer. Three
                // prompts show the screen asks again after each wrong password and stops on an
                // empty one, without opening a Lobby.
                int asked = 0;
                Answer = text => ++asked < 3 ? "wrong" : "";
                JoinButtonFor(join, "locked").PerformClick();
                Assert.Equal(3, asked);
                Assert.True(Saw("Incorrect Password!"));
                Assert.False(Application.OpenForms.OfType<Lobby>().Any());

                Answer = text => null;
                // 'full' already has 2 of its 2 players, so joining must be refused and the count
                // stays at 2.
                JoinButtonFor(join, "full").PerformClick();
                Assert.True(Saw("Error, Lobby Is Full"));
                Assert.False(Application.OpenForms.OfType<Lobby>().Any());
                Assert.Equal("2", Row("select CurrentPlayers from Tanks.Servers where ServerName = 'full';")[0]);
            });
        }

        [Fact]
        public void JoinLobbyListsAsManyLobbiesAsItHasRows_RefreshClearsGoneOnes()
        {
            Exec("delete from Tanks.Servers;");
            // The 200 lobbies are more than any screen shows at once; the first must still be
            // listed.
            for (int i = 1; i <= 200; i++)
                Exec("insert into Tanks.Servers values (@0, '', '', '1111', '8', '0', '50', '', '1');", "many" + i);
            Run(() =>
            {
                LogInNew(Unique("join")).Press("btnJoin");
                JoinLobby join = Screen<JoinLobby>();
                Assert.Contains(join.Controls.OfType<TextBox>(), t => t.Text == "many1");

                // After every lobby but many1 is deleted, Refresh must leave one name box and one
                // enabled Join button, so rows from the earlier list no longer show.
                Exec("delete from Tanks.Servers where ServerName <> 'many1';");
                join.Press("btnRefresh");
                Assert.Equal(new[] { "many1" }, join.Controls.OfType<TextBox>().Where(t => t.Text.StartsWith("many")).Select(t => t.Text));
                Assert.Equal(1, join.Controls.OfType<Button>().Count(b => b.Text == "Join" && b.Enabled));
            });
        }

        /// <summary>
        /// Must run inside Run, because it logs in through the screens. The lobby gets 8 places,
        /// wind limit 30 and gravity 50, with players as its count before joining. Setting
        /// Login.LobbyName and opening Lobby directly joins without JoinLobby, and opening it adds
        /// one to the count.
        /// </summary>
        static Lobby EnterLobby(string user, string lobby, string players)
        {
            Exec("insert into Tanks.Servers values (@0, '', '', '1111', '8', '30', '50', '', @1);", lobby, players);
            LogInNew(user);
            Login.LobbyName = lobby;
            return Open(new Lobby());
        }

        [Fact]
        public void LobbyShowsPlayersTogglesReadyAndLeaves()
        {
            Run(() =>
            {
                string user = Unique("pl"), lobby = Unique("room");
                // A second account already joined the lobby through its ConnectedLobby value, so
                // the room shows two players.
                AddUser("mate" + lobby, "x", lobby);
                Lobby room = EnterLobby(user, lobby, "1");
                WaitFor(() => room.Get<TextBox>("User2").Text != "");
                // The two slots may be filled in either order. Ordering by "is the user" puts the
                // other player first, so the check holds either way.
                Assert.Equal(new[] { "mate" + lobby, user }, new[] { "User1", "User2" }.Select(n => room.Get<TextBox>(n).Text).OrderBy(n => n == user));
                Assert.Equal("", room.Get<TextBox>("User3").Text);
                // Entering raised the count from 1 to 2 and recorded the lobby on the user's
                // account.
                Assert.Equal(new[] { "2", lobby }, new[] { Row("select CurrentPlayers from Tanks.Servers where ServerName = @0;", lobby)[0], Row("select ConnectedLobby from Tanks.Users where username = @0;", user)[0] });

                room.Press("btnReady");
                Assert.Equal("Not Ready", room.Get<Button>("btnReady").Text);
                room.Press("btnReady");
                Assert.Equal("Ready", room.Get<Button>("btnReady").Text);

                // Closing asks for confirmation, and "No" must keep the room open.
                Answer = text => "No";
                room.Close();
                Assert.True(room.Visible);
                Answer = text => "Yes";
                room.Press("btnExit");
                Screen<Menu>();
                // Leaving undoes the join: the count drops back to 1 and the account's lobby is
                // cleared.
                Assert.Equal("1", Row("select CurrentPlayers from Tanks.Servers where ServerName = @0;", lobby)[0]);
                Assert.Equal("", Row("select ConnectedLobby from Tanks.Users where username = @0;", user)[0]);
            });
        }

        [Fact]
        public void LeavingTheLastPlaceDeletesTheLobby_AltF4AsksToo()
        {
            Run(() =>
            {
                string lobby = Unique("room");
                // With the count starting at 0, entering makes it 1. Closing the window asks the
                // same question as Exit, and leaving takes the count back to 0, which must delete
                // the lobby row.
                Lobby room = EnterLobby(Unique("pl"), lobby, "0");
                Answer = text => "Yes";
                room.Close();
                Screen<Menu>();
                Assert.True(Saw("Are you sure you would like to exit?"));
                Assert.Null(Row("select * from Tanks.Servers where ServerName = @0;", lobby));
            });
        }

        [Fact]
        public void ControllerColourAndButtonMessagesAreHandled()
        {
            Run(() =>
            {
                string lobby = Unique("room");
                Lobby room = EnterLobby(Unique("pl"), lobby, "0");
                string done = null;
                // A separate MQTT client both sends controller messages and records the replies.
                // The callback keeps only the last message as its topic and text.
                var listener = new uPLibrary.Networking.M2Mqtt.MqttClient(ServerHost);
                listener.MqttMsgPublishReceived += (sender, e) => done = e.Topic + " " + System.Text.Encoding.UTF8.GetString(e.Message);
                listener.Connect(Guid.NewGuid().ToString());
                // Subscribing to btn/0 as well means the listener also hears its own button
                // message, so the wait below is for the done topic specifically.
                listener.Subscribe(new[] { "assignments/MAC/Tanks/done/0", "assignments/MAC/Tanks/btn/0" }, new byte[] { 0, 0 });

                // "128128000" splits into 128, 128 and 0, which is Color.Olive, so the room must
                // take that colour.
                listener.Publish("assignments/MAC/Tanks/prev/0", System.Text.Encoding.UTF8.GetBytes("128128000"), 0, false);
                WaitFor(() => room.BackColor.ToArgb() == Color.Olive.ToArgb());

                // The map is given before the button press: a first value of 2, 198 heights of 60,
                // and no wind.
                Exec("update Tanks.Servers set MapCode = @0, CurrentWindSpeed = '0' where ServerName = @1;", "2 " + string.Join(" ", Enumerable.Repeat("60", 198)), lobby);
                listener.Publish("assignments/MAC/Tanks/btn/0", System.Text.Encoding.UTF8.GetBytes("0"), 0, false);
                // The lobby answers the button on done/0 with "bleh", then opens the game and
                // hides itself.
                WaitFor(() => done == "assignments/MAC/Tanks/done/0 bleh");
                Screen<Projectile_Motion.Main>();
                Assert.False(room.Visible);
            });
        }

        [Fact]
        public void GoOpensTheMapAndLaunchFliesUntilGround_ClosingLeavesTheLobby()
        {
            Run(() =>
            {
                string user = Unique("pl"), lobby = Unique("room");
                Lobby room = EnterLobby(user, lobby, "0");
                // The first value is 1 and every height is 80, with no wind and gravity 50.
                Exec("update Tanks.Servers set MapCode = @0, CurrentWindSpeed = '0', Gravity = '50' where ServerName = @1;", "1 " + string.Join(" ", Enumerable.Repeat("80", 198)), lobby);
                room.Controls.OfType<Button>().First(b => b.Text == "Go").PerformClick();
                var game = Screen<Projectile_Motion.Main>();
                Assert.False(room.Visible);
                // Starting the game does not change the player count.
                Assert.Equal("1", Row("select CurrentPlayers from Tanks.Servers where ServerName = @0;", lobby)[0]);

                // The grid is indexed [x, y] with 200 columns and 100 rows, y growing downward.
                // With height 80, column 50 holds 5 at row 79 and 2 at row 80, while column 0, row
                // 50 is empty.
                var map = (int[,])typeof(Projectile_Motion.Main).GetField("mapArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                Assert.Equal(5, map[50, 79]);
                Assert.Equal(2, map[50, 80]);
                Assert.Equal(0, map[0, 50]);

                game.Get<HScrollBar>("hScrAngle").Value = 45;
                game.Get<HScrollBar>("hScrIntVel").Value = 20;
                // Firing at 45 degrees and speed 20 starts the General timer, which runs the
                // flight until it stops itself.
                game.Press("btnFire");
                var timer = (System.Windows.Forms.Timer)typeof(Projectile_Motion.Main).GetField("General", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                Assert.True(timer.Enabled);
                WaitFor(() => !timer.Enabled, 60);
                // Cells set to 6 are the shell's path. It must climb above row 60, get past column
                // 40 and never reach the ground at row 80.
                var trail = Enumerable.Range(0, 200).SelectMany(x => Enumerable.Range(0, 100).Where(y => map[x, y] == 6).Select(y => new Point(x, y))).ToList();
                Assert.Contains(trail, p => p.Y < 60);
                Assert.True(trail.Max(p => p.X) > 40);
                Assert.All(trail, p => Assert.True(p.Y < 80));

                // Confirming the close returns to the Menu and takes the count from 1 to 0, which
                // deletes the lobby.
                Answer = text => "Yes";
                game.Close();
                Screen<Menu>().Press("btnCreate");
                Assert.Null(Row("select * from Tanks.Servers where ServerName = @0;", lobby));

                // A new lobby, with its default name taken from the username, must list the same
                // user in the first slot.
                Screen<CreateLobby>().Press("btnCreate");
                Lobby next = Screen<Lobby>();
                WaitFor(() => next.Get<TextBox>("User1").Text == user);
            });
        }

        [Fact]
        public void AShellFallingPastTheLastRowStops()
        {
            Run(() =>
            {
                string lobby = Unique("room");
                Lobby room = EnterLobby(Unique("pl"), lobby, "0");
                // Every height is 97, near the bottom of the 100 rows. A steep shot at 80 degrees
                // and speed 30 must still end with the timer stopped within 60 seconds.
                Exec("update Tanks.Servers set MapCode = @0, CurrentWindSpeed = '0', Gravity = '50' where ServerName = @1;", "1 " + string.Join(" ", Enumerable.Repeat("97", 198)), lobby);
                room.Controls.OfType<Button>().First(b => b.Text == "Go").PerformClick();
                var game = Screen<Projectile_Motion.Main>();
                game.Get<HScrollBar>("hScrAngle").Value = 80;
                game.Get<HScrollBar>("hScrIntVel").Value = 30;
                game.Press("btnFire");
                var timer = (System.Windows.Forms.Timer)typeof(Projectile_Motion.Main).GetField("General", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
                WaitFor(() => !timer.Enabled, 60);
            });
        }
    }
}
