/*
 * Dialog that flashes firmware to a device over the serial port through BootLoader.AVRBootLoader,
 * taking the image from a local .hex file or from a server download. For a download, the browse
 * button runs the password and Form2 dialogs, DES-decrypts the bytes into firmware_dec and accepts
 * them only when their MD5 hex matches crc. The upload button opens the port at 57600 baud, writes
 * a reset string and starts a worker thread that connects, programs, verifies and disconnects,
 * polling Busy between phases. enab locks the controls and blocks closing while that runs, and two
 * timers hide the success panel and prompt a manual start when no progress arrives.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace eLeReSConfigurator {
    public partial class FMW : Form {
        public string pwd;
        private bool enabl = true;
        public Form1 mw;
        /// <summary>
        /// Checked right after the password dialog and Form2 return; both receive this form, and a
        /// true value ends the download path there.
        /// </summary>
        public bool webCancel;
        /// <summary>
        /// Encrypted image, read together with crc and fwver after Form2 closes, so all three must
        /// be set by then.
        /// </summary>
        public byte[] firmware;
        public byte[] firmware_dec;
        /// <summary>
        /// True only once the decrypted download's MD5 has matched crc; in server mode the upload
        /// button refuses to start without it.
        /// </summary>
        private bool fw_ok;
        public string crc;
        public string fwver;

        /// <summary>
        /// Pre-fills the path with the last file stored through the main form's config.
        /// </summary>
        public FMW(Form1 par) {
            InitializeComponent();
            mw = par;
            textBox1.Text = mw.loadConfig("lastFileUsed");
        }
        /// <summary>
        /// In local-file mode this only picks a .hex path and saves it as lastFileUsed, even when
        /// the dialog is cancelled. In server mode it fetches, decrypts and checks the image
        /// instead.
        /// </summary>
        private void customRoundButton1_Click(object sender, EventArgs e) {
            if (radioButton1.Checked) {
                OpenFileDialog ofd;
                ofd = new OpenFileDialog();
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.Title = ResManager.getLString("BL_SEL_FILE");
                ofd.Filter = ResManager.getLString("BL_FW_FILE") + " (*.hex)|*.hex";
                ofd.FilterIndex = 1;
                ofd.InitialDirectory = textBox1.Text.Trim();
                ofd.FileName = textBox1.Text.Trim();
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == DialogResult.OK) {
                    textBox1.Text = ofd.FileName;
                }
                mw.saveConfig("lastFileUsed", textBox1.Text);
                return;
            }
            if (mw.px_enabled) {
                pwd pp = new pwd(this);
                pp.ShowDialog(this);
                if (webCancel) { return; }
            }
            fw_ok = false;
            Form2 f2 = new Form2();
            f2.setParent(this);
            f2.ShowDialog(this);            
            if (webCancel) { return; }
            //decode file
            byte[] Key = System.Text.Encoding.ASCII.GetBytes("ABCDEFGH");
            byte[] IV = System.Text.Encoding.ASCII.GetBytes("ABCDEFGH");
            Stream stream = new MemoryStream(firmware);
            MemoryStream ms = new MemoryStream();
            byte[] chunk = new byte[100];
            Int64 start = 0;
            Int64 length = stream.Length;
            int read;

            DES des = new DESCryptoServiceProvider();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write);
            // Feeds the encrypted bytes in 100-byte chunks; the last Read may return fewer, and
            // start advances by the actual count.
            while (start < length) {
                read = stream.Read(chunk, 0, 100);
                cs.Write(chunk, 0, read);
                start += read;
            }
            // Close flushes the final block. A CryptographicException, such as bad padding, is
            // swallowed, which leaves firmware_dec with whatever was decrypted for the MD5 check
            // to judge.
            try { cs.Close(); } catch (CryptographicException) { }
            firmware_dec = ms.ToArray();
            ms.Close();
            stream.Close();
            Stream stream2 = new MemoryStream(firmware_dec);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(stream2);
            stream2.Close();
            StringBuilder sb = new StringBuilder();
            // Builds a 32-character lowercase hex MD5 string; both sides are uppercased before
            // comparing, so crc may use either case.
            for (int i = 0; i < result.Length; i++) {
                sb.Append(result[i].ToString("x2"));
            }
            if (!crc.ToUpper().Equals(sb.ToString().ToUpper())) {
                MessageBox.Show(ResManager.getLString("BL_CRC_INVALID"),ResManager.getLString("ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On mismatch the main form's pingLock is released and fw_ok stays false, so a
                // later server-mode upload is refused.
                mw.pingLock = false;
                fw_ok = false;
                return;
            }
            fw_ok = true;
            // In server mode the box only shows a label; the upload uses firmware_dec, not this
            // text.
            textBox1.Text = "Network server//" + fwver;
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck, so switching source in either direction
        /// clears the path.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e) {
            textBox1.Text = "";
        }

        /// <summary>
        /// Calls from the worker are re-posted to the UI thread with Invoke. While disabled, only
        /// the abort button shows, and enabl false makes FMW_FormClosing cancel any close.
        /// </summary>
        private void enab(bool e) {
            if (InvokeRequired) { Invoke(new Action<bool>(enab), e); return; }
            customRoundButton1.Enabled = e;
            customRoundButton2.Enabled = e;
            radioButton1.Enabled = e;
            radioButton2.Enabled = e;
            enabl = e;
            textBox1.Enabled = e;
            customRoundButton3.Visible = !e;
        }

        /// <summary>
        /// Created anew on every upload and shared by the worker thread, the abort button and
        /// ProgrammingThreadFinished.
        /// </summary>
        private BootLoader.AVRBootLoader MyAVRBootloader;
        private String sFilename;
       
        /// <summary>
        /// Controls are locked first and each early exit re-enables them. The port is reopened at
        /// 57600 baud before any write, and the reset string goes out before the worker thread
        /// starts connecting.
        /// </summary>
        private void customRoundButton2_Click(object sender, EventArgs e) {
            enab(false);
            started = false;
            MyAVRBootloader = new BootLoader.AVRBootLoader(serialPort1);            
            sFilename = textBox1.Text.Trim();
            if (radioButton1.Checked && !System.IO.File.Exists(sFilename)) {
                MsgUtils.MessageInfo(String.Format(ResManager.getLString("BL_FNF"), sFilename));
                textBox1.Focus();
                enab(true);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            mw.closePort(serialPort1);            
            if (!mw.openPort(serialPort1, true, 57600)) {                
                this.Cursor = Cursors.Default;
                enab(true);
                return;
            }
            // The bootloader password comes from stored config, with a built-in default when that
            // value is empty or null.
            string BLpass = mw.loadConfigReg("bl");
            if (BLpass == "" || BLpass == null) {
                BLpass = "x#2a";
            }
            MyAVRBootloader.Password = BLpass;
            // Server mode hands the decrypted bytes to the bootloader in stream mode; without a
            // verified download the port is closed and the upload stops.
            if (radioButton2.Checked) {
                if (fw_ok) {
                    MyAVRBootloader.firmware= firmware_dec;
                    MyAVRBootloader.streamMode = true;
                } else {
                    MsgUtils.MessageError("No source file from server selected!");
                    this.Cursor = Cursors.Default;
                    mw.closePort(serialPort1);
                    enab(true);
                    return;
                }
            }
            // Resets the counter that timer2_Tick uses to detect a missing first progress report.
            stopcounter = 0;
            timer2.Start();
            progressBar2.Value = 0;
            ts = new System.Threading.ThreadStart(ProgrammingThread);
            this.t = new System.Threading.Thread(ts);
            Restart();
            this.t.Start();
        }

        private void Restart() {
            this.serialPort1.Write("@ReSeT#");
        }

        private delegate void ProgrammingThreadFinishedHandler();

        /// <summary>
        /// Runs off the UI thread. Each phase starts a bootloader operation and polls Busy every
        /// 100 ms, then ends the sequence if Aborted (silently) or not Success (with a message).
        /// enab(true) follows each early ProgrammingThreadFinished because that method re-enables
        /// only on success.
        /// </summary>
        private void ProgrammingThread() {
                       
            MyAVRBootloader.AVRBootloaderConnect();
            while (MyAVRBootloader.Busy) {
                System.Threading.Thread.Sleep(100);
            }
            if (MyAVRBootloader.Aborted) {
                ProgrammingThreadFinished();
                enab(true);
                return;
            }
            if (!MyAVRBootloader.Success) {
                MsgUtils.MessageError(ResManager.getLString("BL_CONN_ERR") + MyAVRBootloader.ErrorMessage);
                ProgrammingThreadFinished();
                enab(true);
                return;
            }

            // Programming and verification each attach their own progress handler and detach it on
            // every exit, so the label reads Loading or Verification and no handler outlives its
            // phase.
            BootLoader.AVRBootLoader.ProgressChangedEventHandler progressHandler = new BootLoader.AVRBootLoader.ProgressChangedEventHandler(ProgressProgrammieren);
            MyAVRBootloader.ProgressChanged += progressHandler;
            MyAVRBootloader.AvrBootloaderProgram(sFilename);
            while (MyAVRBootloader.Busy) {
                System.Threading.Thread.Sleep(100);
            }
            if (MyAVRBootloader.Aborted) {
                MyAVRBootloader.ProgressChanged -= progressHandler;
                ProgrammingThreadFinished();
                enab(true);
                return;
            }
            if (!MyAVRBootloader.Success) {
                MyAVRBootloader.ProgressChanged -= progressHandler;
                MsgUtils.MessageError(ResManager.getLString("BL_PROG_ERR") + ResManager.getLString("BL_WARN_CORR"));
                ProgrammingThreadFinished();
                enab(true);
                return;
            }
            MyAVRBootloader.ProgressChanged -= progressHandler;
            progressHandler = new BootLoader.AVRBootLoader.ProgressChangedEventHandler(ProgressUeberpruefen);
            MyAVRBootloader.ProgressChanged += progressHandler;
            MyAVRBootloader.AvrBootloaderVerify(sFilename);
            while (MyAVRBootloader.Busy) {
                System.Threading.Thread.Sleep(100);
            }
            if (MyAVRBootloader.Aborted) {
                MyAVRBootloader.ProgressChanged -= progressHandler;
                ProgrammingThreadFinished();
                enab(true);
                return;
            }
            if (!MyAVRBootloader.Success) {
                MyAVRBootloader.ProgressChanged -= progressHandler;
                MsgUtils.MessageError(ResManager.getLString("BL_VER_ERR") + ResManager.getLString("BL_WARN_CORR"));
                ProgrammingThreadFinished();
                enab(true);
                return;
            }
            MyAVRBootloader.ProgressChanged -= progressHandler;
            MyAVRBootloader.AVRBootloaderDisconnect();
            while (MyAVRBootloader.Busy) {
                System.Threading.Thread.Sleep(100);
            }            
            if (MyAVRBootloader.Aborted) {
                ProgrammingThreadFinished();
                enab(true);
                return;
            }
            if (!MyAVRBootloader.Success) {
                MsgUtils.MessageError(ResManager.getLString("BL_DISC_ERR"));
                ProgrammingThreadFinished();
                enab(true);
                return;
            }
            ProgrammingThreadFinished();
        }

        /// <summary>
        /// On the worker thread this re-enters itself on the UI thread through Invoke, then still
        /// reaches the port close, which the UI-thread call has already done. On success it shows
        /// the panel and starts the hide countdown.
        /// </summary>
        private void ProgrammingThreadFinished() {
            if (this.InvokeRequired) {
                Invoke(new ProgrammingThreadFinishedHandler(ProgrammingThreadFinished));
            } else {
                this.Cursor = Cursors.Default;
                if (MyAVRBootloader.Success) {
                    panel1.Show();
                    tim = 0;
                    timer1.Start();
                    enab(true);

                    progressBar2.Value = 0;
                    label112.Text = "";
                }
            }
            if (serialPort1.IsOpen) serialPort1.Close();
        }
        
        /// <summary>
        /// Marshals to the UI thread with a non-blocking BeginInvoke; nProgress must lie within the
        /// bar's default 0–100 range. Setting started keeps timer2 from showing the manual hint.
        /// </summary>
        private void ProgressProgrammieren(int nProgress) {
            if (progressBar2.InvokeRequired) {
                BootLoader.AVRBootLoader.ProgressChangedEventHandler e = new BootLoader.AVRBootLoader.ProgressChangedEventHandler(ProgressProgrammieren);
                progressBar2.BeginInvoke(e, new object[] { nProgress });
            } else {
                label112.Text = "Loading " + nProgress.ToString() + "%";
                progressBar2.Value = nProgress;
                progressBar2.Refresh();
                started = true;
            }
        }

        private void ProgressUeberpruefen(int nProgress) {
            if (progressBar2.InvokeRequired) {
                BootLoader.AVRBootLoader.ProgressChangedEventHandler e = new BootLoader.AVRBootLoader.ProgressChangedEventHandler(ProgressUeberpruefen);
                progressBar2.BeginInvoke(e, new object[] { nProgress });
            } else {
                label112.Text = "Verification " + nProgress.ToString() + "%";
                progressBar2.Value = nProgress;
                progressBar2.Refresh();
            }
        }

        /// <summary>
        /// While an upload runs (enabl false) closing is cancelled; otherwise pending serial data
        /// is discarded before the main form closes the port.
        /// </summary>
        private void FMW_FormClosing(object sender, FormClosingEventArgs e) {
            if (enabl) {
                if (serialPort1.IsOpen) {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    mw.closePort(serialPort1);
                }
            } else {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Counts 700 ms timer1 ticks; the success panel hides on the fourth, about 2.8 s after it
        /// shows.
        /// </summary>
        int tim;
        private void timer1_Tick(object sender, EventArgs e) {
            tim++;
            if (tim == 4) {
                tim = 0;
                timer1.Stop();
                panel1.Hide();
            }
        }

        /// <summary>
        /// timer2 ticks every 200 ms, so tick 20 comes about 4 s after the upload starts. If no
        /// programming progress has arrived by then, the manual hint shows once and the timer
        /// stops; otherwise the count runs past 20 with no message.
        /// </summary>
        int stopcounter = 0;
        public bool started = false;
        private void timer2_Tick(object sender, EventArgs e) {
            stopcounter++;
            if (stopcounter == 20 && !started) {
                MsgUtils.MessageInfo(ResManager.getLString("BL_MANUAL"));
                timer2.Stop();
                stopcounter = 0;
            }
        }

        private System.Threading.ThreadStart ts;
        private System.Threading.Thread t;
        /// <summary>
        /// Only requests the abort; the worker thread sees Aborted after the current Busy wait and
        /// ends the sequence.
        /// </summary>
        private void customRoundButton3_Click(object sender, EventArgs e) {
            MyAVRBootloader.AVRBootloaderAbort();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e) {

        }
    }
}
