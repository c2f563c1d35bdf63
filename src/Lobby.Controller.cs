/*
 * Adds controller input to the lobby form. The Go button and a button message both set the static
 * go flag, which the player list timer in Lobby polls to start the game, while a colour message
 * recolours the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace Lines
{
    public partial class Lobby : Form
    {
        public static string color = "120255255";
        public static bool go = false;

        static string[] Topics = new string[2];
        static byte[] Qos = new byte[2];

        private Dictionary<string, TextBox> txtBox = new Dictionary<string, TextBox>();
        private Dictionary<string, Button> btnGo = new Dictionary<string, Button>();

        protected void button_click_Go(object sender, EventArgs e)
        {
            // Toggles rather than sets, so a second click before the next timer tick cancels the
            // start.
            go = !go;
        }

        void recieveMessage(Object sender,
           uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs e)
        {
            if (e.Topic == Topics[0])
            {
                go = true;

                Program.client.Publish("assignments/MAC/Tanks/done/0", Encoding.UTF8.GetBytes("bleh"), MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE, false);
            }
            if (e.Topic == Topics[1])
            {
                color = Encoding.UTF8.GetString(e.Message);

                //the colour is nine digits, red green blue, and the form is changed on its own thread
                BeginInvoke((MethodInvoker)delegate
                {
                    // Example: "120255255" splits into 120, 255 and 255.
                    BackColor = Color.FromArgb(int.Parse(color.Substring(0, 3)), int.Parse(color.Substring(3, 3)), int.Parse(color.Substring(6, 3)));
                });
            }
        }
    }
}
