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

        public Lobby()
        {
            InitializeComponent();
        }

        private void Lobby_Load(object sender, EventArgs e)
        {
            Topics[0] = "assignments/MAC/Tanks/btn/0";
            Topics[1] = "assignments/MAC/Tanks/prev/0";

            Qos[0] = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;
            Qos[1] = MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE;

            Program.client.Subscribe(Topics, Qos);
            Program.client.MqttMsgPublishReceived += recieveMessage;

            txtBox.Add("txtBox0", new TextBox());
            txtBox["txtBox0"].Top = 0;
            txtBox["txtBox0"].Left = 0;
            txtBox["txtBox0"].Width = Width / 10 * 8;
            txtBox["txtBox0"].Font = new Font("Comic Sans MS", 10);
            txtBox["txtBox0"].ReadOnly = true;
            Controls.Add(txtBox["txtBox0"]);

            btnGo.Add("btnGo", new Button());
            btnGo["btnGo"].Top = 0;
            btnGo["btnGo"].Left = Width / 10 * 8;
            btnGo["btnGo"].Width = Width / 5;
            btnGo["btnGo"].Height = txtBox["txtBox0"].Height;
            btnGo["btnGo"].Font = new Font("Comic Sans MS", 10);
            btnGo["btnGo"].Name = "0";
            btnGo["btnGo"].Click += button_click_Go;
            btnGo["btnGo"].Text = "Go";
            Controls.Add(btnGo["btnGo"]);
        }

        protected void button_click_Go(object sender, EventArgs e)
        {
            go = !go;
        }

        void recieveMessage(Object sender,
           uPLibrary.Networking.M2Mqtt.Messages.MqttMsgPublishEventArgs e)
        {
            if (e.Topic == Topics[0])
            {
                go = true;

                Program.client.Publish(Topics[0], Encoding.UTF8.GetBytes("bleh"), MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE, false);

                Close();
            }
            if (e.Topic == Topics[1])
            {
                color = Encoding.UTF8.GetString(e.Message);

                object sh = new object();
                while (true)
                {
                    lock (sh)
                    {
                        BackColor = Color.FromArgb(int.Parse(color));
                        if (BackColor == Color.FromArgb(int.Parse(color)))
                        {
                            BackColor = Color.FromArgb(int.Parse(color));
                            break;
                        }
                    }
                }
            }
        }
    }
}
