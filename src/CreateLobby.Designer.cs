namespace Lines
{
    partial class CreateLobby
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
            this.lblCreate = new System.Windows.Forms.Label();
            this.txtLobbyName = new System.Windows.Forms.TextBox();
            this.txtLobbyPswd = new System.Windows.Forms.TextBox();
            this.CheckBoxPassword = new System.Windows.Forms.CheckBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.CheckBoxSwamp = new System.Windows.Forms.CheckBox();
            this.CheckBoxSnow = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlains = new System.Windows.Forms.CheckBox();
            this.CheckBoxDesert = new System.Windows.Forms.CheckBox();
            this.lblMaps = new System.Windows.Forms.Label();
            this.ScrPlayers = new System.Windows.Forms.HScrollBar();
            this.lblConnect = new System.Windows.Forms.Label();
            this.lblPlayers = new System.Windows.Forms.Label();
            this.lblLobbyName = new System.Windows.Forms.Label();
            this.ScrWindSpeed = new System.Windows.Forms.HScrollBar();
            this.lblWindSpeed = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.tmrScrBars = new System.Windows.Forms.Timer(this.components);
            this.ScrBarGravity = new System.Windows.Forms.HScrollBar();
            this.lblGravity = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblCreate
            // 
            this.lblCreate.AutoSize = true;
            this.lblCreate.Location = new System.Drawing.Point(54, 40);
            this.lblCreate.Name = "lblCreate";
            this.lblCreate.Size = new System.Drawing.Size(70, 13);
            this.lblCreate.TabIndex = 0;
            this.lblCreate.Text = "Create Lobby";
            // 
            // txtLobbyName
            // 
            this.txtLobbyName.Location = new System.Drawing.Point(57, 108);
            this.txtLobbyName.Name = "txtLobbyName";
            this.txtLobbyName.Size = new System.Drawing.Size(100, 20);
            this.txtLobbyName.TabIndex = 1;
            // 
            // txtLobbyPswd
            // 
            this.txtLobbyPswd.Location = new System.Drawing.Point(57, 134);
            this.txtLobbyPswd.Name = "txtLobbyPswd";
            this.txtLobbyPswd.Size = new System.Drawing.Size(100, 20);
            this.txtLobbyPswd.TabIndex = 2;
            // 
            // CheckBoxPassword
            // 
            this.CheckBoxPassword.AutoSize = true;
            this.CheckBoxPassword.Location = new System.Drawing.Point(208, 113);
            this.CheckBoxPassword.Name = "CheckBoxPassword";
            this.CheckBoxPassword.Size = new System.Drawing.Size(72, 17);
            this.CheckBoxPassword.TabIndex = 3;
            this.CheckBoxPassword.Text = "Password";
            this.CheckBoxPassword.UseVisualStyleBackColor = true;
            this.CheckBoxPassword.CheckedChanged += new System.EventHandler(this.CheckBoxPassword_CheckedChanged);
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(57, 169);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 4;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // CheckBoxSwamp
            // 
            this.CheckBoxSwamp.AutoSize = true;
            this.CheckBoxSwamp.Location = new System.Drawing.Point(220, 240);
            this.CheckBoxSwamp.Name = "CheckBoxSwamp";
            this.CheckBoxSwamp.Size = new System.Drawing.Size(61, 17);
            this.CheckBoxSwamp.TabIndex = 5;
            this.CheckBoxSwamp.Text = "Swamp";
            this.CheckBoxSwamp.UseVisualStyleBackColor = true;
            this.CheckBoxSwamp.CheckedChanged += new System.EventHandler(this.CheckBoxSwamp_CheckedChanged);
            // 
            // CheckBoxSnow
            // 
            this.CheckBoxSnow.AutoSize = true;
            this.CheckBoxSnow.Location = new System.Drawing.Point(220, 217);
            this.CheckBoxSnow.Name = "CheckBoxSnow";
            this.CheckBoxSnow.Size = new System.Drawing.Size(105, 17);
            this.CheckBoxSnow.TabIndex = 6;
            this.CheckBoxSnow.Text = "Snow Mountains";
            this.CheckBoxSnow.UseVisualStyleBackColor = true;
            this.CheckBoxSnow.CheckedChanged += new System.EventHandler(this.CheckBoxSnow_CheckedChanged);
            // 
            // CheckBoxPlains
            // 
            this.CheckBoxPlains.AutoSize = true;
            this.CheckBoxPlains.Location = new System.Drawing.Point(220, 192);
            this.CheckBoxPlains.Name = "CheckBoxPlains";
            this.CheckBoxPlains.Size = new System.Drawing.Size(54, 17);
            this.CheckBoxPlains.TabIndex = 7;
            this.CheckBoxPlains.Text = "Plains";
            this.CheckBoxPlains.UseVisualStyleBackColor = true;
            this.CheckBoxPlains.CheckedChanged += new System.EventHandler(this.CheckBoxPlains_CheckedChanged);
            // 
            // CheckBoxDesert
            // 
            this.CheckBoxDesert.AutoSize = true;
            this.CheckBoxDesert.Location = new System.Drawing.Point(220, 169);
            this.CheckBoxDesert.Name = "CheckBoxDesert";
            this.CheckBoxDesert.Size = new System.Drawing.Size(57, 17);
            this.CheckBoxDesert.TabIndex = 8;
            this.CheckBoxDesert.Text = "Desert";
            this.CheckBoxDesert.UseVisualStyleBackColor = true;
            this.CheckBoxDesert.CheckedChanged += new System.EventHandler(this.CheckBoxDesert_CheckedChanged);
            // 
            // lblMaps
            // 
            this.lblMaps.AutoSize = true;
            this.lblMaps.Location = new System.Drawing.Point(54, 59);
            this.lblMaps.Name = "lblMaps";
            this.lblMaps.Size = new System.Drawing.Size(33, 13);
            this.lblMaps.TabIndex = 9;
            this.lblMaps.Text = "Maps";
            // 
            // ScrPlayers
            // 
            this.ScrPlayers.Location = new System.Drawing.Point(323, 40);
            this.ScrPlayers.Name = "ScrPlayers";
            this.ScrPlayers.Size = new System.Drawing.Size(214, 32);
            this.ScrPlayers.TabIndex = 10;
            // 
            // lblConnect
            // 
            this.lblConnect.AutoSize = true;
            this.lblConnect.Location = new System.Drawing.Point(54, 92);
            this.lblConnect.Name = "lblConnect";
            this.lblConnect.Size = new System.Drawing.Size(61, 13);
            this.lblConnect.TabIndex = 11;
            this.lblConnect.Text = "Connection";
            // 
            // lblPlayers
            // 
            this.lblPlayers.AutoSize = true;
            this.lblPlayers.Location = new System.Drawing.Point(384, 240);
            this.lblPlayers.Name = "lblPlayers";
            this.lblPlayers.Size = new System.Drawing.Size(64, 13);
            this.lblPlayers.TabIndex = 12;
            this.lblPlayers.Text = "Max Players";
            // 
            // lblLobbyName
            // 
            this.lblLobbyName.AutoSize = true;
            this.lblLobbyName.Location = new System.Drawing.Point(384, 218);
            this.lblLobbyName.Name = "lblLobbyName";
            this.lblLobbyName.Size = new System.Drawing.Size(67, 13);
            this.lblLobbyName.TabIndex = 13;
            this.lblLobbyName.Text = "Lobby Name";
            // 
            // ScrWindSpeed
            // 
            this.ScrWindSpeed.Location = new System.Drawing.Point(323, 76);
            this.ScrWindSpeed.Name = "ScrWindSpeed";
            this.ScrWindSpeed.Size = new System.Drawing.Size(214, 32);
            this.ScrWindSpeed.TabIndex = 14;
            // 
            // lblWindSpeed
            // 
            this.lblWindSpeed.AutoSize = true;
            this.lblWindSpeed.Location = new System.Drawing.Point(384, 265);
            this.lblWindSpeed.Name = "lblWindSpeed";
            this.lblWindSpeed.Size = new System.Drawing.Size(89, 13);
            this.lblWindSpeed.TabIndex = 15;
            this.lblWindSpeed.Text = "Max Wind Speed";
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(57, 198);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 16;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // tmrScrBars
            // 
            this.tmrScrBars.Enabled = true;
            this.tmrScrBars.Interval = 1;
            this.tmrScrBars.Tick += new System.EventHandler(this.tmrScrBars_Tick);
            // 
            // ScrBarGravity
            // 
            this.ScrBarGravity.Location = new System.Drawing.Point(323, 113);
            this.ScrBarGravity.Name = "ScrBarGravity";
            this.ScrBarGravity.Size = new System.Drawing.Size(214, 32);
            this.ScrBarGravity.TabIndex = 17;
            // 
            // lblGravity
            // 
            this.lblGravity.AutoSize = true;
            this.lblGravity.Location = new System.Drawing.Point(384, 288);
            this.lblGravity.Name = "lblGravity";
            this.lblGravity.Size = new System.Drawing.Size(40, 13);
            this.lblGravity.TabIndex = 18;
            this.lblGravity.Text = "Gravity";
            // 
            // CreateLobby
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.lblGravity);
            this.Controls.Add(this.ScrBarGravity);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblWindSpeed);
            this.Controls.Add(this.ScrWindSpeed);
            this.Controls.Add(this.lblLobbyName);
            this.Controls.Add(this.lblPlayers);
            this.Controls.Add(this.lblConnect);
            this.Controls.Add(this.ScrPlayers);
            this.Controls.Add(this.lblMaps);
            this.Controls.Add(this.CheckBoxDesert);
            this.Controls.Add(this.CheckBoxPlains);
            this.Controls.Add(this.CheckBoxSnow);
            this.Controls.Add(this.CheckBoxSwamp);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.CheckBoxPassword);
            this.Controls.Add(this.txtLobbyPswd);
            this.Controls.Add(this.txtLobbyName);
            this.Controls.Add(this.lblCreate);
            this.Name = "CreateLobby";
            this.Text = "CreateLobby";
            this.Load += new System.EventHandler(this.CreateLobby_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblCreate;
        private System.Windows.Forms.TextBox txtLobbyName;
        private System.Windows.Forms.TextBox txtLobbyPswd;
        private System.Windows.Forms.CheckBox CheckBoxPassword;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.CheckBox CheckBoxSwamp;
        private System.Windows.Forms.CheckBox CheckBoxSnow;
        private System.Windows.Forms.CheckBox CheckBoxPlains;
        private System.Windows.Forms.CheckBox CheckBoxDesert;
        private System.Windows.Forms.Label lblMaps;
        private System.Windows.Forms.HScrollBar ScrPlayers;
        private System.Windows.Forms.Label lblConnect;
        private System.Windows.Forms.Label lblPlayers;
        private System.Windows.Forms.Label lblLobbyName;
        private System.Windows.Forms.HScrollBar ScrWindSpeed;
        private System.Windows.Forms.Label lblWindSpeed;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Timer tmrScrBars;
        private System.Windows.Forms.HScrollBar ScrBarGravity;
        private System.Windows.Forms.Label lblGravity;
    }
}
