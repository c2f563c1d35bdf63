using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Lines
{
    public partial class Login : Form
    {
        //Declare Variables


        int cursorX;
        int cursorY;
        /// <summary>
        /// Set on a successful login or sign-up; Lobby uses it to find the user's row.
        /// </summary>
        public static string username;
        public static string LobbyName;
        private static string conStr;
        /// <summary>
        /// Copied from the user's row at login. Lobby parses RGB as nine digits.
        /// </summary>
        public static string RGB;
        public static string Volume;

        public Login()
        {
            InitializeComponent();

            txtPassword.KeyDown += new KeyEventHandler(OnKeyDownHandlerPSWD);
            txtUsername.KeyDown += new KeyEventHandler(OnKeyDownHandlerUSNM);
        }
        //This is where all controls are set up when the program starts
        private void Login_Load(object sender, EventArgs e)
        {

            //use the entire screen
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;

            //Background Colour
            this.BackColor = Color.FromArgb(120, 255, 255);

            //Define Rectangle (button) sizes and positions
            btnLogin.Width = this.Width / 4;
            btnLogin.Height = this.Height / 10;
            btnLogin.Left = (this.Width / 8) * 3;
            btnLogin.Top = (this.Height / 10) * 7;

            txtUsername.Width = this.Width / 4;
            txtUsername.Height = this.Height / 20;
            txtUsername.Left = (this.Width / 8) * 3;
            txtUsername.Top = (this.Height / 20) * 10;

            txtPassword.Width = this.Width / 4;
            txtPassword.Height = this.Height / 20;
            txtPassword.Left = (this.Width / 8) * 3;
            txtPassword.Top = (this.Height / 20) * 12;

            // Prefilled from the saved settings.
            txtUsername.Text = Properties.Settings.Default["Username"].ToString();
            txtPassword.Text = Properties.Settings.Default["Password"].ToString();

            //Define Text sizes and postions

            btnLogin.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 40));
            txtUsername.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 80));
            txtPassword.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 80));
            btnExit.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 60));

            //Define shape positions

            btnExit.Left = 0;
            btnExit.Width = this.Width / 6;
            btnExit.Height = this.Height / 8;
            btnExit.Top = this.Height - btnExit.Height;
            btnExit.TabStop = false;

            string address = Program.serverIP; //Build the database connection string
            string user = "pi";
            string database = "Tanks";
            string port = "3306";
            string passwd = "<DB_PASSWORD>";

            conStr = "server=" + address + ";user=" + user + ";database=" + database + ";port=" + port + ";password=" + passwd + ";";

        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // redo stays true only when every check below passes, and only then does the database
            // step run.
            Boolean redo = true;

            if (txtUsername.Text.Length < 1) //Reject any blank data entered
            {
                txtUsername.Focus();
                MessageBox.Show("Error, invalid username");

                redo = false;
            }

            else if (txtUsername.Text.Contains(" ") || txtUsername.Text.Contains(";")) //Prevent SQL injection
            {
                txtUsername.Focus();
                MessageBox.Show("Error, invalid character in username");
                redo = false;
            }

            else if (txtPassword.Text.Contains(" ") || txtPassword.Text.Contains(";"))
            {
                txtPassword.Focus();
                MessageBox.Show("Error, invalid character in Password");
                redo = false;
            }

            else if (txtUsername.Text == "admin" && txtPassword.Text == "admin") //DEVELOPER ONLY!! Load admin page
            {
                Admin frm = new Admin();
                frm.Show();
                Hide();
                redo = false;
            }

            // The body runs at most once, because redo is cleared at the top and never set again.
            while (redo)
            {
                if (redo == true)
                {
                    redo = false; //Stops form loop
                }

                using (MySqlConnection conn = new MySqlConnection(conStr)) //Establish connection to database
                {
                    string queryUsers = "select * from Tanks.Users";

                    string query2 = "select * from Tanks.Users where username = @username;"; //Query for checking users

                    string query1 = "select * from Tanks.Users where username = @username and password = @password;"; //Query for checking passwords

                    MySqlCommand cmd1 = new MySqlCommand(query2, conn);
                    cmd1.Parameters.AddWithValue("@username", txtUsername.Text);

                    MySqlCommand cmdUsers = new MySqlCommand(queryUsers, conn);

                    conn.Open();

                    int status = 0;
                    // A new account gets the highest existing UserID plus one. IDs 0, 3 and 7 give
                    // 8, and an empty table gives 1. int.Parse throws on a non-numeric UserID.
                    int highestUserID = 0;

                    MySqlDataReader reader = cmd1.ExecuteReader();

                    while (reader.Read())
                    {
                        if (reader.HasRows)
                        {
                            status = 1; //Test if username exists
                        }
                    }

                    reader.Close();

                    reader = cmdUsers.ExecuteReader(); //this command finds the highest user ID in the database, used for creating new users

                    while (reader.Read())
                    {
                        if (reader.HasRows)
                        {
                            highestUserID = Math.Max(highestUserID, int.Parse(reader["UserID"].ToString())); //Highest user ID

                        }
                    }

                    reader.Close();

                    conn.Close();

                    // An unknown username registers a new account with the typed password.
                    if (status == 0) //If no rows, username does not exist
                    {
                        if (txtPassword.Text.Length < 1) //If password field is blank
                        {
                            DialogResult result;

                            // A blank password needs confirmation. No returns to the password box
                            // without inserting anything.
                            result = MessageBox.Show("Are you sure you would you like to keep your password blank?\n" + //Ask if user is sure about a blank password
                            "We recommend you do not do this.", "", MessageBoxButtons.YesNo);

                            if (result == DialogResult.No) //Do not create new user
                            {
                                txtPassword.Focus();
                                return; //Return nothing
                            }
                            else if (result == DialogResult.Yes) //Insert new user
                            {
                                // The values are positional, so they must follow the table's
                                // column order: username, password and UserID first, then the
                                // defaults for the remaining columns.
                                MySqlCommand cmdNew = new MySqlCommand("insert into Tanks.Users values (@username, @password, @userID, '120255255', '40'" + ", '');", conn);
                                cmdNew.Parameters.AddWithValue("@username", txtUsername.Text);
                                cmdNew.Parameters.AddWithValue("@password", txtPassword.Text);
                                cmdNew.Parameters.AddWithValue("@userID", (highestUserID + 1).ToString());

                                conn.Open();

                                cmdNew.ExecuteScalar(); //Run command       

                                conn.Close();

                                username = txtUsername.Text;


                                using (MySqlConnection conn3 = new MySqlConnection(conStr))
                                {

                                    MySqlCommand cmdSetBackground = new MySqlCommand("select * from Tanks.Users where username = @username;", conn);
                                    cmdSetBackground.Parameters.AddWithValue("@username", username);

                                    conn.Open();

                                    //Set RGB and Volume variables when logging in for the first time
                                    MySqlDataReader rdr = cmdSetBackground.ExecuteReader();
                                    // The row was just inserted, so Read finds it, and the stored
                                    // defaults are read back rather than repeated in code.
                                    rdr.Read();

                                    RGB = rdr["RGB"].ToString();
                                    Volume = rdr["Volume"].ToString();

                                    rdr.Close();
                                    conn.Close();
                                    conn.Close();
                                }

                                Menu frm2 = new Menu(); //Load next form
                                frm2.Show(); //Show next form
                                Hide(); //Hide this form
                            }

                        }

                        else //New user, with password
                        {

                            MySqlCommand cmdNew = new MySqlCommand("insert into Tanks.Users values (@username, @password, @userID, '120255255', '40'" + ", '');", conn); //Insert values into database table
                            cmdNew.Parameters.AddWithValue("@username", txtUsername.Text);
                            cmdNew.Parameters.AddWithValue("@password", txtPassword.Text);
                            cmdNew.Parameters.AddWithValue("@userID", (highestUserID + 1).ToString());

                            conn.Open();

                            cmdNew.ExecuteScalar(); //Run command   

                            conn.Close();

                            username = txtUsername.Text; //Store the username globally



                            using (MySqlConnection conn3 = new MySqlConnection(conStr))
                            {

                                MySqlCommand cmdSetBackground = new MySqlCommand("select * from Tanks.Users where username = @username;", conn);
                                cmdSetBackground.Parameters.AddWithValue("@username", username);

                                conn.Open();

                                //Set RGB and Volume variables when logging in for the first time

                                MySqlDataReader rdr = cmdSetBackground.ExecuteReader();
                                rdr.Read();

                                RGB = rdr["RGB"].ToString();
                                Volume = rdr["Volume"].ToString();

                                rdr.Close();

                                conn.Close();
                                conn.Close();
                            }


                            Menu frm2 = new Menu(); //Load next form
                            frm2.Show(); //Show next form
                            Hide(); //Hide this form
                        }


                    }

                    else //Username exists in database, so login user
                    {
                        // status is reused: 1 now means the username and password matched a row.
                        status = 0;
                        MySqlCommand cmdCheckPassword = new MySqlCommand(query1, conn);
                        cmdCheckPassword.Parameters.AddWithValue("@username", txtUsername.Text);
                        cmdCheckPassword.Parameters.AddWithValue("@password", txtPassword.Text);

                        conn.Open();

                        reader = cmdCheckPassword.ExecuteReader();

                        while (reader.Read())
                        {
                            if (reader.HasRows)
                            {
                                status = 1; //Password exists in database on the user account
                            }
                        }

                        reader.Close();

                        conn.Close();

                        // A wrong password clears the box and keeps this form open.
                        if (status == 0)
                        {
                            txtPassword.Focus();
                            txtPassword.Text = "";
                            MessageBox.Show("Incorrect password", "Error"); //Display error
                        }

                        else //Password exists, so login user to account
                        {
                            username = txtUsername.Text; //Store username

                            using (MySqlConnection conn3 = new MySqlConnection(conStr))
                            {

                                MySqlCommand cmdSetBackground = new MySqlCommand("select * from Tanks.Users where username = @username;", conn);
                                cmdSetBackground.Parameters.AddWithValue("@username", username);

                                conn.Open();

                                //Set RGB and Volume variables from the user's account

                                MySqlDataReader rdr = cmdSetBackground.ExecuteReader();
                                rdr.Read();

                                RGB = rdr["RGB"].ToString();
                                Volume = rdr["Volume"].ToString();

                                rdr.Close();
                                conn.Close();
                                conn.Close();
                            }


                            Menu frm2 = new Menu(); //Load next form
                            frm2.Show(); //Show next form
                            Hide(); //Hide this form
                        }

                    }
                }

            }
        }

        private void OnKeyDownHandlerPSWD(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnLogin_Click(sender, e);
            }
        }

        /// <summary>
        /// Enter in the username box only moves on to the password; it does not submit.
        /// </summary>
        private void OnKeyDownHandlerUSNM(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txtPassword.Focus();
            }
        }

        /// <summary>
        /// Highlights the login button while the cursor is inside it or it has focus.
        /// </summary>
        private void tmrGeneral_Tick(object sender, EventArgs e)
        { //The timer checks and executes code every 1000th of a second, this is faster than most humans can click on something.

            Point cursor = PointToClient(Cursor.Position); //The mouse on this form
            cursorX = cursor.X; //The x position of the mouse
            cursorY = cursor.Y; //The y position of the mouse

            // && binds tighter than ||, so the four bounds checks form one test that is then ORed
            // with focus. The edges count as outside.
            if (cursorX > btnLogin.Left //If the mouse is colliding with the button
            && cursorX < btnLogin.Left + btnLogin.Width
            && cursorY > btnLogin.Top
            && cursorY < btnLogin.Top + btnLogin.Height
             || btnLogin.Focused) //Colour it grey if the mouse is on the button or it has focus
            {
                //if the mouse is between the controls borders, then
                btnLogin.BackColor = Color.DarkGray;
            }

            else //else reset it to the default colour
            {
                btnLogin.BackColor = DefaultBackColor;
            }


            // Forces an immediate repaint so the colour change shows on this tick.
            btnLogin.Refresh();

        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Ends the whole process at once, including hidden forms.
            Environment.Exit(0); //Exit program
        }
    }
}
