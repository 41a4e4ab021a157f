using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Configuration;
using Microsoft.Win32;

namespace eLeReSConfigurator
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// A delegate can only wrap a method with exactly this parameter list, so changing a
        /// signature here means changing its target method too.
        /// </summary>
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
        /// <summary>
        /// Arguments are positional: yaw, bearing, heading, then the two error bytes. Swapping the
        /// same-typed Int16 values still compiles.
        /// </summary>
        private delegate void setTrackerInfoData(Int16 gyroYaw, Int16 magBearing, Int16 heading, byte gyro_err, byte mag_err);
        private delegate void setTemp2Callback(string text);
        private delegate void setEbData(string text);
        private delegate void setATRadioControlsCallback(bool onoff);
        private delegate void setATControlsCallback(bool text);

        public bool pingLock;
        public bool px_enabled;
        public string px_address, px_port, px_user;
        public string vers = typeof(Form1).Assembly.GetName().Version.ToString();

        public Form1()
        {
            InitializeComponent();
            bool.TryParse(loadConfig("px_enabled"), out px_enabled);
            px_address = loadConfig("px_address");
            px_port = loadConfig("px_port");
            px_user = loadConfig("px_user");
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            comboBox1.Items.AddRange(SerialPort.GetPortNames());
            if (comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// The appSettings of the program's own .config file.
        /// </summary>
        private Configuration openConfig()
        {
            return ConfigurationManager.OpenExeConfiguration(typeof(Form1).Assembly.Location);
        }

        public string loadConfig(string key)
        {
            KeyValueConfigurationElement el = openConfig().AppSettings.Settings[key];
            return el == null ? null : el.Value;
        }

        public void saveConfig(string key, string value)
        {
            Configuration config = openConfig();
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
            closePort(serialPort1);
            pingLock = true;
            new FMW(this).ShowDialog(this);
            pingLock = false;
        }
    }
}
