/*
 * Runs the screen where a player sets up a new game lobby. On load it builds the database
 * connection string, makes the form borderless and maximized, and places and sizes each control as
 * a fraction of the form's width and height. It also sets the scroll bar ranges and picks
 * background and text colours from the player's stored colour. A timer keeps the three scroll bar
 * labels showing their current values, and check box handlers track the password and map choices.
 * Create looks for an existing lobby of that name in Tanks.Servers, inserts the new row, announces
 * the name over MQTT and opens the Lobby form, while Back returns to Menu.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace Lines
{
    public partial class CreateLobby : Form
    {
        /// <summary>
        /// Set in CreateLobby_Load and read by both connections in btnCreate_Click, so Load must
        /// run before Create. Being static, it is shared by every instance and holds whatever the
        /// latest Load built.
        /// </summary>
        private static string conStr;
        public CreateLobby()
        {
            InitializeComponent();
        }

        //properties
        private bool PasswordChecked = false;
        //map selector
        private bool DesertChecked = true;
        /// <summary>
        /// Each map flag starts true and flips on every CheckedChanged of its box. btnCreate_Click
        /// builds the map string from the boxes' Checked values, not from these flags.
        /// </summary>
        private bool PlainsChecked = true;
        private bool SnowChecked = true;
        private bool SwampChecked = true;

        private void CreateLobby_Load(object sender, EventArgs e)
        {
            string server = Program.serverIP;
            string uid = "<db-user>";
            string database = "Tanks";
            string port = "3306";
            string password = "<db-password>";
            // MySQL connection string of semicolon-separated key=value pairs, pointed at the Tanks
            // database on the host in Program.serverIP, port 3306.
            conStr = "server=" + server + ";user=" + uid + ";database=" + database + ";port=" + port + ";password=" + password + ";";

            // Border removal and maximizing come first because every size and position below is
            // derived from the form's Width and Height.
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;

            //formatting
            lblCreate.Font = new Font("Comic Sans MS", (Width / 30), FontStyle.Underline);
            // Centres the title: half the form width minus half the label width. For example, a
            // 1920-wide form and a 400-wide label give Left = 960 - 200 = 760. The label is
            // AutoSize, so its Width already reflects the new font.
            lblCreate.Left = (Width / 2) - (lblCreate.Width / 2);
            lblCreate.Top = (Height / 8);

            txtLobbyName.Font = new Font("Comic Sans MS", (Width / 60));
            txtLobbyPswd.Font = new Font("Comic Sans MS", (Width / 60));
            // The password box stays disabled until the Password box is ticked, matching
            // PasswordChecked starting false.
            txtLobbyPswd.Enabled = false;
            txtLobbyName.Width = Width / 4;
            txtLobbyPswd.Width = Width / 4;
            // The left column is centred on the quarter-width line. Right-hand controls use the
            // three-quarter line instead.
            txtLobbyName.Left = (Width / 4) - (txtLobbyName.Width / 2);
            txtLobbyPswd.Left = (Width / 4) - (txtLobbyPswd.Width / 2);
            // Integer division first. With Height 1080, 1080/8 = 135, so the name box sits at 405
            // and the password box at 540.
            txtLobbyName.Top = (Height / 8) * 3;
            txtLobbyPswd.Top = (Height / 8) * 4;

            lblMaps.Font = new Font("Comic Sans MS", (Width / 50), FontStyle.Underline);
            lblMaps.Top = (Height / 4);
            lblMaps.Left = (Width / 4) * 3 - (lblMaps.Width / 2);
            lblConnect.Font = new Font("Comic Sans MS", (Width / 50), FontStyle.Underline);
            lblConnect.Top = (Height / 4);
            lblConnect.Left = (Width / 4) - (lblConnect.Width / 2);

            CheckBoxPassword.Font = new Font("Comic Sans MS", (Width / 80));
            CheckBoxPassword.Left = (Width / 4) - (txtLobbyName.Width / 2);
            // Puts the Password check box directly above the password text box.
            CheckBoxPassword.Top = txtLobbyPswd.Top - CheckBoxPassword.Height;

            lblLobbyName.Font = new Font("Comic Sans MS", (Width / 80));
            lblLobbyName.Top = txtLobbyName.Top - lblLobbyName.Height;
            lblLobbyName.Left = txtLobbyName.Left;

            CheckBoxDesert.Font = new Font("Comic Sans MS", (Width / 80));
            // All four maps start ticked, so a new lobby offers every map unless the player
            // unticks some.
            CheckBoxDesert.Checked = true;
            CheckBoxDesert.Left = ((Width / 4) * 3) - (CheckBoxDesert.Width);
            CheckBoxDesert.Top = ((Height / 16) * 5);
            // Removing the map boxes from the tab order leaves tabbing to the text fields and
            // buttons.
            CheckBoxDesert.TabStop = false;

            CheckBoxPlains.Font = new Font("Comic Sans MS", (Width / 80));
            CheckBoxPlains.Checked = true;
            // Uses the Desert box's width so all four map boxes share one left edge.
            CheckBoxPlains.Left = ((Width / 4) * 3) - (CheckBoxDesert.Width);
            CheckBoxPlains.Top = ((Height / 16) * 6);
            CheckBoxPlains.TabStop = false;

            CheckBoxSnow.Font = new Font("Comic Sans MS", (Width / 80));
            CheckBoxSnow.Checked = true;
            CheckBoxSnow.Left = ((Width / 4) * 3) - (CheckBoxDesert.Width);
            CheckBoxSnow.Top = ((Height / 16) * 7);
            CheckBoxSnow.TabStop = false;

            CheckBoxSwamp.Font = new Font("Comic Sans MS", (Width / 80));
            CheckBoxSwamp.Checked = true;
            CheckBoxSwamp.Left = ((Width / 4) * 3) - (CheckBoxDesert.Width);
            CheckBoxSwamp.Top = ((Height / 16) * 8);
            CheckBoxSwamp.TabStop = false;

            // The lobby name defaults to the logged-in player's username.
            txtLobbyName.Text = Login.username;
            lblWindSpeed.Font = new Font("Comic Sans MS", (Width / 80));
            lblWindSpeed.Top = ((Height / 32) * 19);
            lblWindSpeed.Left = ((Width / 4) * 3) - (txtLobbyName.Width / 2);

            lblPlayers.Font = new Font("Comic Sans MS", (Width / 80));
            lblPlayers.Top = ((Height / 32) * 19);
            lblPlayers.Left = (Width / 4) - (txtLobbyName.Width / 2);

            lblGravity.Font = new Font("Comic Sans MS", (Width / 80));
            lblGravity.Top = ((Height / 32) * 23);
            lblGravity.Left = ((Width / 4) * 3) - (txtLobbyName.Width / 2);

            btnBack.Font = new Font("Comic Sans MS", (Width / 50));
            btnBack.Width = Width / 6;
            btnBack.Height = Height / 8;
            btnBack.Left = 0;
            btnBack.Top = Height - btnBack.Height;
            btnCreate.Font = new Font("Comic Sans MS", (Width / 50));
            btnCreate.Width = Width / 6;
            btnCreate.Height = Height / 8;
            btnCreate.Left = Width - btnCreate.Width;
            btnCreate.Top = Height - btnCreate.Height;

            ScrPlayers.Width = Width / 4;
            ScrPlayers.Left = (Width / 4) - (ScrPlayers.Width / 2);
            ScrPlayers.Top = lblPlayers.Top + lblPlayers.Height;
            ScrPlayers.Height = txtLobbyName.Height;
            // An HScrollBar can only reach Maximum - LargeChange + 1 by user input, so 9 - 2 + 1
            // gives a player range of 2 to 8, defaulting to 8.
            ScrPlayers.Maximum = 9;
            ScrPlayers.Minimum = 2;
            ScrPlayers.LargeChange = 2;
            ScrPlayers.SmallChange = 1;
            ScrPlayers.Value = 8;
            ScrWindSpeed.Width = Width / 4;
            ScrWindSpeed.Left = ((Width / 4)*3) - (ScrWindSpeed.Width / 2);
            ScrWindSpeed.Top = lblPlayers.Top + lblPlayers.Height;
            ScrWindSpeed.Height = txtLobbyName.Height;
            // Likewise 129 - 30 + 1 = 100, so wind speed runs from 0 to 100 and starts at 50.
            ScrWindSpeed.Maximum = 129;
            ScrWindSpeed.Minimum = 0;
            ScrWindSpeed.LargeChange = 30;
            ScrWindSpeed.SmallChange = 1;
            ScrWindSpeed.Value = 50;
            ScrBarGravity.Width = Width / 4;
            ScrBarGravity.Left = ((Width / 4) * 3) - (ScrBarGravity.Width / 2);
            ScrBarGravity.Top = lblGravity.Top + lblGravity.Height;
            ScrBarGravity.Height = txtLobbyName.Height;
            ScrBarGravity.Maximum = 129;
            // Gravity runs from 10 to 100 (129 - 30 + 1) and starts at 50.
            ScrBarGravity.Minimum = 10;
            ScrBarGravity.LargeChange = 30;
            ScrBarGravity.SmallChange = 1;
            ScrBarGravity.Value = 50;

            // Login.RGB is read as nine digits, three per channel. For example, "255128000" gives
            // red 255, green 128 and blue 0.
            BackColor = Color.FromArgb(int.Parse(Login.RGB[0].ToString() + Login.RGB[1].ToString() + Login.RGB[2].ToString()), int.Parse(Login.RGB[3].ToString() + Login.RGB[4].ToString() + Login.RGB[5].ToString()), int.Parse(Login.RGB[6].ToString() + Login.RGB[7].ToString() + Login.RGB[8].ToString()));

            //Set Label Colour based on backgroound colour
            if ((int.Parse(Login.RGB[3].ToString() + Login.RGB[4].ToString() + Login.RGB[5].ToString()) < 120))//Green Inten i.e. how light it is
            {
                // Only the green digits decide text colour. Green below 120 (for example 060)
                // gives white text; 120 or more gives black.
                lblConnect.ForeColor = Color.White;
                lblCreate.ForeColor = Color.White;
                lblLobbyName.ForeColor = Color.White;
                lblMaps.ForeColor = Color.White;
                lblPlayers.ForeColor = Color.White;
                lblWindSpeed.ForeColor = Color.White;
                lblGravity.ForeColor = Color.White;
                CheckBoxDesert.ForeColor = Color.White;
                CheckBoxPlains.ForeColor = Color.White;
                CheckBoxSnow.ForeColor = Color.White;
                CheckBoxSwamp.ForeColor = Color.White;
                CheckBoxPassword.ForeColor = Color.White;
            }
            else
            {
                lblConnect.ForeColor = Color.Black;
                lblCreate.ForeColor = Color.Black;
                lblLobbyName.ForeColor = Color.Black;
                lblMaps.ForeColor = Color.Black;
                lblPlayers.ForeColor = Color.Black;
                lblWindSpeed.ForeColor = Color.Black;
                lblGravity.ForeColor = Color.Black;
                CheckBoxDesert.ForeColor = Color.Black;
                CheckBoxPlains.ForeColor = Color.Black;
                CheckBoxSnow.ForeColor = Color.Black;
                CheckBoxSwamp.ForeColor = Color.Black;
                CheckBoxPassword.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Flips PasswordChecked and the password box's Enabled together. btnCreate_Click sends an
        /// empty password while the flag is false.
        /// </summary>
        private void CheckBoxPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (PasswordChecked)
            {
                PasswordChecked = false;
                txtLobbyPswd.Enabled = false;
            }
            else
            {
                PasswordChecked = true;
                txtLobbyPswd.Enabled = true;
            }
        }

        /// <summary>
        /// The Plains, Snow and Swamp handlers below work the same way as this one for their own
        /// flags.
        /// </summary>
        private void CheckBoxDesert_CheckedChanged(object sender, EventArgs e)
        {
            if (DesertChecked)
            {
                DesertChecked = false;
            }
            else
            {
                DesertChecked = true;
            }
        }

        private void CheckBoxPlains_CheckedChanged(object sender, EventArgs e)
        {
            if (PlainsChecked)
            {
                PlainsChecked = false;
            }
            else
            {
                PlainsChecked = true;
            }
        }

        private void CheckBoxSnow_CheckedChanged(object sender, EventArgs e)
        {
            if (SnowChecked)
            {
                SnowChecked = false;
            }
            else
            {
                SnowChecked = true;
            }
        }

        private void CheckBoxSwamp_CheckedChanged(object sender, EventArgs e)
        {
            if (SwampChecked)
            {
                SwampChecked = false;
            }
            else
            {
                SwampChecked = true;
            }
        }

        /// <summary>
        /// Opens a fresh Menu before closing this form, so one window stays on screen.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            Menu M = new Menu();
            M.Show();
            Close();
        }

        /// <summary>
        /// The designer enables tmrScrBars with a 1 ms interval, so the labels follow the scroll
        /// bars by polling rather than through scroll events.
        /// </summary>
        private void tmrScrBars_Tick(object sender, EventArgs e)
        {
            lblPlayers.Text = "Max Players: " + ScrPlayers.Value.ToString();
            lblWindSpeed.Text = "Max Wind Speed: " + ScrWindSpeed.Value.ToString();
            lblGravity.Text = "Gravity: " + ScrBarGravity.Value.ToString();
        }

        /// <summary>
        /// Runs two database steps in order: a name lookup, then an insert only if no row matched.
        /// After a successful insert it publishes the name and switches to Lobby.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            string maps = "";

            bool lobbyNameFree = true;
            //check to see if lobby with that name already exists
            using (MySqlConnection con = new MySqlConnection(conStr))
            {
                // The name goes in as a parameter, so it is sent as a value and not spliced into
                // the SQL. An empty name is looked up like any other.
                string stm = "select * from Tanks.Servers where serverName = @serverName;";
                MySqlCommand cmd = new MySqlCommand(stm, con);
                cmd.Parameters.AddWithValue("@serverName", txtLobbyName.Text);
                con.Open();
                MySqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    // Inside the Read loop a row has already been read, so any matching row marks
                    // the name as taken.
                    if (dr.HasRows)
                    {
                        lobbyNameFree = false;
                    }
                }
                con.Close();
            }

            if (lobbyNameFree == true)
            {
                // Builds a four-character flag string in Desert, Plains, Snow, Swamp order.
                // Ticking only Desert and Snow gives "1010".
                if (CheckBoxDesert.Checked == true)
                {
                    maps = maps + "1";
                }
                else
                {
                    maps = maps + "0";
                }
                if (CheckBoxPlains.Checked == true)
                {
                    maps = maps + "1";
                }
                else
                {
                    maps = maps + "0";
                }
                if (CheckBoxSnow.Checked == true)
                {
                    maps = maps + "1";
                }
                else
                {
                    maps = maps + "0";
                }
                if (CheckBoxSwamp.Checked == true)
                {
                    maps = maps + "1";
                }
                else
                {
                    maps = maps + "0";
                }
                using (MySqlConnection con = new MySqlConnection(conStr))
                {
                    // A positional insert into Tanks.Servers with nine values. Two columns get
                    // empty strings and the last gets '0'.
                    string stm = "insert into Tanks.Servers values (@serverName, @password, '', @maps, @players, @windSpeed, @gravity, '', '0');";
                    MySqlCommand cmd = new MySqlCommand(stm, con);
                    cmd.Parameters.AddWithValue("@serverName", txtLobbyName.Text);
                    cmd.Parameters.AddWithValue("@password", PasswordChecked ? txtLobbyPswd.Text : ""); //no password unless it is ticked
                    cmd.Parameters.AddWithValue("@maps", maps);
                    // The scroll bar values are stored as their decimal text, such as "8", "50"
                    // and "50".
                    cmd.Parameters.AddWithValue("@players", ScrPlayers.Value.ToString());
                    cmd.Parameters.AddWithValue("@windSpeed", ScrWindSpeed.Value.ToString());
                    cmd.Parameters.AddWithValue("@gravity", ScrBarGravity.Value.ToString());
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();
                    // Recorded in the static Login.LobbyName before the MQTT message, which sends
                    // that same value.
                    Login.LobbyName = txtLobbyName.Text;
                    
                    // A short-lived MQTT client with a random GUID as its client id. It connects
                    // to the same host as the database, publishes once and disconnects.
                    MqttClient MyMqtt = new MqttClient(Program.serverIP);
                    MyMqtt.Connect(Guid.NewGuid().ToString());
                    // Sends the lobby name as UTF-8 on Tanks/MapRequest with exactly-once delivery
                    // and no retained copy.
                    MyMqtt.Publish("Tanks/MapRequest", Encoding.UTF8.GetBytes(Login.LobbyName), MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);
                    MyMqtt.Disconnect();

                    // Lobby opens only after the insert and publish succeed. An exception in
                    // either step leaves this form open.
                    Lobby L = new Lobby();
                    L.Show();
                    Close();
                }
            }
            else
            {
                // Nothing is inserted in this case, and the form stays open so the name can be
                // changed.
                MessageBox.Show("Error, lobby already exists with that name");
            }
        }
    }
}
