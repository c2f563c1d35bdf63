using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace Lines
{
    public partial class Login : Form
    {
        public static bool HardClose = false;

        static string conStr;

        private string[] DBUN = new string[0];
        private string[] DBPW = new string[0];

        public Login()
        {
            InitializeComponent();
        }

        private void Login_Load(object sender, EventArgs e)
        {
            BackColor = Color.FromArgb(120, 255, 255);

            txtUsername.Left = Width / 2 - txtUsername.Width / 2;
            txtUsername.Top = Height / 3 - txtUsername.Height;
            txtUsername.Font = new Font("Comic Sans MS", 20);
            txtUsername.Text = Properties.Settings.Default["Username"].ToString();

            txtPassword.Left = Width / 2 - txtUsername.Width / 2;
            txtPassword.Top = txtUsername.Top + txtUsername.Height;
            txtPassword.Font = new Font("Comic Sans MS", 20);
            txtPassword.Text = Properties.Settings.Default["Password"].ToString();

            btnLogin.Left = Width / 2 - btnLogin.Width / 2;
            btnLogin.Top = Height / 3 * 2 - btnLogin.Height;
            btnLogin.BackColor = DefaultBackColor;
            btnLogin.Font = new Font("Comic Sans MS", 10);
            btnLogin.Text = "Login";
        }

        private void Login_Closed(object sender, EventArgs e)
        {
            Properties.Settings.Default["Username"] = txtUsername.Text;
            Properties.Settings.Default["Password"] = txtPassword.Text;

            Properties.Settings.Default.Save();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (txtUsername.Text.Length != 0 && txtPassword.Text.Length != 0)
            {
                Array.Resize(ref DBUN, 0);
                Array.Resize(ref DBPW, 0);

                string conIP = "server.example";
                string conUN = "<db-user>";
                string conDBN = "Tanks";
                string conPort = "3306";
                string conPW = "<db-password>";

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
                            Array.Resize(ref DBUN, DBUN.Length + 1);
                            DBUN[index] = reader["username"].ToString();
                            Array.Resize(ref DBPW, DBPW.Length + 1);
                            DBPW[index] = reader["password"].ToString();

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

                for (int i = 0; i < DBUN.Length; i++)
                {
                    if (txtUsername.Text == DBUN[i] && txtPassword.Text == DBPW[i])
                    {
                        Admin admin = new Admin();
                        if (txtUsername.Text == "")
                        {
                            Admin.username = "@Anom0";
                            System.Environment.Exit(0);
                        }
                        else
                        {
                            Admin.username = txtUsername.Text;

                            admin.Show();

                            Close();

                            return;
                        }
                    }
                }
                HardClose = false;
                MessageBox.Show("Incorrect Credentials","Error");
            }
            else
            {
                HardClose = false;
                MessageBox.Show("Please enter both fields.", "Error");
            }
        }
    }
}
