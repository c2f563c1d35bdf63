// Stand-in for the Tanks game server, which is not rebuilt: a plain program that answers the two
// requests the Tanks screens publish. Tanks/MapRequest (a lobby name): writes the lobby's MapCode,
// the terrain 1-4 chosen among its Maps flags followed by a ground row for each of the columns
// 1-198, and a CurrentWindSpeed within its MaxWindSpeed. Tanks/ReturnPlayerList (a lobby name):
// publishes on Tanks/<lobby>/Refresh the accounts whose ConnectedLobby is that lobby, eight
// space-separated places with ";" for an empty one.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using MySql.Data.MySqlClient;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace GameServer
{
    public static class Program
    {
        static string conStr;
        static MqttClient client;
        static readonly Random random = new Random();

        static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "127.0.0.1");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Connects to the broker and the database on the given host and answers from then on.
        /// </summary>
        public static void Start(string host)
        {
            conStr = "server=" + host + ";user=DB_USER;database=Tanks;port=3306;password=DB_PASSWORD;";
            client = new MqttClient(host);
            client.MqttMsgPublishReceived += OnMessage;
            client.Connect("tanks-game-server-" + Guid.NewGuid());
            client.Subscribe(new[] { "Tanks/MapRequest", "Tanks/ReturnPlayerList" },
                new[] { MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE });
            Console.WriteLine("game server stand-in: answering on " + host);
        }

        static void OnMessage(object sender, MqttMsgPublishEventArgs e)
        {
            string lobby = Encoding.UTF8.GetString(e.Message);
            try
            {
                if (e.Topic == "Tanks/MapRequest")
                    MakeMap(lobby);
                else if (e.Topic == "Tanks/ReturnPlayerList")
                    SendPlayerList(lobby);
            }
            catch (Exception ex)
            {
                Console.WriteLine("game server stand-in: " + e.Topic + " " + lobby + ": " + ex.Message);
            }
        }

        static void MakeMap(string lobby)
        {
            string maps = null;
            int maxWind = 0;
            using (var con = new MySqlConnection(conStr))
            {
                con.Open();
                var cmd = new MySqlCommand("select Maps, MaxWindSpeed from Tanks.Servers where ServerName = @lobby;", con);
                cmd.Parameters.AddWithValue("@lobby", lobby);
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        maps = reader["Maps"].ToString();
                        int.TryParse(reader["MaxWindSpeed"].ToString(), out maxWind);
                    }
                }
                if (maps == null)
                    return;

                var terrains = new List<int>();
                for (int i = 0; i < maps.Length && i < 4; i++)
                {
                    if (maps[i] == '1')
                        terrains.Add(i + 1);
                }
                int terrain = terrains.Count > 0 ? terrains[random.Next(terrains.Count)] : random.Next(1, 5);

                // rolling ground: each column's top row stays within 30..90 of the rows 1..98
                var mapCode = new StringBuilder(terrain.ToString());
                int height = random.Next(50, 80);
                for (int column = 1; column <= 198; column++)
                {
                    height = Math.Max(30, Math.Min(90, height + random.Next(-2, 3)));
                    mapCode.Append(' ').Append(height);
                }
                int wind = random.Next(0, maxWind + 1);

                var update = new MySqlCommand("update Tanks.Servers set MapCode = @map, CurrentWindSpeed = @wind where ServerName = @lobby;", con);
                update.Parameters.AddWithValue("@map", mapCode.ToString());
                update.Parameters.AddWithValue("@wind", wind.ToString());
                update.Parameters.AddWithValue("@lobby", lobby);
                update.ExecuteNonQuery();
                Console.WriteLine("game server stand-in: map " + terrain + " and wind " + wind + " for " + lobby);
            }
        }

        static void SendPlayerList(string lobby)
        {
            var places = new List<string>();
            using (var con = new MySqlConnection(conStr))
            {
                con.Open();
                var cmd = new MySqlCommand("select username from Tanks.Users where ConnectedLobby = @lobby;", con);
                cmd.Parameters.AddWithValue("@lobby", lobby);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read() && places.Count < 8)
                        places.Add(reader["username"].ToString());
                }
            }
            while (places.Count < 8)
                places.Add(";");
            client.Publish("Tanks/" + lobby + "/Refresh", Encoding.UTF8.GetBytes(string.Join(" ", places)),
                MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);
            Console.WriteLine("game server stand-in: players of " + lobby + ": " + string.Join(" ", places));
        }
    }
}
