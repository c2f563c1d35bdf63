/*
 * At startup, asks for the server address and keeps retrying until the shared MQTT client
 * connects, then runs the login form. The chosen address stays in serverIP, which the forms also
 * use for their database connections.
 */
using System;
using System.Windows.Forms;
using uPLibrary.Networking.M2Mqtt;
using System.Net;

namespace Lines
{
    static class Program
    {
        /// <summary>
        /// Shared by the lobby and game forms, which add their own message handlers to it.
        /// </summary>
        public static MqttClient client;
        public static string serverIP = "server.example";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles(); //before the first window, as Windows Forms requires
            Application.SetCompatibleTextRenderingDefault(false);
            // The whole prompt and login cycle repeats while Login.HardClose is true when the
            // login form's message loop ends.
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
                        // IPAddress.Parse accepts only a numeric address, so a host name fails
                        // here and leads to a new prompt showing the error text.
                        client = new MqttClient(IPAddress.Parse(serverIP));
                        client.Connect(Guid.NewGuid().ToString());
                        break;
                    }
                    catch (Exception ex)
                    {
                        serverIP = Microsoft.VisualBasic.Interaction.InputBox("Please enter Server IP.\n" + ex.Message, caption);
                        if (serverIP == "") //Cancel quits
                        {
                            return;
                        }
                    }
                }

                Application.Run(new Login());
            } while (Login.HardClose);
        }
    }
}
