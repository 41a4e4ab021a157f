namespace eLeReSConfigurator
{
    partial class FMW
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.customRoundButton3 = new CustomRoundButton.CustomRoundButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label112 = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.customRoundButton1 = new CustomRoundButton.CustomRoundButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.customRoundButton2 = new CustomRoundButton.CustomRoundButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label57 = new System.Windows.Forms.Label();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.groupBox17.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox17
            // 
            this.groupBox17.BackColor = System.Drawing.Color.Transparent;
            this.groupBox17.Controls.Add(this.customRoundButton3);
            this.groupBox17.Controls.Add(this.radioButton2);
            this.groupBox17.Controls.Add(this.radioButton1);
            this.groupBox17.Controls.Add(this.label112);
            this.groupBox17.Controls.Add(this.progressBar2);
            this.groupBox17.Controls.Add(this.customRoundButton1);
            this.groupBox17.Controls.Add(this.textBox1);
            this.groupBox17.Controls.Add(this.customRoundButton2);
            this.groupBox17.ForeColor = System.Drawing.Color.White;
            this.groupBox17.Location = new System.Drawing.Point(12, 12);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(667, 98);
            this.groupBox17.TabIndex = 5;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Firmware";
            // 
            // customRoundButton3
            // 
            this.customRoundButton3.aa = false;
            this.customRoundButton3.BackColor = System.Drawing.Color.RoyalBlue;
            this.customRoundButton3.ForeColor = System.Drawing.Color.Yellow;
            this.customRoundButton3.Location = new System.Drawing.Point(554, 53);
            this.customRoundButton3.Name = "customRoundButton3";
            this.customRoundButton3.RoundCorners = CustomRoundButton.Corners.All;
            this.customRoundButton3.Size = new System.Drawing.Size(105, 25);
            this.customRoundButton3.TabIndex = 32;
            this.customRoundButton3.Text = "Abort upload";
            this.customRoundButton3.Visible = false;
            this.customRoundButton3.Click += new System.EventHandler(this.customRoundButton3_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButton2.Location = new System.Drawing.Point(449, 31);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(97, 17);
            this.radioButton2.TabIndex = 31;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Network server";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButton1.Location = new System.Drawing.Point(449, 61);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(67, 17);
            this.radioButton1.TabIndex = 30;
            this.radioButton1.Text = "Local file";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label112.Location = new System.Drawing.Point(204, 66);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(0, 13);
            this.label112.TabIndex = 29;
            // 
            // progressBar2
            // 
            this.progressBar2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBar2.Location = new System.Drawing.Point(21, 61);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(367, 22);
            this.progressBar2.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar2.TabIndex = 28;
            // 
            // customRoundButton1
            // 
            this.customRoundButton1.aa = false;
            this.customRoundButton1.BackColor = System.Drawing.Color.RoyalBlue;
            this.customRoundButton1.ForeColor = System.Drawing.Color.Yellow;
            this.customRoundButton1.Location = new System.Drawing.Point(397, 27);
            this.customRoundButton1.Name = "customRoundButton1";
            this.customRoundButton1.RoundCorners = CustomRoundButton.Corners.All;
            this.customRoundButton1.Size = new System.Drawing.Size(37, 25);
            this.customRoundButton1.TabIndex = 1;
            this.customRoundButton1.Text = "...";
            this.customRoundButton1.Click += new System.EventHandler(this.customRoundButton1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(18, 27);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(367, 20);
            this.textBox1.TabIndex = 0;
            // 
            // customRoundButton2
            // 
            this.customRoundButton2.aa = false;
            this.customRoundButton2.BackColor = System.Drawing.Color.RoyalBlue;
            this.customRoundButton2.ForeColor = System.Drawing.Color.Yellow;
            this.customRoundButton2.Location = new System.Drawing.Point(554, 21);
            this.customRoundButton2.Name = "customRoundButton2";
            this.customRoundButton2.RoundCorners = CustomRoundButton.Corners.All;
            this.customRoundButton2.Size = new System.Drawing.Size(105, 25);
            this.customRoundButton2.TabIndex = 2;
            this.customRoundButton2.Text = "Upload Firmware";
            this.customRoundButton2.Click += new System.EventHandler(this.customRoundButton2_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.label57);
            this.panel1.Location = new System.Drawing.Point(83, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(320, 100);
            this.panel1.TabIndex = 73;
            this.panel1.UseWaitCursor = true;
            this.panel1.Visible = false;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            this.label57.ForeColor = System.Drawing.Color.ForestGreen;
            this.label57.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label57.Location = new System.Drawing.Point(54, 37);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(206, 24);
            this.label57.TabIndex = 9;
            this.label57.Text = "Operation successful";
            this.label57.UseWaitCursor = true;
            // 
            // timer1
            // 
            this.timer1.Interval = 700;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 200;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // FMW
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(691, 123);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox17);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FMW";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Firmware update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMW_FormClosing);
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.ProgressBar progressBar2;
        private CustomRoundButton.CustomRoundButton customRoundButton1;
        private System.Windows.Forms.TextBox textBox1;
        private CustomRoundButton.CustomRoundButton customRoundButton2;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private CustomRoundButton.CustomRoundButton customRoundButton3;

    }
}
