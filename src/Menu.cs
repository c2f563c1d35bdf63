using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lines
{
    public partial class Menu : Form
    {
        int cursorX;
        int cursorY;
        string username;

        public Menu()
        {

            InitializeComponent();
        }

        private void Menu_Load(object sender, EventArgs e)
        {
            // The name is copied once at load, so later changes to Login.username do not show
            // here.
            username = Login.username;

            //use the entire screen
            FormBorderStyle = FormBorderStyle.None;
            // The sizes below are taken from Width and Height after maximising, so every layout
            // value scales with the screen.
            WindowState = FormWindowState.Maximized;

            //Define Rectangle (button) sizes and positions
            btnCreate.Width = this.Width / 3;
            btnCreate.Height = this.Height / 10;
            btnCreate.Left = (this.Width / 3);
            // Tops step by three twentieths of the height and each button is two twentieths tall,
            // leaving a one-twentieth gap. At 1920x1080 each button is 640x108 at left 640, with
            // tops at 162, 324, 486, 648 and 810.
            btnCreate.Top = (this.Height / 20) * 3;

            btnJoin.Width = this.Width / 3;
            btnJoin.Height = this.Height / 10;
            btnJoin.Left = (this.Width / 3);
            btnJoin.Top = (this.Height / 20) * 6;

            btnSettings.Width = this.Width / 3;
            btnSettings.Height = this.Height / 10;
            btnSettings.Left = (this.Width / 3);
            btnSettings.Top = (this.Height / 20) * 9;

            btnLogOut.Width = this.Width / 3;
            btnLogOut.Height = this.Height / 10;
            btnLogOut.Left = (this.Width / 3);
            btnLogOut.Top = (this.Height / 20) * 12;

            btnExit.Width = this.Width / 3;
            btnExit.Height = this.Height / 10;
            btnExit.Left = (this.Width / 3);
            btnExit.Top = (this.Height / 20) * 15;

            //Define Text sizes and postions
            btnCreate.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 40));
            btnJoin.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 40));
            btnSettings.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 40));
            btnLogOut.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 40));
            btnExit.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 40));

            btnCreate.Text = "Create New Lobby";
            btnJoin.Text = "Join Lobby";
            btnSettings.Text = "Settings";
            btnLogOut.Text = "Switch Account";
            btnExit.Text = "Exit";

            lblUsername.Text = "Username: " + username;
            lblVersion.Text = "Version: Alpha";

            lblUsername.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 80));
            lblVersion.Font = new System.Drawing.Font("Comic Sans MS", (this.Width / 80));
            // This comes after the font is set so the auto-sized label is measured with its new
            // width and height.
            lblVersion.Left = this.Width - lblVersion.Width;
            lblVersion.Top = this.Height - lblVersion.Height;
            lblUsername.Left = 0;
            lblUsername.Top = this.Height - lblUsername.Height;

            // Login.RGB is read as nine digits in three-digit groups: characters 0-2 red, 3-5
            // green, 6-8 blue. For example "255128000" gives (255, 128, 0). Fewer than nine
            // characters, a non-digit or a group above 255 throws here.
            this.BackColor = Color.FromArgb(int.Parse(Login.RGB[0].ToString() + Login.RGB[1].ToString() + Login.RGB[2].ToString()), //Set background colour
                int.Parse(Login.RGB[3].ToString() + Login.RGB[4].ToString() + Login.RGB[5].ToString()),
                int.Parse(Login.RGB[6].ToString() + Login.RGB[7].ToString() + Login.RGB[8].ToString()));

            // Only the green group decides the label colour. For example "200100050" has green
            // 100, which is under 120, so the labels turn white.
            if (int.Parse(Login.RGB[3].ToString() + Login.RGB[4].ToString() + Login.RGB[5].ToString()) < 120) //If user has decided to select a dark green
            {
                lblUsername.ForeColor = Color.White; //Set the colour of these labels to white so you can read them against the background
                lblVersion.ForeColor = Color.White;
            }
            else
            {
                lblUsername.ForeColor = Color.Black;
                lblVersion.ForeColor = Color.Black;
            }

        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            CreateLobby frm = new CreateLobby();
            frm.Show();
            // The next form is shown before this one closes.
            Close();
        }

        private void btnJoin_Click(object sender, EventArgs e)
        {
            JoinLobby frm = new JoinLobby();
            frm.Show();
            Close();
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            Settings frm = new Settings();
            frm.Show();
            Close();
        }

        private void btnLogOut_Click(object sender, EventArgs e)
        {
            Login frm = new Login();
            frm.Show();
            Close();
        }

        private void tmrGeneral_Tick(object sender, EventArgs e)
        { //The timer checks and executes code every 1000th of a second, this is faster than most humans can click on something.

            Point cursor = PointToClient(Cursor.Position); //The mouse on this form
            cursorX = cursor.X; //The x position of the mouse
            cursorY = cursor.Y; //The y position of the mouse

            // The comparisons are strict, so a cursor on the button's edge pixel counts as
            // outside.
            if (cursorX > btnCreate.Left //If the mouse is colliding with the button
            && cursorX < btnCreate.Left + btnCreate.Width
            && cursorY > btnCreate.Top
            && cursorY < btnCreate.Top + btnCreate.Height) //Colour it grey if the mouse is on the button
            {
                //if the mouse is between the controls borders, then
                btnCreate.BackColor = Color.DarkGray;
            }

            else //else reset it to the default colour
            {
                // This resets to the shared control default, not to any colour the button had
                // before.
                btnCreate.BackColor = DefaultBackColor;
            }

            if (cursorX > btnJoin.Left //If the mouse is colliding with the button
            && cursorX < btnJoin.Left + btnJoin.Width
            && cursorY > btnJoin.Top
            && cursorY < btnJoin.Top + btnJoin.Height) //Colour it grey if the mouse is on the button
            {
                //if the mouse is between the controls borders, then
                btnJoin.BackColor = Color.DarkGray;
            }

            else //else reset it to the default colour
            {
                btnJoin.BackColor = DefaultBackColor;
            }

            if (cursorX > btnSettings.Left //If the mouse is colliding with the button
            && cursorX < btnSettings.Left + btnSettings.Width
            && cursorY > btnSettings.Top
            && cursorY < btnSettings.Top + btnSettings.Height) //Colour it grey if the mouse is on the button
            {
                //if the mouse is between the controls borders, then
                btnSettings.BackColor = Color.DarkGray;
            }

            else //else reset it to the default colour
            {
                btnSettings.BackColor = DefaultBackColor;
            }

            if (cursorX > btnLogOut.Left //If the mouse is colliding with the button
            && cursorX < btnLogOut.Left + btnLogOut.Width
            && cursorY > btnLogOut.Top
            && cursorY < btnLogOut.Top + btnLogOut.Height) //Colour it grey if the mouse is on the button
            {
                //if the mouse is between the controls borders, then
                btnLogOut.BackColor = Color.DarkGray;
            }

            else //else reset it to the default colour
            {
                btnLogOut.BackColor = DefaultBackColor;
            }

            if (cursorX > btnExit.Left //If the mouse is colliding with the button
            && cursorX < btnExit.Left + btnExit.Width
            && cursorY > btnExit.Top
            && cursorY < btnExit.Top + btnExit.Height) //Colour it grey if the mouse is on the button
            {
                //if the mouse is between the controls borders, then
                btnExit.BackColor = Color.DarkGray;
            }

            else //else reset it to the default colour
            {
                btnExit.BackColor = DefaultBackColor;
            }


            // Each button is repainted on every tick, whether or not its colour changed.
            btnCreate.Refresh();
            btnJoin.Refresh();
            btnSettings.Refresh();
            btnLogOut.Refresh();
            btnExit.Refresh();

        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // This ends the whole process with code 0, whatever other forms are open.
            Environment.Exit(0); //Exit program
        }
    }
}
