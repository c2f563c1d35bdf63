using System;
using System.Windows.Forms;
using uPLibrary.Networking.M2Mqtt;
using System.Net;

namespace Lines
{
    static class Program
    {
        public static MqttClient client;
        public static string serverIP = "server.example";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            do
            {
                string message;
                string caption;
                MessageBoxButtons buttons;
                DialogResult result;

                message = "Please enter Server IP.";
                caption = "Input";
                buttons = MessageBoxButtons.OK;

                result = MessageBox.Show(message, caption, buttons);

                serverIP = Microsoft.VisualBasic.Interaction.InputBox("Serber IP", caption);
                while (true)
                {
                    try
                    {
                        client = new MqttClient(IPAddress.Parse(serverIP));
                        client.Connect(Guid.NewGuid().ToString());
                        break;
                    }
                    catch
                    {
                        serverIP = Microsoft.VisualBasic.Interaction.InputBox("Please enter Server IP.", caption);
                    }
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Login());
            } while (Login.HardClose);
        }
    }
}
