using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using MySql.Data.Types;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;


namespace Lines
{
    /// <summary>
    /// joins the lobby, shows the players in it and lets the player get ready or leave
    /// </summary>
    public partial class Lobby : Form
    {
        string conStr;
        private bool Ready = false;
        private int players = 0;
        /// <summary>
        /// Eight slots, one per User text box, replaced whole by the MQTT handler.
        /// </summary>
        private static string[] playerList = new string[8];
        /// <summary>
        /// Written on the MQTT receive thread and read by the timer on the UI thread, which does
        /// all control updates.
        /// </summary>
        private static bool Refresh = false;
        /// <summary>
        /// These are computed once, when the type is first used, so Lobby_Load rebuilds them for
        /// the lobby joined now.
        /// </summary>
        private static string LobbyTopicRefresh = "Tanks/" + Login.LobbyName + "/Refresh";
        private static string LobbyTopicConnect = "Tanks/" + Login.LobbyName + "/Connect";
        private static string LobbyTopicDisconnect = "Tanks/" + Login.LobbyName + "/Disconnect";
        /// <summary>
        /// This form's own broker connection, separate from Program.client. It is connected in
        /// Lobby_Load and disconnected in DisconnectFromLobby.
        /// </summary>
        MqttClient client = new MqttClient(Program.serverIP);

        public Lobby() { InitializeComponent(); }

        private void Lobby_Load(object sender, EventArgs e)
        {
            LobbyTopicRefresh = "Tanks/" + Login.LobbyName + "/Refresh";
            LobbyTopicConnect = "Tanks/" + Login.LobbyName + "/Connect";
            LobbyTopicDisconnect = "Tanks/" + Login.LobbyName + "/Disconnect";

            //used for connecting to the database
            string server = Program.serverIP;
            string user = "YOUR_DB_USER";
            string database = "Tanks";
            string port = "3306";
            string password = "YOUR_DB_PASSWORD";
            conStr = "server=" + server + ";user=" + user + ";database=" + database + ";port=" + port + ";password=" + password + ";";

            //sets the border and screen size of the form
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;

            // Login.RGB is nine digits, three per channel, so "045200010" gives 45, 200, 10. Fewer
            // than nine characters, a non-digit, or a channel above 255 throws.
            BackColor = Color.FromArgb(int.Parse(Login.RGB[0].ToString() + Login.RGB[1].ToString() + Login.RGB[2].ToString()),
                                       int.Parse(Login.RGB[3].ToString() + Login.RGB[4].ToString() + Login.RGB[5].ToString()),
                                       int.Parse(Login.RGB[6].ToString() + Login.RGB[7].ToString() + Login.RGB[8].ToString()));

            //sets it in the database that you are in a lobby and adds yourself to the number of players in the lobby
            using (MySqlConnection conn = new MySqlConnection(conStr))
            {
                // Marks the user as in this lobby; DisconnectFromLobby clears it.
                string query = "update Tanks.Users set ConnectedLobby = @lobby where username = @username;";
                MySqlCommand command = new MySqlCommand(query, conn);
                command.Parameters.AddWithValue("@lobby", Login.LobbyName);
                command.Parameters.AddWithValue("@username", Login.username);
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();

                query = "select * from Tanks.Servers where serverName = @lobby;";
                command = new MySqlCommand(query, conn);
                command.Parameters.AddWithValue("@lobby", Login.LobbyName);
                conn.Open();
                MySqlDataReader dR = command.ExecuteReader();
                while (dR.Read())
                {
                    if (dR.HasRows)
                    {
                        // players ends with the count from the last matching row, or keeps its old
                        // value if no row matches.
                        players = int.Parse(dR["CurrentPlayers"].ToString());
                    }
                }
                dR.Close();
                conn.Close();

                players++;

                //the count is raised in the database itself, so players joining at once are all counted
                query = "update Tanks.Servers set CurrentPlayers = CurrentPlayers + 1 where serverName = @lobby;";
                command = new MySqlCommand(query, conn);
                command.Parameters.AddWithValue("@lobby", Login.LobbyName);
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }

            //textboxes
            UserTitle.ReadOnly = true;
            UserTitle.Text = "Username";
            User1.ReadOnly = true;
            User2.ReadOnly = true;
            User3.ReadOnly = true;
            User4.ReadOnly = true;
            User5.ReadOnly = true;
            User6.ReadOnly = true;
            User7.ReadOnly = true;
            User8.ReadOnly = true;

            //connect/disconnect buttons
            btnExit.Height = Height / 8;
            btnExit.Width = Width / 6;
            btnExit.Left = 0;
            btnExit.Top = (Height - btnExit.Height);
            btnExit.Text = "Leave";
            btnExit.Font = new Font("Comic Sans MS", Width / 50);

            btnReady.Height = Height / 8;
            btnReady.Width = Width / 6;
            btnReady.Left = Width - btnReady.Width;
            btnReady.Top = (Height - btnReady.Height);
            btnReady.Font = new Font("Comic Sans MS", Width / 50);
            btnReady.Text = "Ready";
            btnReady.ForeColor = Color.LimeGreen;
            Ready = false;

            //connecting to the mqtt broker
            client.Connect(Guid.NewGuid().ToString());
            client.MqttMsgPublishReceived += client_MqttMsgPublishReceived;
            // The subscriptions are in place before the request below, so a list published on the
            // Refresh topic right after it is received.
            client.Subscribe(new string[] { LobbyTopicConnect, LobbyTopicDisconnect, LobbyTopicRefresh }, new byte[] { uPLibrary.Networking.M2Mqtt.Messages.MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, uPLibrary.Networking.M2Mqtt.Messages.MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, uPLibrary.Networking.M2Mqtt.Messages.MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE });

            client.Publish("Tanks/ReturnPlayerList", Encoding.UTF8.GetBytes(Login.LobbyName), uPLibrary.Networking.M2Mqtt.Messages.MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);

            Topics[0] = "assignments/MAC/Tanks/btn/0";
            Topics[1] = "assignments/MAC/Tanks/prev/0";

            Qos[0] = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;
            Qos[1] = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;

            // The button topics go through the shared Program.client, not this form's client.
            Program.client.Subscribe(Topics, Qos);
            Program.client.MqttMsgPublishReceived += recieveMessage;
            Disposed += delegate { Program.client.MqttMsgPublishReceived -= recieveMessage; }; //a closed lobby takes no more messages

            txtBox.Add("txtBox0", new TextBox());
            txtBox["txtBox0"].Top = 0;
            txtBox["txtBox0"].Left = 0;
            txtBox["txtBox0"].Width = Width / 10 * 8;
            txtBox["txtBox0"].Font = new Font("Comic Sans MS", 10);
            txtBox["txtBox0"].ReadOnly = true;
            Controls.Add(txtBox["txtBox0"]);

            btnGo.Add("btnGo", new Button());
            btnGo["btnGo"].Top = 0;
            btnGo["btnGo"].Left = Width / 10 * 8;
            btnGo["btnGo"].Width = Width / 5;
            btnGo["btnGo"].Height = txtBox["txtBox0"].Height;
            btnGo["btnGo"].Font = new Font("Comic Sans MS", 10);
            btnGo["btnGo"].Name = "0";
            btnGo["btnGo"].Click += button_click_Go;
            btnGo["btnGo"].Text = "Go";
            Controls.Add(btnGo["btnGo"]);
        }

