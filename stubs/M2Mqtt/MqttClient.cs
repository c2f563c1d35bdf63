// Stand-in for the M2Mqtt library, which no registry here serves: a small MQTT 3.1.1 client over
// TCP port 1883 with only the members Tanks calls. It sends, subscribes and receives at QoS 0
// whatever level is asked, and raises MqttMsgPublishReceived on its own receiving thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public class MqttClient
    {
        const int Port = 1883;
        const ushort KeepAliveSeconds = 60;

        readonly string host;
        readonly IPAddress address;
        TcpClient tcp;
        Stream stream;
        readonly object sendLock = new object();
        ushort packetId;
        Timer pingTimer;

        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;

        public MqttClient(string brokerHostName)
        {
            host = brokerHostName;
        }

        public MqttClient(IPAddress brokerIpAddress)
        {
            address = brokerIpAddress;
        }

        public byte Connect(string clientId)
        {
            tcp = new TcpClient();
            if (address != null)
                tcp.Connect(address, Port);
            else
                tcp.Connect(host, Port);
            stream = tcp.GetStream();

            var body = new List<byte>();
            AddString(body, "MQTT");
            body.Add(4);                        // protocol level 3.1.1
            body.Add(0x02);                     // clean session
            body.Add(KeepAliveSeconds >> 8);
            body.Add(KeepAliveSeconds & 0xFF);
            AddString(body, clientId);
            Send(0x10, body);

            int type;
            byte[] ack = ReadPacket(out type);
            if (type != 0x20 || ack.Length < 2 || ack[1] != 0)
            {
                tcp.Close();
                throw new IOException("MQTT broker refused the connection");
            }

            new Thread(ReceiveLoop) { IsBackground = true, Name = "MQTT receive" }.Start();
            pingTimer = new Timer(_ => TrySend(0xC0, new List<byte>()), null,
                KeepAliveSeconds * 500, KeepAliveSeconds * 500);
            return ack[1];
        }

        public ushort Subscribe(string[] topics, byte[] qosLevels)
        {
            var body = new List<byte>();
            ushort id = AddPacketId(body);
            foreach (string topic in topics)
            {
                AddString(body, topic);
                body.Add(MqttMsgBase.QOS_LEVEL_AT_MOST_ONCE);
            }
            Send(0x82, body);
            return id;
        }

        public ushort Unsubscribe(string[] topics)
        {
            var body = new List<byte>();
            ushort id = AddPacketId(body);
            foreach (string topic in topics)
            {
                AddString(body, topic);
            }
            Send(0xA2, body);
            return id;
        }

        public void Disconnect()
        {
            pingTimer.Dispose();
            Send(0xE0, new List<byte>());
            tcp.Close();
        }

        public ushort Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            var body = new List<byte>();
            AddString(body, topic);
            body.AddRange(message);
            Send((byte)(0x30 | (retain ? 1 : 0)), body);
            // This stub always gives 0, unlike M2Mqtt, whose Publish gives the identifier it
            // assigned to the message.
            return 0;
        }

        ushort AddPacketId(List<byte> body)
        {
            ushort id;
            lock (sendLock)
            {
                packetId = (ushort)(packetId % 65535 + 1);
                id = packetId;
            }
            body.Add((byte)(id >> 8));
            body.Add((byte)(id & 0xFF));
            return id;
        }

        static void AddString(List<byte> body, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            body.Add((byte)(bytes.Length >> 8));
            body.Add((byte)(bytes.Length & 0xFF));
            body.AddRange(bytes);
        }

        void Send(byte header, List<byte> body)
        {
            var packet = new List<byte> { header };
            int length = body.Count;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                packet.Add(length > 0 ? (byte)(digit | 0x80) : digit);
            } while (length > 0);
            packet.AddRange(body);
            lock (sendLock)
            {
                stream.Write(packet.ToArray(), 0, packet.Count);
                stream.Flush();
            }
        }

        void TrySend(byte header, List<byte> body)
        {
            try { Send(header, body); }
            catch (Exception) { pingTimer.Dispose(); }
        }

        byte[] ReadPacket(out int type)
        {
            int header = stream.ReadByte();
            if (header < 0)
                throw new IOException("MQTT connection closed");
            type = header & 0xF0;
            int length = 0, multiplier = 1, digit;
            do
            {
                digit = stream.ReadByte();
                if (digit < 0)
                    throw new IOException("MQTT connection closed");
                length += (digit & 0x7F) * multiplier;
                multiplier *= 128;
            } while ((digit & 0x80) != 0);

            byte[] body = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0)
                    throw new IOException("MQTT connection closed");
                read += n;
            }
            return body;
        }

        void ReceiveLoop()
        {
            try
            {
                while (true)
                {
                    int type;
                    byte[] body = ReadPacket(out type);
                    if (type != 0x30)
                        continue;
                    int topicLength = (body[0] << 8) | body[1];
                    string topic = Encoding.UTF8.GetString(body, 2, topicLength);
                    byte[] message = new byte[body.Length - 2 - topicLength];
                    Array.Copy(body, 2 + topicLength, message, 0, message.Length);
                    try
                    {
                        MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(topic, message));
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("MQTT: a handler of " + topic + " failed: " + e.Message);
                    }
                }
            }
            catch (Exception)
            {
                // the connection is gone: nothing more arrives
            }
        }
    }
}
