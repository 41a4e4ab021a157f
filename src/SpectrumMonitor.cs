/*
 * User control that draws a 256-bar signal-strength chart. Packets store 64-byte slots in a
 * staging buffer, and those are copied to the displayed table once slots 0 and 1 have both
 * arrived. timer1 redraws only the bars whose values changed since the last draw, painting
 * straight onto a Graphics made at load. OnPaint resets the record of drawn values so that the
 * next tick redraws every bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace eLeReSConfigurator {
    public partial class SpectrumMonitor : UserControl {
        /// <summary>
        /// Staging buffer for incoming slots; rssi_tab is what gets drawn, and rssi_tab_old is what
        /// was last drawn.
        /// </summary>
        private byte[] rssi_tab_buf = new byte[256];
        private byte[] rssi_tab = new byte[256];
        private byte[] rssi_tab_old = new byte[256];

        int xMargin = 15, yMargin = 20, maxY = 256;
        int barWidth = 3;

        float xOffset, yFactor;
        Graphics gr;
        Pen penBlack, penGreen;
        Brush brushBlack, brushGreen;
        Random random = new Random();

        public bool isDrag = false;

        public SpectrumMonitor() {
            InitializeComponent();
        }

        private void SpectrumMonitor_Load(object sender, EventArgs e) {
            gr = this.CreateGraphics();
            penBlack = new Pen(Color.Black);
            penGreen = new Pen(Color.DarkGreen);
            brushBlack = new SolidBrush(Color.Black);
            brushGreen = new SolidBrush(Color.FromArgb(0xFF, 0, 0xCD, 0));

            xOffset = 3;
            // Maps 0 to maxY onto the height above the bottom margin; at the 197-pixel designer
            // height this gives 177/256 ≈ 0.69, so a value of 200 draws about 138 pixels tall.
            yFactor = (float)(this.Height - yMargin) / maxY;

            drawAxis();

            timer1.Start();
        }

        /// <summary>
        /// Flags for whether slots 0 and 1 have arrived; both are reset after each publish.
        /// </summary>
        int p0, p1;
        public void setPackage(byte[] package,int poff){
            switch (poff)
            {
                case 0: p0 = 1; break;
                case 1: p1 = 1; break;
            }
            if (poff < 0 || poff > 3)
                return;

            int off = 0x40 * poff;
            Array.Copy(package, 1, rssi_tab_buf, off, 0x40);

            if (p0 + p1 == 2)
            {
                Array.Copy(rssi_tab_buf, 0, rssi_tab, 0, 0x80);
                p0 = 0;
                p1 = 0;
            }
        }

        public void setPackage(byte[] package)
        {
            
            // Slot number from the type byte; since it is a byte it is never negative, so only
            // values above 3 are rejected.
            int poff = package[0];
            switch (poff)
            {
                case 0: p0 = 1; break;
                case 1: p1 = 1; break;
            }
            if (poff < 0 || poff > 3)
                return;

            int off = 0x40 * poff;
            // Slot n lands at 64·n, for example slot 2 at offset 0x80.
            Array.Copy(package, 1, rssi_tab_buf, off, 0x40);

            if (p0 + p1 == 2)
            {
                // All 256 bytes are published, so slots 2 and 3 show whatever the staging buffer
                // holds at that moment.
                Array.Copy(rssi_tab_buf, 0, rssi_tab, 0, 0x100);
                p0 = 0;
                p1 = 0;
            }
        }


        private void timer1_Tick(object sender, EventArgs e) {
            // Drawing pauses while isDrag is set.
            if (isDrag)
                return;

            drawAll();
        }

        /// <summary>
        /// A repaint erases every bar, so the next tick draws them all again.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Array.Clear(rssi_tab_old, 0, rssi_tab_old.Length);
        }

        private void drawAll() {
            for (int i = 0; i < 256; i++ ) {
                // A taller bar is simply drawn over the old one; a shorter one first needs the
                // full column blacked out.
                if (rssi_tab[i] > rssi_tab_old[i]) {
                    draw(i);
                } else if (rssi_tab[i] < rssi_tab_old[i]) {
                    clear(i);
                    draw(i);
                }
                

                rssi_tab_old[i] = rssi_tab[i];
            }
        }

        private void clear(int i) {
            // Blacks out the full maxY height of column i, not just the old bar.
            gr.DrawRectangle(penBlack, getRectangle(i, maxY));
            gr.FillRectangle(brushBlack, getRectangle(i, maxY));
        }

        private void draw(int i) {
            gr.DrawRectangle(penGreen, getRectangle(i, rssi_tab[i]));
            gr.FillRectangle(brushGreen, getRectangle(i, rssi_tab[i]));
        }

        private void drawAxis() {
        }

        private Rectangle getRectangle(int i, int val) {
            int h = (int)(val * yFactor);
            int y = this.Height - (yMargin + h);
            if (y + h > this.Height - yMargin) {
                h -= y + h - (this.Height - yMargin);
            }
            // Bars are 4 pixels wide on a 6-pixel pitch, so bar 10 starts at x = 10·6 + 15 = 75.
            return new Rectangle(i * 6 + xMargin, y, 4, h);
        }

        private void SpectrumMonitor_DoubleClick(object sender, EventArgs e) {
        }

        int j;

        private void timer2_Tick(object sender, EventArgs e) {
        }

    }
}
