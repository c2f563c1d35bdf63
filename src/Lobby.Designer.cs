namespace Lines
{
    partial class Lobby
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.UserTitle = new System.Windows.Forms.TextBox();
            this.User1 = new System.Windows.Forms.TextBox();
            this.User2 = new System.Windows.Forms.TextBox();
            this.User3 = new System.Windows.Forms.TextBox();
            this.User4 = new System.Windows.Forms.TextBox();
            this.User6 = new System.Windows.Forms.TextBox();
            this.User8 = new System.Windows.Forms.TextBox();
            this.User5 = new System.Windows.Forms.TextBox();
            this.User7 = new System.Windows.Forms.TextBox();
            this.btnReady = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.tmrPlayerListRefresh = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // UserTitle
            // 
            this.UserTitle.Location = new System.Drawing.Point(60, 66);
            this.UserTitle.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.UserTitle.Name = "UserTitle";
            this.UserTitle.Size = new System.Drawing.Size(298, 26);
            this.UserTitle.TabIndex = 0;
            // 
            // User1
            // 
            this.User1.Location = new System.Drawing.Point(60, 106);
            this.User1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.User1.Name = "User1";
            this.User1.Size = new System.Drawing.Size(298, 26);
            this.User1.TabIndex = 1;
            // 
            // User2
            // 
            this.User2.Location = new System.Drawing.Point(60, 146);
            this.User2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.User2.Name = "User2";
            this.User2.Size = new System.Drawing.Size(298, 26);
            this.User2.TabIndex = 2;
            // 
            // User3
            // 
            this.User3.Location = new System.Drawing.Point(60, 186);
            this.User3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.User3.Name = "User3";
            this.User3.Size = new System.Drawing.Size(298, 26);
            this.User3.TabIndex = 3;
            // 
            // User4
            // 
            this.User4.Location = new System.Drawing.Point(60, 226);
            this.User4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.User4.Name = "User4";
            this.User4.Size = new System.Drawing.Size(298, 26);
            this.User4.TabIndex = 4;
            // 
            // User6
            // 
            this.User6.Location = new System.Drawing.Point(60, 306);
            this.User6.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.User6.Name = "User6";
            this.User6.Size = new System.Drawing.Size(298, 26);
            this.User6.TabIndex = 5;
            // 
            // User8
            // 
            this.User8.Location = new System.Drawing.Point(60, 386);
            this.User8.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.User8.Name = "User8";
            this.User8.Size = new System.Drawing.Size(298, 26);
            this.User8.TabIndex = 6;
            // 
            // User5
            // 
            this.User5.Location = new System.Drawing.Point(60, 266);
            this.User5.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.User5.Name = "User5";
            this.User5.Size = new System.Drawing.Size(298, 26);
            this.User5.TabIndex = 7;
            // 
            // User7
            // 
            this.User7.Location = new System.Drawing.Point(60, 346);
            this.User7.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.User7.Name = "User7";
            this.User7.Size = new System.Drawing.Size(298, 26);
            this.User7.TabIndex = 8;
            // 
            // btnReady
            // 
            this.btnReady.Location = new System.Drawing.Point(1050, 636);
            this.btnReady.Name = "btnReady";
            this.btnReady.Size = new System.Drawing.Size(75, 23);
            this.btnReady.TabIndex = 9;
            this.btnReady.Text = "button1";
            this.btnReady.UseVisualStyleBackColor = true;
            this.btnReady.Click += new System.EventHandler(this.btnReady_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(34, 627);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "button2";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // tmrPlayerListRefresh
            // 
            this.tmrPlayerListRefresh.Enabled = true;
            this.tmrPlayerListRefresh.Interval = 1;
            this.tmrPlayerListRefresh.Tick += new System.EventHandler(this.tmrPlayerListRefresh_Tick);
            // 
            // Lobby
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 692);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnReady);
            this.Controls.Add(this.User7);
            this.Controls.Add(this.User5);
            this.Controls.Add(this.User8);
            this.Controls.Add(this.User6);
            this.Controls.Add(this.User4);
            this.Controls.Add(this.User3);
            this.Controls.Add(this.User2);
            this.Controls.Add(this.User1);
            this.Controls.Add(this.UserTitle);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Lobby";
            this.Text = "Lobby";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisconnectFromLobbyAltF4);
            this.Load += new System.EventHandler(this.Lobby_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox UserTitle;
        private System.Windows.Forms.TextBox User1;
        private System.Windows.Forms.TextBox User2;
        private System.Windows.Forms.TextBox User3;
        private System.Windows.Forms.TextBox User4;
        private System.Windows.Forms.TextBox User6;
        private System.Windows.Forms.TextBox User8;
        private System.Windows.Forms.TextBox User5;
        private System.Windows.Forms.TextBox User7;
        private System.Windows.Forms.Button btnReady;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Timer tmrPlayerListRefresh;
    }
}
