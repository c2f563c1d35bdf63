/*
 * Lobby screen driven from the controller through the shared MQTT client. It subscribes to four
 * controller topics, shows the latest colour code in a read-only box and recolours itself. It
 * closes when the controller button sends "0", acknowledging by publishing to the done topic. The
 * Go button and that button message both set the static go flag.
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
    public partial class SlidingLobby : Form
    {
        public static string color = "120255255";
        public static bool go = false;

        /// <summary>
        /// The handler matches topics by position: index 1 is the button topic, 2 the colour topic
        /// and 3 the done topic it publishes to.
        /// </summary>
        static string[] Topics = new string[4];
        static byte[] Qos = new byte[4];

        private Dictionary<string, TextBox> txtBox = new Dictionary<string, TextBox>();
        private Dictionary<string, Button> btnGo = new Dictionary<string, Button>();

        public SlidingLobby()
        {
            InitializeComponent();
        }

        private void SlidingLobby_Load(object sender, EventArgs e)
        {
            Topics[0] = "assignments/MAC/Tanks";
            Topics[1] = "assignments/MAC/Tanks/btn/0";
            Topics[2] = "assignments/MAC/Tanks/prev/0";
            Topics[3] = "assignments/MAC/Tanks/done/0";

            // QoS values pair with Topics by index in Subscribe.
            Qos[0] = MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE;
            Qos[1] = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;
            Qos[2] = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;
            Qos[3] = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;

            Program.client.Subscribe(Topics, Qos);
            Program.client.MqttMsgPublishReceived += recieveMessage;
            Disposed += delegate { Program.client.MqttMsgPublishReceived -= recieveMessage; }; //a closed lobby takes no more messages

            txtBox.Add("txtBox0", new TextBox());
            txtBox["txtBox0"].Top = Height / 20;
            txtBox["txtBox0"].Left = Width / 20;
            txtBox["txtBox0"].Width = Width / 10 * 8;
            txtBox["txtBox0"].Font = new Font("Comic Sans MS", 10);
            txtBox["txtBox0"].ReadOnly = true;
            Controls.Add(txtBox["txtBox0"]);

            btnGo.Add("btnGo", new Button());
            btnGo["btnGo"].Top = Height / 20;
            btnGo["btnGo"].Left = Width / 10 * 8;
            btnGo["btnGo"].Width = Width / 5;
            btnGo["btnGo"].Height = txtBox["txtBox0"].Height;
            btnGo["btnGo"].Font = new Font("Comic Sans MS", 10);
            btnGo["btnGo"].Name = "0";
            btnGo["btnGo"].Click += button_click_Go;
            btnGo["btnGo"].Text = "Go";
            Controls.Add(btnGo["btnGo"]);

            // Repaints the form at once so the new controls show before loading ends.
            Refresh();
        }

        protected void button_click_Go(object sender, EventArgs e)
        {
            go = !go;
        }

        /// <summary>
        /// Runs on the MQTT client's thread, so control changes and the close go through
        /// BeginInvoke, while go is set directly.
        /// </summary>
        void recieveMessage(Object sender,
           uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs e)
        {
            if (e.Topic == Topics[1])
            {                
                // Only the payload "0" counts; other button payloads are ignored.
                if (Encoding.UTF8.GetString(e.Message) == "0")
                {
                    go = true;

                    Program.client.Publish(Topics[3], Encoding.UTF8.GetBytes("bleh"), MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE, false);

                    BeginInvoke((MethodInvoker)Close); //the form is closed on its own thread
                }
            }
            if (e.Topic == Topics[2])
            {
                //the colour is nine digits, red green blue, and the form is changed on its own thread
                BeginInvoke((MethodInvoker)delegate
                {
                    // Example: "120255255" shows as text and gives the colour 120, 255, 255; a
                    // payload under nine characters makes Substring throw inside this delegate.
                    txtBox["txtBox0"].Text = Encoding.UTF8.GetString(e.Message);
                    color = Encoding.UTF8.GetString(e.Message);
                    BackColor = Color.FromArgb(int.Parse(color.Substring(0, 3)), int.Parse(color.Substring(3, 3)), int.Parse(color.Substring(6, 3)));
                });
            }
        }
    }
}