        /// <summary>
        /// Runs on the MQTT receive thread, so it only stores the list and sets the flag; the timer
        /// touches the controls.
        /// </summary>
        private static void client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            if (e.Topic == LobbyTopicRefresh)
            {
                // Split() with no arguments splits on whitespace. The message needs at least eight
                // entries, with ";" for an empty slot. For example, "p1 p2 ; ; ; ; ; ;" fills
                // User1 and User2 and blanks the rest. Fewer entries make the timer's indexing
                // throw.
                playerList = (Encoding.UTF8.GetString(e.Message).Split());
                Refresh = true; //set once the list is in place
            }
        }

        private void tmrPlayerListRefresh_Tick(object sender, EventArgs e)
        {
            if (go) //Go was pressed: start the game for this lobby
            {
                go = false;
                tmrPlayerListRefresh.Stop(); //the hidden lobby leaves the player list to the next lobby
                new Projectile_Motion.Main().Show();
                Hide();
            }
            // This still runs in the same tick after a Go, so a pending list is shown even on the
            // hidden form.
            if (Refresh)
            {
                Refresh = false;
                // ";" marks an empty slot and blanks its box.
                if (playerList[0]!= ";")
                {
                    User1.Text = playerList[0];
                }
                else
                {
                    User1.Text = "";
                }
                if (playerList[1] != ";")
                {
                    User2.Text = playerList[1];
                }
                else
                {
                    User2.Text = "";
                }
                if (playerList[2] != ";")
                {
                    User3.Text = playerList[2];
                }
                else
                {
                    User3.Text = "";
                }
                if (playerList[3] != ";")
                {
                    User4.Text = playerList[3];
                }
                else
                {
                    User4.Text = "";
                }
                if (playerList[4] != ";")
                {
                    User5.Text = playerList[4];
                }
                else
                {
                    User5.Text = "";
                }
                if (playerList[5] != ";")
                {
                    User6.Text = playerList[5];
                }
                else
                {
                    User6.Text = "";
                }
                if (playerList[6] != ";")
                {
                    User7.Text = playerList[6];
                }
                else
                {
                    User7.Text = "";
                }
                if (playerList[7] != ";")
                {
                    User8.Text = playerList[7];
                }
                else
                {
                    User8.Text = "";
                }
            }
        }

