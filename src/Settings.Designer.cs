namespace Lines
{
    partial class Settings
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
            this.lblSettings = new System.Windows.Forms.Label();
            this.lblRed = new System.Windows.Forms.Label();
            this.lblGreen = new System.Windows.Forms.Label();
            this.lblBlue = new System.Windows.Forms.Label();
            this.lblVolume = new System.Windows.Forms.Label();
            this.ScrRed = new System.Windows.Forms.HScrollBar();
            this.ScrGreen = new System.Windows.Forms.HScrollBar();
            this.ScrBlue = new System.Windows.Forms.HScrollBar();
            this.ScrVolume = new System.Windows.Forms.HScrollBar();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tmrScrBars = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblSettings
            // 
            this.lblSettings.AutoSize = true;
            this.lblSettings.Location = new System.Drawing.Point(54, 20);
            this.lblSettings.Name = "lblSettings";
            this.lblSettings.TabIndex = 0;
            this.lblSettings.Text = "Settings";
            // 
            // lblRed
            // 
            this.lblRed.AutoSize = true;
            this.lblRed.Location = new System.Drawing.Point(54, 50);
            this.lblRed.Name = "lblRed";
            this.lblRed.TabIndex = 1;
            this.lblRed.Text = "Red";
            // 
            // lblGreen
            // 
            this.lblGreen.AutoSize = true;
            this.lblGreen.Location = new System.Drawing.Point(54, 80);
            this.lblGreen.Name = "lblGreen";
            this.lblGreen.TabIndex = 2;
            this.lblGreen.Text = "Green";
            // 
            // lblBlue
            // 
            this.lblBlue.AutoSize = true;
            this.lblBlue.Location = new System.Drawing.Point(54, 110);
            this.lblBlue.Name = "lblBlue";
            this.lblBlue.TabIndex = 3;
            this.lblBlue.Text = "Blue";
            // 
            // lblVolume
            // 
            this.lblVolume.AutoSize = true;
            this.lblVolume.Location = new System.Drawing.Point(54, 140);
            this.lblVolume.Name = "lblVolume";
            this.lblVolume.TabIndex = 4;
            this.lblVolume.Text = "Volume";
            // 
            // ScrRed
            // 
            this.ScrRed.Location = new System.Drawing.Point(323, 40);
            this.ScrRed.Name = "ScrRed";
            this.ScrRed.Size = new System.Drawing.Size(214, 32);
            this.ScrRed.TabIndex = 5;
            // 
            // ScrGreen
            // 
            this.ScrGreen.Location = new System.Drawing.Point(323, 76);
            this.ScrGreen.Name = "ScrGreen";
            this.ScrGreen.Size = new System.Drawing.Size(214, 32);
            this.ScrGreen.TabIndex = 6;
            // 
            // ScrBlue
            // 
            this.ScrBlue.Location = new System.Drawing.Point(323, 112);
            this.ScrBlue.Name = "ScrBlue";
            this.ScrBlue.Size = new System.Drawing.Size(214, 32);
            this.ScrBlue.TabIndex = 7;
            // 
            // ScrVolume
            // 
            this.ScrVolume.Location = new System.Drawing.Point(323, 148);
            this.ScrVolume.Name = "ScrVolume";
            this.ScrVolume.Size = new System.Drawing.Size(214, 32);
            this.ScrVolume.TabIndex = 8;
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(57, 300);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 9;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(57, 330);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tmrScrBars
            // 
            this.tmrScrBars.Enabled = true;
            this.tmrScrBars.Interval = 1;
            this.tmrScrBars.Tick += new System.EventHandler(this.tmrScrBars_Tick);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.ScrVolume);
            this.Controls.Add(this.ScrBlue);
            this.Controls.Add(this.ScrGreen);
            this.Controls.Add(this.ScrRed);
            this.Controls.Add(this.lblVolume);
            this.Controls.Add(this.lblBlue);
            this.Controls.Add(this.lblGreen);
            this.Controls.Add(this.lblRed);
            this.Controls.Add(this.lblSettings);
            this.Name = "Settings";
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.Settings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSettings;
        private System.Windows.Forms.Label lblRed;
        private System.Windows.Forms.Label lblGreen;
        private System.Windows.Forms.Label lblBlue;
        private System.Windows.Forms.Label lblVolume;
        private System.Windows.Forms.HScrollBar ScrRed;
        private System.Windows.Forms.HScrollBar ScrGreen;
        private System.Windows.Forms.HScrollBar ScrBlue;
        private System.Windows.Forms.HScrollBar ScrVolume;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Timer tmrScrBars;
    }
}
