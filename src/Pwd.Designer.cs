using System;
using System.Drawing;
using System.Windows.Forms;

namespace eLeReSConfigurator {
    public partial class pwd : Form {
        private System.ComponentModel.IContainer components = null;
        private FMW par;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.customRoundButton1 = new CustomRoundButton.CustomRoundButton();
            this.customRoundButton14 = new CustomRoundButton.CustomRoundButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Password";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(71, 24);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(225, 20);
            this.textBox1.TabIndex = 1;
            // 
            // customRoundButton1
            // 
            this.customRoundButton1.aa = false;
            this.customRoundButton1.BackColor = System.Drawing.Color.RoyalBlue;
            this.customRoundButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.customRoundButton1.ForeColor = System.Drawing.Color.Yellow;
            this.customRoundButton1.Location = new System.Drawing.Point(321, 35);
            this.customRoundButton1.Name = "customRoundButton1";
            this.customRoundButton1.RoundCorners = CustomRoundButton.Corners.All;
            this.customRoundButton1.Size = new System.Drawing.Size(108, 25);
            this.customRoundButton1.TabIndex = 89;
            this.customRoundButton1.Text = "Cancel";
            this.customRoundButton1.Click += new System.EventHandler(this.customRoundButton1_Click);
            // 
            // customRoundButton14
            // 
            this.customRoundButton14.aa = false;
            this.customRoundButton14.BackColor = System.Drawing.Color.RoyalBlue;
            this.customRoundButton14.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.customRoundButton14.ForeColor = System.Drawing.Color.Yellow;
            this.customRoundButton14.Location = new System.Drawing.Point(321, 4);
            this.customRoundButton14.Name = "customRoundButton14";
            this.customRoundButton14.RoundCorners = CustomRoundButton.Corners.All;
            this.customRoundButton14.Size = new System.Drawing.Size(108, 25);
            this.customRoundButton14.TabIndex = 88;
            this.customRoundButton14.Text = "OK";
            this.customRoundButton14.Click += new System.EventHandler(this.customRoundButton14_Click);
            // 
            // pwd
            // 
            this.AcceptButton = this.customRoundButton14;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.CancelButton = this.customRoundButton1;
            this.ClientSize = new System.Drawing.Size(454, 72);
            this.ControlBox = false;
            this.Controls.Add(this.customRoundButton1);
            this.Controls.Add(this.customRoundButton14);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "pwd";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Proxy password";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public pwd(FMW pp) {
            InitializeComponent();
            par = pp;
        }

        private void customRoundButton1_Click(object sender, EventArgs e) {
            par.webCancel = true;
            Close();
        }

        private void customRoundButton14_Click(object sender, EventArgs e) {
            par.webCancel = false;
            par.pwd = textBox1.Text;
            Close();
        }
        #endregion

        private Label label1;
        private TextBox textBox1;
        private CustomRoundButton.CustomRoundButton customRoundButton1;
        private CustomRoundButton.CustomRoundButton customRoundButton14;
    }
}
