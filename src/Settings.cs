/*
 * Shows a full-screen form where the logged-in player sets the background colour with three 0–255
 * bars and the volume with a 0–100 bar, starting from Login.RGB and Login.Volume. A timer keeps
 * each label showing its bar's value. Save writes the values to the player's row in the Users
 * table, copies them into Login and opens Menu. Back opens Menu without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Lines
{
    /// <summary>
    /// lets the player choose the account's background colour and volume
    /// </summary>
    public partial class Settings : Form
    {
        /// <summary>
        /// Built in Settings_Load and read by btnSave_Click, so Save works only after Load has run.
        /// </summary>
        private static string conStr;

        public Settings()
        {
            InitializeComponent();
        }

        private void Settings_Load(object sender, EventArgs e)
        {
            string server = Program.serverIP;
            string user = "pi";
            string database = "Tanks";
            string port = "3306";
            string password = "<DB_PASSWORD>";
            conStr = "server=" + server + ";user=" + user + ";database=" + database + ";port=" + port + ";password=" + password + ";";

            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;

            lblSettings.Font = new Font("Comic Sans MS", (Width / 30), FontStyle.Underline);
            lblSettings.Left = (Width / 2) - (lblSettings.Width / 2);
            lblSettings.Top = (Height / 8);

            //one label and one scroll bar a row, each row below the last
            Label[] labels = { lblRed, lblGreen, lblBlue, lblVolume };
            HScrollBar[] bars = { ScrRed, ScrGreen, ScrBlue, ScrVolume };
            for (int i = 0; i < 4; i++)
            {
                labels[i].Font = new Font("Comic Sans MS", (Width / 80));
                labels[i].Left = (Width / 2) - (Width / 8);
                // On a 1080-high form, Height / 32 is 33, so the four labels sit at 330, 462, 594
                // and 726.
                labels[i].Top = (Height / 32) * (10 + i * 4);
                bars[i].Width = Width / 4;
                bars[i].Left = (Width / 2) - (bars[i].Width / 2);
                bars[i].Top = labels[i].Top + labels[i].Height;
                bars[i].Height = Height / 30;
                bars[i].Minimum = 0;
                bars[i].SmallChange = 1;
                bars[i].LargeChange = 1;
                bars[i].Maximum = 255;
            }
            // Only the volume bar is narrowed to 0–100, after the loop has given all four bars a
            // maximum of 255.
            ScrVolume.Maximum = 100;

            //start at the account's values
            ScrRed.Value = int.Parse(Login.RGB.Substring(0, 3));
            // Login.RGB holds three zero-padded parts, so "255128000" gives 255, 128 and 0; a part
            // above its bar's Maximum makes the Value setter throw.
            ScrGreen.Value = int.Parse(Login.RGB.Substring(3, 3));
            ScrBlue.Value = int.Parse(Login.RGB.Substring(6, 3));
            ScrVolume.Value = int.Parse(Login.Volume);

            btnBack.Font = new Font("Comic Sans MS", (Width / 50));
            btnBack.Width = Width / 6;
            btnBack.Height = Height / 8;
            btnBack.Left = 0;
            btnBack.Top = Height - btnBack.Height;
            btnSave.Font = new Font("Comic Sans MS", (Width / 50));
            btnSave.Width = Width / 6;
            btnSave.Height = Height / 8;
            btnSave.Left = Width - btnSave.Width;
            btnSave.Top = Height - btnSave.Height;

            // The colour is set only here. The tick handler changes only label text, so the
            // background does not follow the bars until a Settings form loads again.
            BackColor = Color.FromArgb(ScrRed.Value, ScrGreen.Value, ScrBlue.Value);

            //Set Label Colour based on background colour
            Color labelColour = ScrGreen.Value < 120 ? Color.White : Color.Black;
            lblSettings.ForeColor = labelColour;
            foreach (Label label in labels)
            {
                label.ForeColor = labelColour;
            }
        }

        private void tmrScrBars_Tick(object sender, EventArgs e)
        {
            lblRed.Text = "Red: " + ScrRed.Value.ToString();
            lblGreen.Text = "Green: " + ScrGreen.Value.ToString();
            lblBlue.Text = "Blue: " + ScrBlue.Value.ToString();
            lblVolume.Text = "Volume: " + ScrVolume.Value.ToString();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Menu M = new Menu();
            M.Show();
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // ToString("000") pads each part to three digits, so 7, 64 and 255 give "007064255",
            // the form Load parses back.
            string rgb = ScrRed.Value.ToString("000") + ScrGreen.Value.ToString("000") + ScrBlue.Value.ToString("000");
            string volume = ScrVolume.Value.ToString();

            // If Open or ExecuteNonQuery throws, the connection is still disposed, but Login is
            // not updated and Menu is not opened.
            using (MySqlConnection con = new MySqlConnection(conStr))
            {
                string stm = "update Tanks.Users set RGB = @rgb, Volume = @volume where username = @username;";
                MySqlCommand cmd = new MySqlCommand(stm, con);
                cmd.Parameters.AddWithValue("@rgb", rgb);
                cmd.Parameters.AddWithValue("@volume", volume);
                cmd.Parameters.AddWithValue("@username", Login.username);
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }

            // Login is updated only after the write succeeds, so the next Settings load starts
            // from the saved values.
            Login.RGB = rgb;
            Login.Volume = volume;

            Menu M = new Menu();
            M.Show();
            Close();
        }
    }
}
