namespace Projectile_Motion
{
    partial class Main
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
            this.General = new System.Windows.Forms.Timer(this.components);
            this.btnFire = new System.Windows.Forms.Button();
            this.lblAngle = new System.Windows.Forms.Label();
            this.lblIntVel = new System.Windows.Forms.Label();
            this.hScrAngle = new System.Windows.Forms.HScrollBar();
            this.hScrIntVel = new System.Windows.Forms.HScrollBar();
            this.tmrHScrBars = new System.Windows.Forms.Timer(this.components);
            this.lblAirRes = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // General
            // 
            this.General.Interval = 1;
            this.General.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnFire
            // 
            this.btnFire.Location = new System.Drawing.Point(261, 41);
            this.btnFire.Name = "btnFire";
            this.btnFire.Size = new System.Drawing.Size(78, 71);
            this.btnFire.TabIndex = 3;
            this.btnFire.Text = "Launch";
            this.btnFire.UseVisualStyleBackColor = true;
            this.btnFire.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblAngle
            // 
            this.lblAngle.AutoSize = true;
            this.lblAngle.Location = new System.Drawing.Point(27, 61);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Size = new System.Drawing.Size(34, 13);
            this.lblAngle.TabIndex = 7;
            this.lblAngle.Text = "Angle";
            // 
            // lblIntVel
            // 
            this.lblIntVel.AutoSize = true;
            this.lblIntVel.Location = new System.Drawing.Point(12, 98);
            this.lblIntVel.Name = "lblIntVel";
            this.lblIntVel.Size = new System.Drawing.Size(71, 13);
            this.lblIntVel.TabIndex = 8;
            this.lblIntVel.Text = "Initial Velocity";
            // 
            // hScrAngle
            // 
            this.hScrAngle.Location = new System.Drawing.Point(85, 61);
            this.hScrAngle.Name = "hScrAngle";
            this.hScrAngle.Size = new System.Drawing.Size(158, 25);
            this.hScrAngle.TabIndex = 11;
            // 
            // hScrIntVel
            // 
            this.hScrIntVel.Location = new System.Drawing.Point(85, 90);
            this.hScrIntVel.Name = "hScrIntVel";
            this.hScrIntVel.Size = new System.Drawing.Size(158, 25);
            this.hScrIntVel.TabIndex = 12;
            // 
            // tmrHScrBars
            // 
            this.tmrHScrBars.Enabled = true;
            this.tmrHScrBars.Interval = 1;
            this.tmrHScrBars.Tick += new System.EventHandler(this.tmrHScrBars_Tick);
            // 
            // lblAirRes
            // 
            this.lblAirRes.AutoSize = true;
            this.lblAirRes.Location = new System.Drawing.Point(98, 190);
            this.lblAirRes.Name = "lblAirRes";
            this.lblAirRes.Size = new System.Drawing.Size(48, 13);
            this.lblAirRes.TabIndex = 13;
            this.lblAirRes.Text = "lblAirRes";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.lblAirRes);
            this.Controls.Add(this.hScrIntVel);
            this.Controls.Add(this.hScrAngle);
            this.Controls.Add(this.lblIntVel);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.btnFire);
            this.Name = "Main";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisconnectFromLobby);
        }

        private System.Windows.Forms.Timer General;
        private System.Windows.Forms.Button btnFire;
        private System.Windows.Forms.Label lblAngle;
        private System.Windows.Forms.Label lblIntVel;
        private System.Windows.Forms.HScrollBar hScrAngle;
        private System.Windows.Forms.HScrollBar hScrIntVel;
        private System.Windows.Forms.Timer tmrHScrBars;
        private System.Windows.Forms.Label lblAirRes;
    }
}
