/*
 * Shows the lobbies in the Tanks.Servers table as a full-screen grid of read-only text rows, one
 * row per lobby, each row with a Join button. The load handler sizes the window, builds the
 * connection string and creates as many rows as fit above the bottom buttons, then calls
 * RefreshDB. RefreshDB rereads the whole table into four parallel arrays and writes them into the
 * rows. Clicking Join, or pressing Enter in a row's box, rereads the table, asks for the password
 * when the lobby has one and checks that it is not full. It then stores the lobby name in
 * Login.LobbyName and swaps this form for a Lobby form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Microsoft.VisualBasic;

namespace Lines
{
    public partial class JoinLobby : Form
    {

        /// <summary>
        /// Set in JoinLobby_Load and read by every RefreshDB call, so RefreshDB must not run before
        /// the load handler.
        /// </summary>
        string conStr;
        /// <summary>
        /// Counts the header row plus each lobby row made in the load handler; RefreshDB treats
        /// lines - 1 as the number of rows it can fill.
        /// </summary>
        private int lines = 1;
        /// <summary>
        /// Keyed "txtBox" + n: for a row starting at n (3, 6, 9, ...), n is the password column,
        /// n+1 the name and n+2 the player count; keys 0, 1 and 2 are the header row in the same
        /// columns.
        /// </summary>
        private Dictionary<string, TextBox> txtBox = new Dictionary<string, TextBox>();
        /// <summary>
        /// Keyed "btnJoin" + n with the same n as the row's password box, and each button's Name
        /// also holds n so OnClickJoin can find its lobby.
        /// </summary>
        private Dictionary<string, Button> btnJoin = new Dictionary<string, Button>();
        /// <summary>
        /// Parallel arrays in which index j holds one lobby's fields; row n shows index n / 3 - 1.
        /// </summary>
        string[] ServerNames = new string[0];
        string[] ServerPasswords = new string[0];
        string[] ServerMaxPlayers = new string[0];
        string[] ServerCurrentPlayers = new string[0];

        //creates the form
        public JoinLobby() { InitializeComponent(); }


        //calls once everything is finished in the form
        private void JoinLobby_Load(object sender, EventArgs e)
        {
            //sets the riszedness and border of the form
            FormBorderStyle = FormBorderStyle.None;
            // Maximizing before the buttons are sized makes Width and Height below the screen
            // size; for a width of 1920 each button is 320 wide and its font size is 1920 / 50 =
            // 38.
            WindowState = FormWindowState.Maximized;

            //makes the buttons have the correct width height top and left and text and their font
            btnBack.Width = Width / 6;
            btnBack.Height = Height / 8;
            // Back sits in the bottom-left corner and Refresh in the bottom-right one.
            btnBack.Top = (Height - btnBack.Height);
            btnBack.Left = 0;
            btnBack.Text = "Back";
            btnBack.Font = new Font("Comic Sans MS", Width / 50);

            btnRefresh.Width = Width / 6;
            btnRefresh.Height = Height / 8;
            btnRefresh.Top = (Height - btnRefresh.Height);
            btnRefresh.Left = Width - btnRefresh.Width - 0;
            btnRefresh.Text = "Refresh";
            btnRefresh.Font = new Font("Comic Sans MS", Width / 50);
            //builds the connection string for the database
            string server = Program.serverIP;
            string user = "YOUR_DB_USER";
            string database = "Tanks";
            string port = "3306";
            string password = "YOUR_DB_PASSWORD";
            // The parts are joined into one key=value; string for MySqlConnection, with the server
            // address taken from Program.serverIP.
            conStr = "server=" + server + ";user=" + user + ";database=" + database + ";port=" + port + ";password=" + password + ";";

            // Login.RGB is read as nine digit characters, three per colour channel, each turned
            // into a number by int.Parse; for example "255128000" gives 255, 128 and 0.
            BackColor = Color.FromArgb(int.Parse(Login.RGB[0].ToString() + Login.RGB[1].ToString() + Login.RGB[2].ToString()),
                                        int.Parse(Login.RGB[3].ToString() + Login.RGB[4].ToString() + Login.RGB[5].ToString()),
                                        int.Parse(Login.RGB[6].ToString() + Login.RGB[7].ToString() + Login.RGB[8].ToString()));

            //creates all of the required lines for the list of lobbies


            //the 3 boxes at the top that dont have a button since they are always visible
            txtBox.Add("txtBox0", new TextBox());
            // The header row sits at top 0, and its three columns take 2/20, 1/20 and 16/20 of the
            // width, placed left to right as password, players and name.
            txtBox["txtBox0"].Top = 0;
            txtBox["txtBox0"].Left = 0;
            txtBox["txtBox0"].Width = Width / 20 * 2;
            txtBox["txtBox0"].Font = new Font("Comic Sans MS", 10, FontStyle.Bold);
            txtBox["txtBox0"].ReadOnly = true;
            txtBox["txtBox0"].Text = "Password?";
            this.Controls.Add(txtBox["txtBox0"]);
            // Every box gets the Enter handler, which looks for the Join button at the same Top;
            // no button has Top 0, so Enter in a header box does nothing.
            txtBox["txtBox0"].KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownHandler);

            txtBox.Add("txtBox2", new TextBox());
            txtBox["txtBox2"].Top = 0;
            txtBox["txtBox2"].Left = txtBox["txtBox0"].Left + txtBox["txtBox0"].Width;
            txtBox["txtBox2"].Width = Width / 20;
            txtBox["txtBox2"].Font = new Font("Comic Sans MS", 10, FontStyle.Bold);
            txtBox["txtBox2"].ReadOnly = true;
            txtBox["txtBox2"].Text = "Players";
            this.Controls.Add(txtBox["txtBox2"]);
            txtBox["txtBox2"].KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownHandler);

            txtBox.Add("txtBox1", new TextBox());
            txtBox["txtBox1"].Top = 0;
            txtBox["txtBox1"].Left = txtBox["txtBox2"].Left + txtBox["txtBox2"].Width;
            txtBox["txtBox1"].Width = Width / 20 * 16;
            txtBox["txtBox1"].Font = new Font("Comic Sans MS", 10, FontStyle.Bold);
            txtBox["txtBox1"].ReadOnly = true;
            txtBox["txtBox1"].Text = "Lobby Name";
            this.Controls.Add(txtBox["txtBox1"]);
            txtBox["txtBox1"].KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownHandler);



            // Steps by 3, one row per pass, while rows fit above the bottom buttons; if a box were
            // 27 px tall on a 1080 high form with 135 px buttons, the bound is (40 - 5) * 3 = 105,
            // giving rows 3 to 102, 34 rows, and lines ends at 35.
            for (int i = 3; i < ((Height / txtBox["txtBox0"].Height) - (btnBack.Height / txtBox["txtBox0"].Height)) * 3; i += 3)
            {
                lines += 1;

                txtBox.Add("txtBox" + i.ToString(), new TextBox());
                // Box i - 1 is the players box of the row above (txtBox2 for the first row), so
                // each row stacks directly under the previous one.
                txtBox["txtBox" + i.ToString()].Top = txtBox["txtBox" + (i - 1).ToString()].Top + txtBox["txtBox" + (i - 1).ToString()].Height;
                txtBox["txtBox" + i.ToString()].Left = 0;
                txtBox["txtBox" + i.ToString()].Width = Width / 20 * 2;
                txtBox["txtBox" + i.ToString()].Font = new Font("Comic Sans MS", 10);
                txtBox["txtBox" + i.ToString()].ReadOnly = true;
                this.Controls.Add(txtBox["txtBox" + i.ToString()]);
                txtBox["txtBox" + i.ToString()].KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownHandler);

                txtBox.Add("txtBox" + (i + 2).ToString(), new TextBox());
                txtBox["txtBox" + (i + 2).ToString()].Top = txtBox["txtBox" + i.ToString()].Top;
                // The players and name columns take their Left from the header boxes so every row
                // lines up with the titles.
                txtBox["txtBox" + (i + 2).ToString()].Left = txtBox["txtBox0"].Left + txtBox["txtBox0"].Width;
                txtBox["txtBox" + (i + 2).ToString()].Width = Width / 20;
                txtBox["txtBox" + (i + 2).ToString()].Font = new Font("Comic Sans MS", 10);
                txtBox["txtBox" + (i + 2).ToString()].ReadOnly = true;
                this.Controls.Add(txtBox["txtBox" + (i + 2).ToString()]);
                txtBox["txtBox" + (i + 2).ToString()].KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownHandler);

                txtBox.Add("txtBox" + (i + 1).ToString(), new TextBox());
                txtBox["txtBox" + (i + 1).ToString()].Top = txtBox["txtBox" + i.ToString()].Top;
                txtBox["txtBox" + (i + 1).ToString()].Left = txtBox["txtBox2"].Left + txtBox["txtBox2"].Width;
                txtBox["txtBox" + (i + 1).ToString()].Width = Width / 20 * 16;
                txtBox["txtBox" + (i + 1).ToString()].Font = new Font("Comic Sans MS", 10);
                txtBox["txtBox" + (i + 1).ToString()].ReadOnly = true;
                this.Controls.Add(txtBox["txtBox" + (i + 1).ToString()]);
                txtBox["txtBox" + (i + 1).ToString()].KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownHandler);

                btnJoin.Add("btnJoin" + i.ToString(), new Button());
                btnJoin["btnJoin" + i.ToString()].Top = txtBox["txtBox" + i.ToString()].Top;
                btnJoin["btnJoin" + i.ToString()].Left = txtBox["txtBox1"].Left + txtBox["txtBox1"].Width;
                // The button takes the width left after the three columns; with a width of 1920
                // the columns end at 192 + 96 + 1536 = 1824, leaving 96.
                btnJoin["btnJoin" + i.ToString()].Width = Width - (txtBox["txtBox1"].Left + txtBox["txtBox1"].Width);
                btnJoin["btnJoin" + i.ToString()].Height = txtBox["txtBox1"].Height;
                btnJoin["btnJoin" + i.ToString()].Font = new Font("Comic Sans MS", 10);
                // OnClickJoin parses this Name, so it must stay the row's number n.
                btnJoin["btnJoin" + i.ToString()].Name = i.ToString();
                btnJoin["btnJoin" + i.ToString()].Click += new System.EventHandler(this.OnClickJoin);
                btnJoin["btnJoin" + i.ToString()].Text = "Join";
                btnJoin["btnJoin" + i.ToString()].BackColor = System.Windows.Forms.Control.DefaultBackColor;
                // Buttons start disabled, and RefreshDB enables only the rows that receive a
                // lobby.
                btnJoin["btnJoin" + i.ToString()].Enabled = false;


                this.Controls.Add(btnJoin["btnJoin" + i.ToString()]);
            }
            // Called only after every row exists, since RefreshDB looks rows up by key for every n
            // below lines * 3.
            RefreshDB();
        }//end of JoinLobby_Load

        //used for getting all of the info of the lobbies
        private void RefreshDB()
        {
            //selects all the lobbies
            string query = "select * from Tanks.Servers;";
            // Also caps how many rows the last loop fills.
            int i = 0; //counts the lobbies that were read
            //starts the lists and the rows again, so no lobby of an earlier read is left over
            Array.Resize(ref ServerNames, 0);
            Array.Resize(ref ServerPasswords, 0);
            Array.Resize(ref ServerMaxPlayers, 0);
            Array.Resize(ref ServerCurrentPlayers, 0);
            // Covers every created row, k = 3 to (lines - 1) * 3, so rows past the new lobby count
            // end blank and disabled.
            for (int k = 3; k < lines * 3; k = k + 3)
            {
                txtBox["txtBox" + k].Text = "";
                txtBox["txtBox" + (k + 1)].Text = "";
                txtBox["txtBox" + (k + 2)].Text = "";
                btnJoin["btnJoin" + k].Enabled = false;
            }
            //connects to the database and starts the query
            using (MySqlConnection conn = new MySqlConnection(conStr))
            {
                MySqlCommand command = new MySqlCommand(query, conn);
                conn.Open();
                // Each record grows all four arrays by one before writing index i, so the same
                // index stays the same lobby across them.
                MySqlDataReader dR = command.ExecuteReader();
                while (dR.Read())
                {
                    //gets the infomration of the lobby and puts it in a list
                    Array.Resize(ref ServerNames, ServerNames.Length + 1);
                    Array.Resize(ref ServerPasswords, ServerPasswords.Length + 1);
                    Array.Resize(ref ServerMaxPlayers, ServerMaxPlayers.Length + 1);
                    Array.Resize(ref ServerCurrentPlayers, ServerCurrentPlayers.Length + 1);

                    // The columns are read by name and kept as strings; the player counts are
                    // parsed only when joining.
                    ServerNames[i] = dR["ServerName"].ToString();
                    ServerPasswords[i] = dR["serverPass"].ToString();
                    ServerMaxPlayers[i] = dR["MaxPlayers"].ToString();
                    ServerCurrentPlayers[i] = dR["CurrentPlayers"].ToString();
                    i++;
                }
                dR.Close();
                conn.Close();
            }
            //goes thourgh all the fields of each lobby that has a row to put the values of the lobby in
            for (int k = 3; k <= Math.Min(i, lines - 1) * 3; k = k + 3)
            {
                // Fills min(i, lines - 1) rows, so lobbies beyond the rows made in the load
                // handler are not shown; with 5 lobbies k runs 3 to 15 and row k shows lobby k / 3
                // - 1, that is 0 to 4.
                txtBox["txtBox" + (k + 1)].Text = ServerNames[k / 3 - 1];
                txtBox["txtBox" + (k + 2)].Text = ServerCurrentPlayers[k / 3 - 1] + " / " + ServerMaxPlayers[k / 3 - 1];
                // An empty serverPass value marks a lobby with no password.
                if (ServerPasswords[k / 3 - 1] == "")
                {
                    txtBox["txtBox" + k].Text = "No";
                }
                else
                {
                    txtBox["txtBox" + k].Text = "Yes";
                }
                btnJoin["btnJoin" + k].Enabled = true;
            }
        }

        //if the player pressed "enter" activate the join button of that line
        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // A row's boxes and its button share a Top, so the row is found by the Top of the
                // box that got the key; FirstOrDefault gives null when no button sits at that
                // height.
                Button rowJoin = btnJoin.Values.FirstOrDefault(b => b.Top == ((Control)sender).Top);
                if (rowJoin != null && rowJoin.Enabled)
                {
                    // The button is passed as sender so OnClickJoin can read its Name.
                    OnClickJoin(rowJoin, e);
                }
            }
        }//end of OnKeyDownHandler

        //when the button is clicked join the lobby
        protected void OnClickJoin(object sender, EventArgs e)
        {
            // Rereads the table first so the password, counts and name checked below are current,
            // not what was shown when the row was filled.
            RefreshDB();
            bool okCheck = true; //determines if the password was correct

            // Name n divided by 3 gives the 1-based row, e.g. Name "9" is row 3 and lobby index 2.
            int iClicked = int.Parse((sender as System.Windows.Forms.Button).Name) / 3; //gets the line we are clicking
            // After the reread, having fewer lobbies than this row number means the row is now
            // blank.
            if (iClicked > ServerNames.Length) //the lobby of this line has gone since the list was read
            {
                return;
            }
            if (ServerPasswords[iClicked - 1] != "") //if the password is nothing dont ask for a password otherwise ask for one
            {
                // Interaction.InputBox returns an empty string when cancelled or left blank; that
                // ends the loop with okCheck false, while any other wrong entry asks again.
                string password = Interaction.InputBox("Please Enter The Password", "Passworded Lobby", "");
                while (password != ServerPasswords[iClicked - 1])
                {
                    if (password == string.Empty)
                    {
                        okCheck = false;
                        break;
                    }
                    password = Interaction.InputBox("Please Enter The Password\n\nIncorrect Password!", "Passworded Lobby", "");
                }
            }//end of if
            
            if (okCheck)
            {
                // The counts are compared as integers, and the lobby is joined only while
                // CurrentPlayers is below MaxPlayers.
                if (int.Parse(ServerCurrentPlayers[iClicked - 1]) < int.Parse(ServerMaxPlayers[iClicked - 1]))
                {

                    // The Lobby form gets the chosen lobby through Login.LobbyName, so it is set
                    // before that form is created.
                    Login.LobbyName = ServerNames[iClicked - 1];
                    Lobby lobbyFrm = new Lobby();
                    lobbyFrm.Show();
                    // This form closes only after the Lobby form is shown.
                    Close();

                }//end of if
                else
                {
                    MessageBox.Show("Error, Lobby Is Full");
                }//end of else

            }//end of if

        }//end of Click

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Back opens a new Menu form and closes this one.
            Menu mainMenu = new Menu();
            mainMenu.Show();
            this.Close();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Rereads the table into the existing rows; the rows themselves are not rebuilt.
            RefreshDB();
        }
    }//end of JoinLobby
}//end of namespace
