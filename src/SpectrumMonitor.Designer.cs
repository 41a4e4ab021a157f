using System;
using System.Drawing;
using System.Windows.Forms;

namespace eLeReSConfigurator {
    partial class SpectrumMonitor {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing && gr != null) {
                gr.Dispose();
                penBlack.Dispose();
                penGreen.Dispose();
                brushBlack.Dispose();
                brushGreen.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 20;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 500;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // SpectrumMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.DoubleBuffered = true;
            this.Name = "SpectrumMonitor";
            this.Size = new System.Drawing.Size(587, 197);
            this.Load += new System.EventHandler(this.SpectrumMonitor_Load);
            this.DoubleClick += new System.EventHandler(this.SpectrumMonitor_DoubleClick);
            this.ResumeLayout(false);

        }

        #endregion

        private Timer timer1;
        private Timer timer2;
    }
}