        //if you click the exit button you will be asked if you would like to leave
        //if you and click yes you will be sent to the main menu
        //if you and click no okay dont do anything
        private void btnExit_Click(object sender, EventArgs e)
        {
            DialogResult exit = MessageBox.Show("Are you sure you would like to exit?", ("Tanks: " + Login.LobbyName), MessageBoxButtons.YesNo);
            if (exit == DialogResult.Yes)
            {
                DisconnectFromLobby();
            }
        }


        /// <summary>
        /// Only toggles the local flag and the button; nothing is sent to the database or broker
        /// here.
        /// </summary>
        private void btnReady_Click(object sender, EventArgs e)
        {
            if (Ready)
            {
                Ready = false;
                btnReady.Text = "Ready";
                btnReady.ForeColor = Color.LimeGreen;
            }
            else
            {
                Ready = true;
                btnReady.Text = "Not Ready";
                btnReady.ForeColor = Color.Red;
            }
        }


        //when the player disconnects using altF4 the program will first ask if you would like to disconnect
        public void DisconnectFromLobbyAltF4(Object sender, CancelEventArgs e)
        {
            // The prompt only appears while a lobby name is set; answering No cancels the close.
            if(Login.LobbyName != "")
            {
                var result = MessageBox.Show("Are you sure you would like to exit?", "Tanks: " + Login.LobbyName, MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    DisconnectFromLobby();
                }
                else if (result == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
            

        }//end of DisconnectFromLobbyAltF4


        //when the player disconnects it will take them to the menu and delete the lobby if the lobby has no more players in it
        public void DisconnectFromLobby()
        {
            // Leaves the lobby in the database, drops this form's broker connection and returns to
            // Menu.
            Ready = false;
            using (MySqlConnection conn = new MySqlConnection(conStr))
            {
                //gets how many players are currently in the lobby
                string query = "select * from Tanks.Servers where serverName = @lobby;";
                MySqlCommand command = new MySqlCommand(query, conn);
                command.Parameters.AddWithValue("@lobby", Login.LobbyName);
                conn.Open();
                MySqlDataReader dR = command.ExecuteReader();
                while (dR.Read())
                {
                    if (dR.HasRows)
                    {
                        players = int.Parse(dR["CurrentPlayers"].ToString());
                    }
                }
                dR.Close();
                conn.Close();

                players--; //less one due to you leaving
                //lowers the number of players in the lobby in the database itself, so players leaving at once are all counted
                query = "update Tanks.Servers set CurrentPlayers = CurrentPlayers - 1 where serverName = @lobby;";
                command = new MySqlCommand(query, conn);
                command.Parameters.AddWithValue("@lobby", Login.LobbyName);
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();

                //deletes any servers that have been left and have 0 people in it
                query = "delete from Tanks.Servers where CurrentPlayers = '0';";
                command = new MySqlCommand(query, conn);
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();

                //says that you are not connected to a lobby in the database
                query = "update Tanks.Users set ConnectedLobby = '' where username = @username;";
                command = new MySqlCommand(query, conn);
                command.Parameters.AddWithValue("@username", Login.username);
                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
            client.Unsubscribe(new string[] { LobbyTopicConnect, LobbyTopicDisconnect });
            client.Disconnect(); //the lobby's own connection ends with the lobby
            // Cleared before Close so that DisconnectFromLobbyAltF4, which skips its prompt for an
            // empty name, does not ask again when the form closes.
            Login.LobbyName = "";
            Menu mainMenu = new Menu();
            mainMenu.Show();
            this.Close();
        }//end of DisconnectFromLobby
    }//end of Lobby
}//end of namespace
