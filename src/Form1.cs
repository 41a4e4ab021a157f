using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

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
    }
}
