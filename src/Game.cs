/*
 * Full-screen form that listens on the shared MQTT client started in Program; when shown it adds
 * its handler to that client and maximises itself without a border.
 */
using System;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace Lines
{
    public partial class Game : Form
    {
        private static string startValue;
        private static string selectValue;

        public Game()
        {
            InitializeComponent();
        }

        private void Game_Shown(object sender, EventArgs e)
        {
            Program.client.MqttMsgPublishReceived += recieveMessage;

            MenuStrip ms = new MenuStrip();

            Width = Screen.PrimaryScreen.Bounds.Width;
            Height = Screen.PrimaryScreen.Bounds.Height;
            WindowState = FormWindowState.Maximized;
            FormBorderStyle = FormBorderStyle.None;

            new Thread(() => Thread.CurrentThread.IsBackground = true).Start();
        }
        /// <summary>
        /// Handles only the "MAC" topic, resetting the static string that matches the payload
        /// "start" or "select" and ignoring anything else. It touches no controls, so it needs no
        /// BeginInvoke although messages arrive off the UI thread.
        /// </summary>
        void recieveMessage(Object sender, uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs e)
        {
            switch (e.Topic)
            {
                case "MAC":
                    switch (Encoding.UTF8.GetString(e.Message))
                    {
                        case "start":
                            startValue = "";
                            break;
                        case "select":
                            selectValue = "";
                            break;
                    }
                    break;
            }
        }
    }
}
