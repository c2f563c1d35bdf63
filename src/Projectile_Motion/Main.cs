/*
 * Runs a projectile launch in a maximized window. On load it reads the lobby's map code, wind and
 * gravity from its MySQL Servers row, then paints a 200x100 bitmap world and fills a matching int
 * grid of cell kinds. The Launch button turns the scroll-bar angle and speed into horizontal and
 * vertical start velocities and starts the General timer. Each tick of that timer works out the
 * position from elapsed time and draws the shot until it leaves the sides or bottom or reaches a
 * cell that is not sky. A second timer keeps the labels in step with the scroll bars, and closing
 * the form leaves the lobby in the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;
using MySql.Data.MySqlClient;
using Microsoft.VisualBasic.PowerPacks;
using System.Runtime.CompilerServices;
using Lines;

namespace Projectile_Motion
{
    public partial class Main : Form
    {
        LineShape Divider = new LineShape();
        PictureBoxWithInterpolationMode PicBanner = new PictureBoxWithInterpolationMode();
        //current angle
        double angle = 0.3490658503988659;
        /// <summary>
        /// Built once in Form1_Load and reused by DisconnectFromLobby, so closing relies on Load
        /// having run first.
        /// </summary>
        private static string conStr;
        //initial velocity of the projectile
        double IntVel = 20;
        //time passed between each check, used in quadratic equations
        double time = 0;
        //Horizontal and Vertical initial velocity 
        double HIntVel, VIntVel;
        //storing changes in x and y positions
        int Sx, Sy;
        /// <summary>
        /// Filled from the CurrentPlayers column while the form is closing.
        /// </summary>
        int players = 0;
        //storing positions of x and y of projectile's previous iteration
        int PrevX, PrevY;
        //storing positions of x and y, current iteration
        int CurrentPosX, CurrentPosY;
        //collection of lines
        Dictionary<string, LineShape> lines = new Dictionary<string, LineShape>();
        /// <summary>
        /// Shows the 200x100 bitmap stretched over the lower five sixths of the form;
        /// nearest-neighbour interpolation keeps each world cell a sharp block.
        /// </summary>
        PictureBoxWithInterpolationMode PicBoxMap = new PictureBoxWithInterpolationMode();
        ShapeContainer canvas;
        /// <summary>
        /// Each pixel is one world cell, indexed [x, y] like mapArray, with y growing downward.
        /// </summary>
        Bitmap map = new Bitmap(200,100);
        //map of the world
        int[,] mapArray = new int[200, 100];
        int[,] mapArrayDefault;
        //array of the heights of world
        string[] MapHeights;
        /// <summary>
        /// Divided by 100 and used as a constant horizontal acceleration, so a positive value
        /// pushes the shot toward larger x.
        /// </summary>
        double AirRes = 0.0;
        /// <summary>
        /// Stored negative and scaled by 1/20 so that it pulls Sy down. For example, a database
        /// Gravity of 9.8 becomes -0.49.
        /// </summary>
        double gravity;

        public Main()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            string connectionDetails = Program.serverIP;
            string connectionUser = "DB_USER";
            string connectionDB = "Tanks";
            string connectionPort = "3306";
            string connectionPassword = "DB_PASSWORD";
            conStr = "server="+ connectionDetails+ ";user="+ connectionUser +";database="+ connectionDB + ";port="+ connectionPort + ";password=" + connectionPassword + ";";
            //will assign values to stage according to what was passed from the other forms
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            canvas = new ShapeContainer();
            canvas.Parent = this;
            lblAngle.Text = "Angle";
            // Font size follows the maximized width with integer division, so a 1920-pixel-wide
            // form gives 24-point text.
            lblAngle.Font = new Font("Comic Sans MS", Width / 80);
            lblAngle.Left = 0;
            lblAngle.Top = 0;
            lblAngle.BackColor = Color.DarkGray;
            lblIntVel.Text = "Initial Velocity";
            lblIntVel.Font = new Font("Comic Sans MS", Width / 80);
            lblIntVel.Left = (Width / 12) * 3;
            lblIntVel.Top = 0;
            lblIntVel.BackColor = Color.DarkGray;
            hScrAngle.Height = lblAngle.Height;
            hScrAngle.Left = 0;
            hScrAngle.Top = lblAngle.Height;
            hScrAngle.Width = Width / 6;
            // A WinForms scroll bar only reaches Maximum - LargeChange + 1, so the user can pick 0
            // to 180 degrees.
            hScrAngle.Maximum = 229;
            hScrAngle.LargeChange = 50;
            hScrIntVel.Height = lblAngle.Height;
            hScrIntVel.Left = Width/12 * 3;
            hScrIntVel.Top = lblAngle.Height;
            hScrIntVel.Width = Width / 6;
            // With LargeChange 4 the reachable range is 3 to 27. tmrHScrBars_Tick shows this as 1
            // to 25.
            hScrIntVel.Minimum = 3;
            hScrIntVel.Maximum = 30;
            hScrIntVel.LargeChange = 4;
            btnFire.Text = "Launch";
            btnFire.Height = Height/ 12;
            btnFire.Width = Width/6;
            btnFire.Top = lblAngle.Height;
            btnFire.Left = Width - btnFire.Width;
            btnFire.Font = new Font("Comic Sans MS", Width / 60);

            PicBanner.Left = 0;
            PicBanner.Top = 0;
            PicBanner.Width = Width;
            PicBanner.Height = (Height / 6);
            PicBanner.BackColor = Color.DarkGray;
            PicBanner.Parent = canvas;
            PicBanner.Visible = true;
            PicBanner.BringToFront();

            Divider.X1 = 0;
            Divider.X2 = Width;
            // The divider sits on the bottom edge of the banner, which is also where PicBoxMap
            // begins.
            Divider.Y1 = PicBanner.Height;
            Divider.Y2 = PicBanner.Height;
            Divider.BorderWidth = 3;
            Divider.BorderColor = Color.Black;
            Divider.Parent = canvas;


            PicBoxMap.InterpolationMode = InterpolationMode.NearestNeighbor;
            this.Controls.Add(PicBoxMap);
            PicBoxMap.Left = 0;
            PicBoxMap.Width = Width;
            PicBoxMap.Height = (Height / 6) * 5;
            PicBoxMap.Top = Height / 6;
            PicBoxMap.SendToBack();
            PicBoxMap.BackColor = Color.Black;
            PicBoxMap.SizeMode = PictureBoxSizeMode.StretchImage;
            //generate a world

            Thread.Sleep(3000);

            string MapCode = "";

            using (MySqlConnection connection = new MySqlConnection(conStr))
            {
                //defining the select query
                string selectQuery = "select * from Tanks.Servers where serverName = @serverName;";

                //Specify the command for what we want to do
                MySqlCommand command = new MySqlCommand(selectQuery, connection);
                // The lobby name from Login selects the row. If several rows match, the loop below
                // keeps the values from the last one.
                command.Parameters.AddWithValue("@serverName", Login.LobbyName);

                //open the connection which we have connected
                connection.Open();



                //We need executereader to run the query and return back a set of results. 

                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    if (reader.HasRows)
                    {
                        MapCode = reader["MapCode"].ToString();
                        AirRes = double.Parse(reader["CurrentWindSpeed"].ToString());
                        // Negated here so that upward is positive in the Sy formula in
                        // timer1_Tick.
                        gravity = -double.Parse(reader["Gravity"].ToString()) / 20;
                    }
                }

                reader.Close();
                connection.Close();
            }
            lblAirRes.Text = AirRes.ToString();
            // Split() with no arguments splits on whitespace. Token 0 is the terrain kind, and
            // tokens 1 to 198 are the row where ground starts in each inner column.
            MapHeights = MapCode.Split();

            string terrain = MapHeights[0];
            // The left and right columns become border cells (code 0). Any shot that touches them
            // counts as a hit.
            for (int i = 0; i < 100; i++)
            {
                map.SetPixel(0, i, Color.Black);
                map.SetPixel(199, i, Color.Black);
                mapArray[0, i] = 0;
                mapArray[199, i] = 0;
            }
            for (int i = 0; i < 200; i++)
            {
                map.SetPixel(i, 0, Color.Black);
                map.SetPixel(i, 99, Color.Black);
                mapArray[i, 0] = 0;
                mapArray[i, 99] = 0;
            }
            for (int i = 1; i < 199; i++)
            {

                // Ground fills from the column's height down to row 98, just above the bottom
                // border. For example, a height of 60 makes rows 60 to 98 ground.
                for (int j = int.Parse(MapHeights[i]); j < 99; j++)
                {
                    if (terrain == "1")
                    {
                        map.SetPixel(i, j, Color.SandyBrown);
                        mapArray[i, j] = 2;
                    }
                    if (terrain == "2")
                    {
                        map.SetPixel(i, j, Color.Green);
                        mapArray[i, j] = 1;
                    }
                    if (terrain == "3")
                    {
                        map.SetPixel(i, j, Color.Snow);
                        mapArray[i, j] = 3;
                    }
                    if (terrain == "4")
                    {
                        map.SetPixel(i, j, Color.DarkSeaGreen);
                        mapArray[i, j] = 4;
                    }

                }
                //background sky
                for (int j = 1; j < int.Parse(MapHeights[i]); j++)
                {
                    map.SetPixel(i, j, Color.LightBlue);
                    mapArray[i, j] = 5;
                }
            }
            PicBoxMap.Image = map;
            //Set Spawn locations
            mapArrayDefault = mapArray;
            CurrentPosX = 20;
            // The spawn point is column 20, one row above that column's ground surface, so the
            // first cell is sky.
            CurrentPosY = int.Parse(MapHeights[CurrentPosX])-1;
            PrevX = CurrentPosX;
            PrevY = CurrentPosY;
        }
        /// <summary>
        /// Computes the offset from the launch point for the current time and ends the shot when it
        /// leaves the sides or bottom or hits a cell that is not sky. For example, at 45 degrees
        /// with speed 10, no wind and gravity -0.49, at time 1 Sx = round(7.07) = 7 and Sy =
        /// round(6.825) = 7, so the shot is drawn at column 27, seven rows above the spawn row.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            //parabola
            Sx = int.Parse((Math.Round((HIntVel * time) + (0.5 * (AirRes/100) * (time * time)), 0)).ToString());
            Sy = int.Parse((Math.Round((VIntVel * time) + (0.5 * gravity * (time * time)), 0)).ToString());
            // Sx and Sy are offsets from the launch point, not per-tick steps, so the bounds test
            // adds them to CurrentPosX. Column 199 and row 99 are the last valid indexes.
            if (CurrentPosX + Sx > 199 || CurrentPosX + Sx < 0 || -Sy + CurrentPosY > 99)
            {
                General.Stop();
                time = 0;
            }
            //y velocity is upwards, since the top left is 0 we need to invert Sy
            else if (-Sy + CurrentPosY > 0)
            {
                // Trail cells (6) are let through so the shot never collides with its own path.
                if (mapArray[CurrentPosX + Sx, -Sy + CurrentPosY] != 5 && mapArray[CurrentPosX + Sx, -Sy + CurrentPosY] != 6)
                {
                    General.Stop();
                    time = 0;
                    // Erases the last drawn position so the projectile disappears when it hits
                    // something.
                    map.SetPixel(PrevX, PrevY, Color.LightBlue);
                }
                else
                {
                    map.SetPixel(PrevX, PrevY, Color.LightBlue);
                    PrevX = CurrentPosX + Sx;
                    PrevY = -Sy + CurrentPosY;
                    map.SetPixel((CurrentPosX + Sx), (-Sy + CurrentPosY), Color.Red);
                    // The cell keeps code 6 after its pixel is repainted light blue, so the path
                    // stays passable.
                    mapArray[CurrentPosX + Sx, -Sy + CurrentPosY] = 6;
                    // Each tick moves the formula forward by 0.2 time units, not by real elapsed
                    // time.
                    time = time + 0.2;
                }
            }
            else
            {
                map.SetPixel(PrevX, PrevY, Color.LightBlue);
                time = time + 0.2;
            }
            PicBoxMap.Image = map;


        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Resetting time makes each launch start again at offset zero from CurrentPosX and
            // CurrentPosY.
            time = 0;
            // The scroll value in degrees is turned into radians for Math.Cos and Math.Sin.
            angle = hScrAngle.Value * (Math.PI / 180);
            IntVel = hScrIntVel.Value;

            HIntVel = Math.Cos(angle) * IntVel;
            VIntVel = Math.Sin(angle) * IntVel;

            General.Start();
           
        }


        private void tmrHScrBars_Tick(object sender, EventArgs e)
        {
            lblAngle.Text = "Angle: " +  hScrAngle.Value.ToString() + "°";
            // The scroll value minus 2 is shown, so a value of 3 reads as 1.
            lblIntVel.Text = "Initial Velocity: " + (Math.Round(double.Parse(hScrIntVel.Value.ToString()), 0) - 2).ToString();
        }
        /// <summary>
        /// Runs on FormClosing. When a lobby is set and the user confirms, it lowers the lobby's
        /// player count, deletes every server row whose count is 0 and clears the user's
        /// ConnectedLobby before showing the menu. Answering No cancels the close.
        /// </summary>
        public void DisconnectFromLobby(object sender, CancelEventArgs e)
        {
            if (Login.LobbyName != "")
            {
                DialogResult DialogCancel = MessageBox.Show("Are you sure you would like to exit?", "Tanks: " + Login.LobbyName, MessageBoxButtons.YesNo);
                if (DialogCancel == DialogResult.Yes)
                {
                    using (MySqlConnection connection = new MySqlConnection(conStr))
                    {
                        //defining the select query
                        string GetPlayersQuery = "select * from Tanks.Servers where serverName = @serverName;";


                        //Specify the command for what we want to do
                        MySqlCommand GetPlayersCommand = new MySqlCommand(GetPlayersQuery, connection);
                        GetPlayersCommand.Parameters.AddWithValue("@serverName", Login.LobbyName);


                        //open the connection which we have connected
                        connection.Open();


                        //We need executereader to run the query and return back a set of results. 
                        MySqlDataReader reader = GetPlayersCommand.ExecuteReader();
                        while (reader.Read())
                        {
                            if (reader.HasRows)
                            {
                                players = int.Parse(reader["CurrentPlayers"].ToString());
                            }
                        }

                        reader.Close();
                        connection.Close();
                        players -= 1;

                        // The count is lowered in the database itself, so players leaving at the
                        // same moment are all counted.
                        string UpdateQuery = "update Tanks.Servers set CurrentPlayers = CurrentPlayers - 1 where serverName = @serverName;";

                        MySqlCommand command = new MySqlCommand(UpdateQuery, connection);
                        command.Parameters.AddWithValue("@serverName", Login.LobbyName);

                        // The connection closed after the read is opened again for each following
                        // command.
                        connection.Open();

                        command.ExecuteNonQuery();

                        connection.Close();



                        //delete server data
                        string deleteQuery1 = "delete from Tanks.Servers where CurrentPlayers = '0';";


                        MySqlCommand deleteCommand1 = new MySqlCommand(deleteQuery1, connection);

                        connection.Open();
                        deleteCommand1.ExecuteNonQuery();
                        connection.Close();

                        string LobbyDisonnectQuery = "update Tanks.Users set ConnectedLobby = '' where username = @username;";

                        MySqlCommand LobbyDisonnectCommand = new MySqlCommand(LobbyDisonnectQuery, connection);
                        LobbyDisonnectCommand.Parameters.AddWithValue("@username", Login.username);

                        connection.Open();
                        LobbyDisonnectCommand.ExecuteNonQuery();
                        connection.Close();
                    }
                    // Clearing the name before this.Close() means the closing event raised by that
                    // call skips the confirmation.
                    Login.LobbyName = "";
                    Lines.Menu mainMenu = new Lines.Menu();
                    mainMenu.Show();
                    this.Close();
                }
                if (DialogCancel == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// A PictureBox that applies a chosen interpolation mode when it paints a stretched image.
        /// </summary>
        public class PictureBoxWithInterpolationMode : PictureBox
        {
            public InterpolationMode InterpolationMode { get; set; }
            protected override void OnPaint(PaintEventArgs paintEventArgs)
            {
                // Set before base.OnPaint so that the image drawing inside the base method uses
                // this mode.
                paintEventArgs.Graphics.InterpolationMode = InterpolationMode;
                base.OnPaint(paintEventArgs);
            }
        }
    }
}
