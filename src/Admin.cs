/*
 * Builds a full-screen account editor that shows the rows of Tanks.Users as a grid of username,
 * password and ID text boxes, with Create and Delete buttons on each row. Admin_Load lays out as
 * many rows as fit above the bottom button bar and then calls UpdateDB. UpdateDB builds the
 * connection string the other methods rely on and reloads the grid from the table. Edits stay in
 * the text boxes until ApplyChanges compares them with the arrays UpdateDB filled and writes the
 * differences back. Create and Delete change the table directly and then reload. Row k of the grid
 * is filled from element k of the loaded arrays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Lines
{
    public class Admin : Form
    {
        public static string username;

        /// <summary>
        /// Set by UpdateDB on every reload. button_click_Create, button_click_Delete and
        /// ApplyChanges open connections with it, so they depend on UpdateDB having run once, which
        /// Admin_Load does at its end.
        /// </summary>
        static string conStr;

        private Button btnExit;
        private Button btnLogOut;
        private Button btnApply;
        private Button btnLeft;
        private Button btnRight;

        /// <summary>
        /// Grid text boxes are keyed "txtBox"+n. For row k, n = 3k is the username, 3k+1 the
        /// password and 3k+2 the narrow user ID box at the left edge.
        /// </summary>
        private Dictionary<string, TextBox> txtBox = new Dictionary<string, TextBox>();
        /// <summary>
        /// Per-row buttons are keyed by 3k, and each button's Name holds the same 3k so the click
        /// handlers can recover the row as Name / 3.
        /// </summary>
        private Dictionary<string, Button> btnCreate = new Dictionary<string, Button>();
        private Dictionary<string, Button> btnDelete = new Dictionary<string, Button>();

        /// <summary>
        /// Parallel arrays of the UserID, username and password of each row read by UpdateDB, in
        /// reader order; index k feeds grid row k.
        /// </summary>
        string[] databaseID = new string[0];
        string[] databaseUN = new string[0];
        string[] databasePW = new string[0];
        
        string[] databaseUNPrev = new string[0];
        string[] databasePWPrev = new string[0];
        /// <summary>
        /// Pending edits found by ApplyChanges: each new username or password sits at the same
        /// index as the UserID it belongs to in the matching ID array.
        /// </summary>
        string[] databaseUNChange = new string[0];
        string[] databasePWChange = new string[0];
        string[] databaseIDChangeUN = new string[0];
        string[] databaseIDChangePW = new string[0];

        /// <summary>
        /// Number of entries filled in the change arrays on the last ApplyChanges pass; the update
        /// loops run exactly this many times.
        /// </summary>
        int UNChanges = 0;
        int PWChanges = 0;
        /// <summary>
        /// Number of grid rows built. It starts at 1 for row 0 and Admin_Load adds one per extra
        /// row, so grid keys run up to 3*lines-1.
        /// </summary>
        int lines = 1;

        private IContainer components = null;

        public Admin()
        {
            InitializeComponent();
        }

        private void Admin_Load(object sender, EventArgs e)
        {
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            BackColor = Color.FromArgb(120, 255, 255);

            // The five bottom buttons share one strip of height Height / 10, each a fifth of the
            // width, placed left to right at multiples of Width / 5.
            btnExit.Left = 0;
            btnExit.Width = Width / 5;
            btnExit.Height = Height / 10;
            btnExit.Top = Height - btnExit.Height;
            btnExit.Text = "Exit";
            btnExit.Font = new Font("Comic Sans MS", 20);

            btnLogOut.Left = Width / 5;
            btnLogOut.Width = Width / 5;
            btnLogOut.Height = Height / 10;
            btnLogOut.Top = Height - btnLogOut.Height;
            btnLogOut.Text = "Switch Accounts";
            btnLogOut.Font = new Font("Comic Sans MS", 20);

            btnApply.Left = Width / 5 * 2;
            btnApply.Width = Width / 5;
            btnApply.Height = Height / 10;
            btnApply.Top = Height - btnApply.Height;
            btnApply.Text = "Update";
            btnApply.Font = new Font("Comic Sans MS", 20);

            btnLeft.Left = Width / 5 * 3;
            btnLeft.Width = Width / 5;
            btnLeft.Height = Height / 10;
            btnLeft.Top = Height - btnLeft.Height;
            btnLeft.Text = "Scroll Left";
            btnLeft.Font = new Font("Comic Sans MS", 20);

            btnRight.Left = Width / 5 * 4;
            btnRight.Width = Width / 5;
            btnRight.Height = Height / 10;
            btnRight.Top = Height - btnRight.Height;
            btnRight.Text = "Scroll Right";
            btnRight.Font = new Font("Comic Sans MS", 20);

            // Row 0 is built by hand: the ID box (key 2) at the left, then username (key 0) and
            // password (key 1), each placed right after the one before.
            txtBox.Add("txtBox2", new TextBox());
            txtBox["txtBox2"].Top = 0;
            txtBox["txtBox2"].Left = 0;
            txtBox["txtBox2"].Width = Width / 20;
            txtBox["txtBox2"].Font = new Font("Comic Sans MS", 10);
            Controls.Add(txtBox["txtBox2"]);
            txtBox["txtBox2"].KeyDown += new KeyEventHandler(OnKeyDownHandler);

            txtBox.Add("txtBox0", new TextBox());
            txtBox["txtBox0"].Top = 0;
            txtBox["txtBox0"].Left = txtBox["txtBox2"].Left + txtBox["txtBox2"].Width;
            txtBox["txtBox0"].Width = Width / 2 - Width / 10;
            txtBox["txtBox0"].Font = new Font("Comic Sans MS", 10);
            Controls.Add(txtBox["txtBox0"]);
            txtBox["txtBox0"].KeyDown += new KeyEventHandler(OnKeyDownHandler);

            txtBox.Add("txtBox1", new TextBox());
            txtBox["txtBox1"].Top = 0;
            txtBox["txtBox1"].Left = txtBox["txtBox0"].Left + txtBox["txtBox0"].Width;
            txtBox["txtBox1"].Width = Width / 2 - Width / 10;
            txtBox["txtBox1"].Font = new Font("Comic Sans MS", 10);
            Controls.Add(txtBox["txtBox1"]);
            txtBox["txtBox1"].KeyDown += new KeyEventHandler(OnKeyDownHandler);

            btnCreate.Add("btnCreate0", new Button());
            btnCreate["btnCreate0"].Top = 0;
            btnCreate["btnCreate0"].Left = txtBox["txtBox1"].Left + txtBox["txtBox1"].Width;
            // Create and Delete split the width left after the password column in half. For a
            // 1920-pixel form the boxes end at 96 + 768 + 768 = 1632, so each button gets (1920 -
            // 1632) / 2 = 144.
            btnCreate["btnCreate0"].Width = (Width - (txtBox["txtBox1"].Left + txtBox["txtBox1"].Width)) / 2;
            btnCreate["btnCreate0"].Height = txtBox["txtBox1"].Height;
            btnCreate["btnCreate0"].Font = new Font("Comic Sans MS", 10);
            btnCreate["btnCreate0"].Name = "0";
            btnCreate["btnCreate0"].Click += button_click_Create;
            btnCreate["btnCreate0"].Text = "Create";
            btnCreate["btnCreate0"].BackColor = DefaultBackColor;
            Controls.Add(btnCreate["btnCreate0"]);

            btnDelete.Add("btnDelete0", new Button());
            btnDelete["btnDelete0"].Top = 0;
            btnDelete["btnDelete0"].Left = txtBox["txtBox1"].Left + txtBox["txtBox1"].Width + (Width - (txtBox["txtBox1"].Left + txtBox["txtBox1"].Width)) / 2;
            btnDelete["btnDelete0"].Width = (Width - (txtBox["txtBox1"].Left + txtBox["txtBox1"].Width)) / 2;
            btnDelete["btnDelete0"].Height = txtBox["txtBox1"].Height;
            btnDelete["btnDelete0"].Font = new Font("Comic Sans MS", 10);
            btnDelete["btnDelete0"].Name = "0";
            btnDelete["btnDelete0"].Click += button_click_Delete;
            btnDelete["btnDelete0"].Text = "Delete";
            btnDelete["btnDelete0"].BackColor = DefaultBackColor;
            Controls.Add(btnDelete["btnDelete0"]);

            // Adds rows while c / 3 stays below the number of rows that fit over the button strip,
            // counted in text box heights. With Height 1080, a box height of 27 and btnExit.Height
            // 108 that is 40 - 4 = 36 rows, so c runs from 3 to 105 and lines ends at 36.
            for (int c = 3; c < (Height / txtBox["txtBox0"].Height - btnExit.Height / txtBox["txtBox0"].Height) * 3; c += 3)
            {
                lines++;
                txtBox.Add("txtBox" + (c + 2), new TextBox());
                // Each new row is placed directly under the previous row's password box (key c -
                // 2).
                txtBox["txtBox" + (c + 2)].Top = txtBox["txtBox" + (c - 2)].Top + txtBox["txtBox" + (c - 3)].Height;
                txtBox["txtBox" + (c + 2)].Left = 0;
                txtBox["txtBox" + (c + 2)].Width = Width / 20;
                txtBox["txtBox" + (c + 2)].Font = new Font("Comic Sans MS", 10);
                txtBox["txtBox" + (c + 2)].ReadOnly = true;
                Controls.Add(txtBox["txtBox" + (c + 2)]);
                txtBox["txtBox" + (c + 2)].KeyDown += new KeyEventHandler(OnKeyDownHandler);

                txtBox.Add("txtBox" + c, new TextBox());
                txtBox["txtBox" + c].Top = txtBox["txtBox" + (c - 2)].Top + txtBox["txtBox" + (c - 2)].Height;
                txtBox["txtBox" + c].Left = txtBox["txtBox0"].Left;
                txtBox["txtBox" + c].Width = Width / 2 - Width / 10;
                txtBox["txtBox" + c].Font = new Font("Comic Sans MS", 10);
                Controls.Add(txtBox["txtBox" + c]);
                txtBox["txtBox" + c].KeyDown += new KeyEventHandler(OnKeyDownHandler);

                txtBox.Add("txtBox" + (c + 1), new TextBox());
                txtBox["txtBox" + (c + 1)].Top = txtBox["txtBox" + (c - 2)].Top + txtBox["txtBox" + (c - 2)].Height;
                txtBox["txtBox" + (c + 1)].Left = txtBox["txtBox1"].Left;
                txtBox["txtBox" + (c + 1)].Width = Width / 2 - Width / 10;
                txtBox["txtBox" + (c + 1)].Font = new Font("Comic Sans MS", 10);
                Controls.Add(txtBox["txtBox" + (c + 1)]);
                txtBox["txtBox" + (c + 1)].KeyDown += new KeyEventHandler(OnKeyDownHandler);

                // The button key and Name use c, the row's username key, matching row 0 where both
                // are 0.
                btnCreate.Add("btnCreate" + c, new Button());
                btnCreate["btnCreate" + c].Top = txtBox["txtBox" + (c - 2)].Top + txtBox["txtBox" + (c - 2)].Height;
                btnCreate["btnCreate" + c].Left = txtBox["txtBox1"].Left + txtBox["txtBox1"].Width;
                btnCreate["btnCreate" + c].Width = (Width - (txtBox["txtBox1"].Left + txtBox["txtBox1"].Width)) / 2;
                btnCreate["btnCreate" + c].Height = txtBox["txtBox1"].Height;
                btnCreate["btnCreate" + c].Font = new Font("Comic Sans MS", 10);
                btnCreate["btnCreate" + c].Name = c + "";
                btnCreate["btnCreate" + c].Click += button_click_Create;
                btnCreate["btnCreate" + c].Text = "Create";
                btnCreate["btnCreate" + c].BackColor = DefaultBackColor;
                Controls.Add(btnCreate["btnCreate" + c]);

                btnDelete.Add("btnDelete" + c, new Button());
                btnDelete["btnDelete" + c].Top = txtBox["txtBox" + (c - 2)].Top + txtBox["txtBox" + (c - 2)].Height;
                btnDelete["btnDelete" + c].Left = btnCreate["btnCreate0"].Left + btnCreate["btnCreate0"].Width;
                btnDelete["btnDelete" + c].Width = (Width - (txtBox["txtBox1"].Left + txtBox["txtBox1"].Width)) / 2;
                btnDelete["btnDelete" + c].Height = txtBox["txtBox1"].Height;
                btnDelete["btnDelete" + c].Font = new Font("Comic Sans MS", 10);
                btnDelete["btnDelete" + c].Name = c + "";
                btnDelete["btnDelete" + c].Click += button_click_Delete;
                btnDelete["btnDelete" + c].Text = "Delete";
                btnDelete["btnDelete" + c].BackColor = DefaultBackColor;
                Controls.Add(btnDelete["btnDelete" + c]);
            }

            // Loads the table into the grid and sets conStr. It must come after every row exists,
            // since UpdateDB indexes all lines rows.
            UpdateDB();
        }
        protected void button_click_Create(object sender, EventArgs e)
        {
            // The row index comes from the button Name, which holds 3k: "9" gives row 3.
            int lineNumber = int.Parse(((Button)sender).Name) / 3;

            MySqlCommand msc = new MySqlCommand("");

            // Row 0 has no row above, so the empty-username check is skipped for it.
            if (lineNumber != 0 && (txtBox["txtBox" + (lineNumber * 3 - 3)].Text == ""))
            {
                MessageBox.Show("Previous username field invalid", "Error");
            }
            else
            {
                using (MySqlConnection con = new MySqlConnection(conStr))
                {
                    con.Open();

                    // UpdateDB enables Create only on the first empty row, and on row 0 only while
                    // the table is empty, so the else branch finds a loaded ID in the row above.
                    if (lineNumber == 0 && databaseUN.Length == 0)
                    {
                        msc = new MySqlCommand("insert into Tanks.Users values ('', '', '0', '120255255', '40', '');", con);
                    }
                    else
                    {
                        // The third value is the user ID, the same column order the login form
                        // inserts with. The new ID is the ID box of the row above (key 3k - 1)
                        // plus one, so a row under ID 7 gets 8.
                        msc = new MySqlCommand("insert into Tanks.Users values ('', '', '" + (int.Parse(txtBox["txtBox" + (lineNumber * 3 - 1)].Text) + 1) + "', '120255255', '40', '');", con);
                    }

                    msc.ExecuteNonQuery();

                    con.Close();
                }

                // Saves any pending grid edits before the reload below would overwrite them;
                // ApplyChanges itself ends in UpdateDB, so the grid is reloaded twice.
                ApplyChanges();

                UpdateDB();

                if (lineNumber == 0)
                {
                    txtBox["txtBox0"].Focus();
                }
                else
                {
                    txtBox["txtBox" + (lineNumber * 3)].Focus();
                }
            }
        }
        /// <summary>
        /// Deletes the user whose ID sits in the clicked row's ID box (key 3k + 2, which is 2 for
        /// row 0) and reloads. Edits in other rows that were not applied are replaced by the
        /// reload.
        /// </summary>
        protected void button_click_Delete(object sender, EventArgs e)
        {
            int lineNumber = int.Parse(((Button)sender).Name) / 3;

            MySqlCommand msc = new MySqlCommand("");

            using (MySqlConnection con = new MySqlConnection(conStr))
            {
                con.Open();
                msc = new MySqlCommand("delete from Tanks.Users where UserID = @id;", con);
                if (lineNumber == 0)
                {
                    msc.Parameters.AddWithValue("@id", txtBox["txtBox2"].Text);
                }
                else
                {
                    msc.Parameters.AddWithValue("@id", txtBox["txtBox" + (lineNumber * 3 + 2)].Text);
                }
                msc.ExecuteNonQuery();

                con.Close();
            }

            databaseID[lineNumber] = "";

            UpdateDB();
        }
        /// <summary>
        /// Reloads the grid from Tanks.Users. It clears and locks every row, then rereads the whole
        /// table into the three arrays. It then fills and unlocks the username and password boxes
        /// of the first min(users, lines) rows and enables their Delete buttons. ID boxes stay
        /// read-only, and users past the last row are read but not shown.
        /// </summary>
        void UpdateDB()
        {
            int lastLineWithUpdate = 0;

            for (int i = 0; i < lines * 3; i += 3)
            {
                btnCreate["btnCreate" + i].Enabled = false;
                btnDelete["btnDelete" + i].Enabled = false;
                txtBox["txtBox" + i].Text = "";
                txtBox["txtBox" + (i + 1)].Text = "";
                txtBox["txtBox" + (i + 2)].Text = "";

                txtBox["txtBox" + i].ReadOnly = true;
                txtBox["txtBox" + (i + 1)].ReadOnly = true;
                txtBox["txtBox" + (i + 2)].ReadOnly = true;
            }

            Array.Resize(ref databaseID, 0);
            Array.Resize(ref databaseUN, 0);
            Array.Resize(ref databasePW, 0);

            string conIP = Program.serverIP;
            string conUN = "<db-user>";
            string conDBN = "Tanks";
            string conPort = "3306";
            string conPW = "<db-password>";

            // Rebuilt on every call from Program.serverIP, so it follows the address chosen at
            // startup.
            conStr = "server=" + conIP + ";user=" + conUN + ";database=" + conDBN + ";port=" + conPort + ";password=" + conPW + ";";

            using (MySqlConnection con = new MySqlConnection(conStr))
            {
                string sql = "select * from Tanks.Users;";

                MySqlCommand msc = new MySqlCommand(sql, con);

                con.Open();

                int index = 0;
                MySqlDataReader reader = msc.ExecuteReader();
                while (reader.Read())
                {
                    try
                    {
                        // The arrays grow by one per row read; any exception while handling a row
                        // ends the read loop.
                        Array.Resize(ref databaseID, databaseID.Length + 1);
                        Array.Resize(ref databaseUN, databaseUN.Length + 1);
                        Array.Resize(ref databasePW, databasePW.Length + 1);

                        databaseID[index] = reader["UserID"].ToString();
                        databaseUN[index] = reader["username"].ToString();
                        databasePW[index] = reader["password"].ToString();

                        index++;
                    }
                    catch
                    {
                        break;
                    }
                }
                reader.Close();
                con.Close();
            }

            for (int i = 0; i < Math.Min(databaseUN.Length, lines) * 3; i += 3) //only as many accounts as there are rows
            {
                txtBox["txtBox" + i].Text = databaseUN[i / 3];
                txtBox["txtBox" + (i + 1)].Text = databasePW[i / 3];
                txtBox["txtBox" + (i + 2)].Text = databaseID[i / 3];

                txtBox["txtBox" + i].ReadOnly = false;
                txtBox["txtBox" + (i + 1)].ReadOnly = false;

                btnDelete["btnDelete" + i].Enabled = true;

                lastLineWithUpdate = i;
            }

            // Enables at most one Create button: row 0 when the table is empty, otherwise the row
            // after the last filled one, unless that was the final grid row. With 5 users and 36
            // rows the last filled key is 12, so btnCreate15 is enabled; with 36 or more users
            // none is.
            if (lastLineWithUpdate == 0 && databaseUN.Length == 0)
                btnCreate["btnCreate0"].Enabled = true;
            else if (lastLineWithUpdate != (lines - 1) * 3)
                btnCreate["btnCreate" + (lastLineWithUpdate + 3)].Enabled = true;
        }


        private void btnLogOut_Click(object sender, EventArgs e)
        {
            Login login = new Login();
            login.Show();
            Close();
        }

        /// <summary>
        /// Ends the whole process at once, including any hidden forms.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            System.Environment.Exit(0);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            ApplyChanges();
        }
        /// <summary>
        /// Finds each shown row whose username or password box differs from the value loaded by the
        /// last UpdateDB and queues the new text with that row's UserID. It then sends one
        /// parameterised update per queued change over a single connection and reloads. Rows beyond
        /// the loaded users or beyond the grid are never compared.
        /// </summary>
        void ApplyChanges()
        {
            // Counters and queues are reset so a second call does not resend earlier changes.
            UNChanges = 0;
            PWChanges = 0;

            Array.Resize(ref databaseUNChange, 0);
            Array.Resize(ref databasePWChange, 0);

            Array.Resize(ref databaseIDChangeUN, 0);
            Array.Resize(ref databaseIDChangePW, 0);

            for (int i = 0; i < Math.Min(databaseUN.Length, lines) * 3; i += 3) //only as many accounts as there are rows
            {
                // Username and password are compared separately, so changing only a password
                // queues just one update.
                if (txtBox["txtBox" + i].Text != databaseUN[i / 3])
                {
                    Array.Resize(ref databaseUNChange, databaseUNChange.Length + 1);
                    Array.Resize(ref databaseIDChangeUN, databaseIDChangeUN.Length + 1);

                    databaseUNChange[databaseUNChange.Length - 1] = txtBox["txtBox" + i].Text;
                    databaseIDChangeUN[databaseIDChangeUN.Length - 1] = databaseID[i / 3];

                    UNChanges++;
                }
                if (txtBox["txtBox" + (i + 1)].Text != databasePW[i / 3])
                {
                    Array.Resize(ref databasePWChange, databasePWChange.Length + 1);
                    Array.Resize(ref databaseIDChangePW, databaseIDChangePW.Length + 1);

                    databasePWChange[databasePWChange.Length - 1] = txtBox["txtBox" + (i + 1)].Text;
                    databaseIDChangePW[databaseIDChangePW.Length - 1] = databaseID[i / 3];

                    PWChanges++;
                }
            }

            using (MySqlConnection con = new MySqlConnection(conStr))
            {
                con.Open();

                for (int i = 0; i < UNChanges; i++)
                {
                    MySqlCommand msc = new MySqlCommand("update Tanks.Users set Username = @username where UserID = @id;", con);
                    msc.Parameters.AddWithValue("@username", databaseUNChange[i]);
                    msc.Parameters.AddWithValue("@id", databaseIDChangeUN[i]);
                    msc.ExecuteNonQuery();
                }
                for (int i = 0; i < PWChanges; i++)
                {
                    MySqlCommand msc = new MySqlCommand("update Tanks.Users set Password = @password where UserID = @id;", con);
                    msc.Parameters.AddWithValue("@password", databasePWChange[i]);
                    msc.Parameters.AddWithValue("@id", databaseIDChangePW[i]);
                    msc.ExecuteNonQuery();
                }
                con.Close();
            }
            UpdateDB();
        }
        /// <summary>
        /// Pressing Enter in any grid box applies pending edits, the same as the Update button.
        /// </summary>
        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnApply_Click(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setup of the bottom buttons. Their positions, sizes and texts are replaced in
        /// Admin_Load, but the Click handlers and the Load handler are wired only here.
        /// </summary>
        private void InitializeComponent()
        {
            btnExit = new Button();
            btnLogOut = new Button();
            btnApply = new Button();
            btnLeft = new Button();
            btnRight = new Button();
            SuspendLayout();

            btnExit.Location = new Point(363, 228);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(75, 23);
            btnExit.TabIndex = 8;
            btnExit.Text = "Exit";
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += new EventHandler(btnExit_Click);

            btnLogOut.Location = new Point(363, 199);
            btnLogOut.Name = "btnLogOut";
            btnLogOut.Size = new Size(75, 23);
            btnLogOut.TabIndex = 7;
            btnLogOut.Text = "Switch";
            btnLogOut.UseVisualStyleBackColor = true;
            btnLogOut.Click += new EventHandler(btnLogOut_Click);

            btnApply.Location = new Point(363, 170);
            btnApply.Name = "btnApply";
            btnApply.Size = new Size(75, 23);
            btnApply.TabIndex = 9;
            btnApply.Text = "Apply Changes";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Click += new EventHandler(btnApply_Click);

            btnLeft.Location = new Point(363, 141);
            btnLeft.Name = "btnLeft";
            btnLeft.Size = new Size(75, 23);
            btnLeft.TabIndex = 10;
            btnLeft.Text = "Page Left";
            btnLeft.UseVisualStyleBackColor = true;

            btnRight.Location = new Point(363, 112);
            btnRight.Name = "btnRight";
            btnRight.Size = new Size(75, 23);
            btnRight.TabIndex = 11;
            btnRight.Text = "Page Right";
            btnRight.UseVisualStyleBackColor = true;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Controls.Add(btnRight);
            Controls.Add(btnLeft);
            Controls.Add(btnApply);
            Controls.Add(btnExit);
            Controls.Add(btnLogOut);
            Name = "Admin";
            Text = "Admin";
            Load += new EventHandler(Admin_Load);
            ResumeLayout(false);
        }
    }
}
