/*
 * Stores both login boxes in the user settings when the form closes, so Login_Load can refill them
 * on the next start.
 */
using System;
using System.Windows.Forms;

namespace Lines
{
    public partial class Login : Form
    {
        public static bool HardClose = false;

        private void Login_Closed(object sender, EventArgs e)
        {
            Properties.Settings.Default["Username"] = txtUsername.Text;
            Properties.Settings.Default["Password"] = txtPassword.Text;

            Properties.Settings.Default.Save();
        }
    }
}
