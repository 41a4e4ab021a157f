/*
 * Configurator window that talks to a device over a serial port at 57600 baud. The Read button
 * sends "@ReAd#" and Write sends one packet per setting, while a checkbox drives a timer that asks
 * for spectrum sweeps with "@ScAn#". A second timer polls the port, and processInput splits the
 * bytes into packets that fill memoryMap or feed spectrumMonitor1. Settings can also be saved to
 * and loaded from XML files, and proxy values come from the program's .config file. pingLock is
 * shared state: while it is set, reads, writes, sweeps and polling all do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Collections.Generic;
using System.Xml;
using System.Configuration;
using Microsoft.Win32;

namespace eLeReSConfigurator
{
    public partial class Form1 : Form
    {
        private delegate void SetControlsCallback(bool text);
        private delegate void SetPanelCallback(bool text);
        private delegate void SetPanel3Callback(bool text);
        private delegate void SetPanel4Callback(bool text);
        private delegate void SetPanel5Callback(bool text);
        private delegate void SetPanel7Callback(bool text);
        private delegate void SetPanelAPCallback(bool visible);
        private delegate void SetStatusCallback(string text);
        private delegate void SetStatusColorCallback(Color color);
        private delegate void SetTxPPMCallback(string text);
        private delegate void SetVoltCallback(string text);
        private delegate void SetCurrCallback(string text);
        private delegate void SetPPPMLenghtCallback(string text);
        private delegate void SetPowerCallback();
        private delegate void setTrackerInfoData(Int16 gyroYaw, Int16 magBearing, Int16 heading, byte gyro_err, byte mag_err);
        private delegate void setTemp2Callback(string text);
        private delegate void setEbData(string text);
        private delegate void setATRadioControlsCallback(bool onoff);
        private delegate void setATControlsCallback(bool text);

        /// <summary>
        /// Set only while the FMW dialog is open; every serial action on this form checks it first.
        /// </summary>
        public bool pingLock;
        public bool px_enabled;
        public string px_address, px_port, px_user;
        public string vers = typeof(Form1).Assembly.GetName().Version.ToString();

        public Form1()
        {
            InitializeComponent();
            // TryParse leaves px_enabled false when the key is missing (null) or holds text that
            // is not a boolean.
            bool.TryParse(loadConfig("px_enabled"), out px_enabled);
            px_address = loadConfig("px_address");
            px_port = loadConfig("px_port");
            px_user = loadConfig("px_user");
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Fills the list once at load; the first port is preselected only when at least one
            // exists.
            comboBox1.Items.AddRange(SerialPort.GetPortNames());
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// The appSettings of the program's own .config file.
        /// </summary>
        private Configuration openConfig()
        {
            // Opened fresh on every call, so loadConfig sees values written by an earlier
            // saveConfig.
            return ConfigurationManager.OpenExeConfiguration(typeof(Form1).Assembly.Location);
        }

        public string loadConfig(string key)
        {
            // The indexer yields null for an absent key, so a missing setting comes back as null
            // rather than throwing.
            KeyValueConfigurationElement el = openConfig().AppSettings.Settings[key];
            return el == null ? null : el.Value;
        }

        public void saveConfig(string key, string value)
        {
            Configuration config = openConfig();
            // Removing first means the key holds only the new value; Remove on an absent key does
            // nothing.
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// A value under the current user's registry key of the program.
        /// </summary>
        public string loadConfigReg(string key)
        {
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\eLeReSConfigurator"))
            {
                // OpenSubKey returns null when the key does not exist, and "as string" turns a
                // non-string value into null.
                return rk == null ? null : rk.GetValue(key) as string;
            }
        }

        /// <summary>
        /// Opens the port named in the port box at the given baud rate.
        /// </summary>
        public bool openPort(SerialPort port, bool showError, int baud)
        {
            string name = comboBox1.Text.Trim();
            try
            {
                port.PortName = name;
                port.BaudRate = baud;
                // Open throws if the name is unknown or the port is busy; the catch reports the
                // port name followed by the exception text and returns false.
                port.Open();
                return true;
            }
            catch (Exception ex)
            {
                if (showError)
                    MsgUtils.MessageError(String.Format(ResManager.getLString("PORT_ERR"), name) + ex.Message);
                return false;
            }
        }

        public void closePort(SerialPort port)
        {
            if (port.IsOpen)
                port.Close();
        }

        private void customRoundButton1_Click(object sender, EventArgs e)
        {
            // The port is closed and pingLock held for as long as the modal dialog is open, so the
            // timers and buttons leave the link alone; the lock is released once ShowDialog
            // returns.
            closePort(serialPort1);
            pingLock = true;
            new FMW(this).ShowDialog(this);
            pingLock = false;
        }

        private MemoryMap memoryMap = new MemoryMap();
        /// <summary>
        /// Keeps bytes across timer ticks so that a packet split over several reads is completed
        /// later.
        /// </summary>
        private List<byte> received = new List<byte>();

        private bool linkOpen()
        {
            // The || short-circuits, so an already open port is reused and an open is only tried
            // (with an error box) when it is closed.
            return serialPort1.IsOpen || openPort(serialPort1, true, 57600);
        }

        // Read
        private void customRoundButton2_Click(object sender, EventArgs e)
        {
            // The reply is not awaited here; timer1 picks it up and processInput parses it.
            if (!pingLock && linkOpen())
                serialPort1.Write("@ReAd#");
        }

        // Write: one packet for every setting
        private void customRoundButton3_Click(object sender, EventArgs e)
        {
            if (pingLock || !linkOpen())
                return;
            // Sends every NMemoryVar below MAX in index order, one packet each, with no reply
            // checked.
            for (int i = 0; i < (int)NMemoryVar.MAX; i++)
            {
                byte[] package = memoryMap.prepareVariablePackage((NMemoryVar)i);
                serialPort1.Write(package, 0, package.Length);
            }
            label2.Text = ResManager.getLString("ST_WRITTEN");
        }

        // Save
        private void customRoundButton4_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = ResManager.getLString("XML_FILE") + " (*.xml)|*.xml";
            if (sfd.ShowDialog() == DialogResult.OK)
                saveSettings(sfd.FileName);
        }

        // Load
        private void customRoundButton5_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = ResManager.getLString("XML_FILE") + " (*.xml)|*.xml";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            // Bad XML or a value that fails to convert is shown as a message; variables handled
            // before the failing one stay loaded.
            try
            {
                loadSettings(ofd.FileName);
            }
            catch (Exception ex)
            {
                MsgUtils.MessageError(ex.Message);
            }
        }

        private void saveSettings(string fileName)
        {
            // Runs before any variable is read, so the exported values follow the current map.
            memoryMap.rewriteMapToVariables();
            XmlDocument doc = new XmlDocument();
            // The root name must match the "/eLeReSConfig/..." path that getFromXML queries.
            doc.AppendChild(doc.CreateElement("eLeReSConfig"));
            for (int i = 0; i < (int)NMemoryVar.MAX; i++)
                memoryMap.varMap[i].addToXML(doc);
            doc.Save(fileName);
            label2.Text = String.Format(ResManager.getLString("ST_SAVED"), fileName);
        }

        private void loadSettings(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            for (int i = 0; i < (int)NMemoryVar.MAX; i++)
            {
                memoryMap.varMap[i].getFromXML(doc);
                // Each variable is moved into the map straight after it is read, before the next
                // one is parsed.
                memoryMap.moveVariable2Map((NMemoryVar)i);
            }
            label2.Text = String.Format(ResManager.getLString("ST_LOADED"), fileName);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            timer2.Enabled = checkBox1.Checked;
        }

        // Spectrum: ask for one sweep
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (pingLock)
                return;
            // On a failed open the checkbox is cleared, which stops timer2 through
            // checkBox1_CheckedChanged, so the error is not repeated every tick.
            if (linkOpen())
                serialPort1.Write("@ScAn#");
            else
                checkBox1.Checked = false;
        }

        // DataReceived never fires under mono, so the link is polled.
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (pingLock || !serialPort1.IsOpen || serialPort1.BytesToRead == 0)
                return;
            byte[] data = new byte[serialPort1.BytesToRead];
            // Read may return fewer bytes than were reported, so the array is trimmed to the count
            // actually read.
            int n = serialPort1.Read(data, 0, data.Length);
            Array.Resize(ref data, n);
            processInput(data);
        }

        /// <summary>
        /// Splits the bytes from the device into [type][payload][CRC lo][CRC hi]['#'] packets:
        /// type 0xa0 carries the settings image, types 0 to 3 a spectrum slot.
        /// </summary>
        private void processInput(byte[] data)
        {
            received.AddRange(data);
            while (received.Count > 0)
            {
                byte type = received[0];
                // Type 0xa0 gives a 256-byte payload and a 260-byte packet with '#' at index 259;
                // types 0 to 3 give 64 bytes, a 68-byte packet and '#' at index 67.
                int length = type == 0xa0 ? 256 : (type <= 3 ? 64 : -1);
                if (length < 0)
                {
                    // An unknown leading byte is dropped one at a time until a known type byte
                    // comes to the front.
                    received.RemoveAt(0);
                    continue;
                }
                // An incomplete packet stays in the buffer until more bytes arrive.
                if (received.Count < length + 4)
                    return;
                byte[] packet = received.GetRange(0, length + 4).ToArray();
                // The packet is removed before it is checked, so a bad one is discarded and
                // parsing carries on with the bytes after it.
                received.RemoveRange(0, length + 4);
                if (packet[length + 3] != '#' || !MemoryMap.checkCRC(packet))
                {
                    label2.Text = ResManager.getLString("ST_CRC");
                    continue;
                }
                if (type == 0xa0)
                {
                    byte[] image = new byte[length];
                    // Copies only the payload, skipping the type byte at the front and the CRC and
                    // '#' at the end.
                    Array.Copy(packet, 1, image, 0, length);
                    memoryMap.SetDefault(image);
                    memoryMap.mapValid = true;
                    label2.Text = ResManager.getLString("ST_READ");
                }
                else
                {
                    // The whole packet goes over, type byte included, because setPackage takes the
                    // slot number from byte 0.
                    spectrumMonitor1.setPackage(packet);
                }
            }
        }
    }
}
