/*
 * Drives AVRBootLoader against a device stub over a pseudo-terminal pair, and once through the FMW
 * window. Each bootloader operation runs in the background, so a test starts it, polls Busy until
 * it clears, and then reads Success, ErrorMessage or Aborted. Hex and Firmware build the Intel HEX
 * text and the 300 firmware bytes that FirmwareServerTests also reuses. Passing the right password
 * lets the stub accept programming, and it writes the flashed bytes to a file for comparison.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BootLoader;
using Xunit;

namespace eLeReSConfigurator.Tests
{
    public class BootLoaderTests
    {
        /// <summary>
        /// Intel HEX of the given bytes from address 0, 16 bytes a record.
        /// </summary>
        public static string Hex(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            for (int a = 0; a < data.Length; a += 16)
            {
                // The record header is the byte count, a 16-bit big-endian address and record type
                // 0, followed by the data. For example, at a = 288 with 300 bytes, the count is
                // Math.Min(16, 12) = 12 and the address bytes are 0x01 0x20.
                byte[] rec = new byte[] { (byte)Math.Min(16, data.Length - a), (byte)(a >> 8), (byte)a, 0 }.Concat(data.Skip(a).Take(16)).ToArray();
                // The checksum is the low byte of the negated sum of all record bytes. For 04 00
                // 00 00 01 A5 13 02 the sum is 191, and (byte)-191 is 0x41.
                sb.Append(':').Append(BitConverter.ToString(rec).Replace("-", "")).AppendFormat("{0:X2}\r\n", (byte)-rec.Sum(b => b));
            }
            // The end-of-file record follows the data records, so even empty data yields a
            // complete file.
            return sb.Append(":00000001FF\r\n").ToString();
        }

        public static byte[] Firmware()
        {
            byte[] data = new byte[300];
            // A fixed seed gives the same bytes on every run, so the flash output can be compared
            // exactly.
            new Random(7).NextBytes(data);
            data[10] = 0xA5;
            data[11] = 0x13;
            return data;
        }

        static void Wait(AVRBootLoader bl)
        {
            // This polls up to 300 times at 100 ms, about 30 s, and the assert fails if the
            // operation is still running.
            for (int i = 0; i < 300 && bl.Busy; i++) Thread.Sleep(100);
            Assert.False(bl.Busy);
        }

        /// <summary>
        /// Connects to the stand-in's bootloader as FMW's ProgrammingThread does.
        /// </summary>
        static AVRBootLoader Connect(SerialPort port, string password, bool streamMode, byte[] firmware)
        {
            // The port must be open first, because SerialPort.Write throws on a closed port.
            port.Open();
            AVRBootLoader bl = new AVRBootLoader(port);
            bl.Password = password;
            bl.streamMode = streamMode;
            bl.firmware = firmware;
            port.Write("@ReSeT#");
            bl.AVRBootloaderConnect();
            return bl;
        }

        [Fact]
        public void ProgramsVerifiesAndStartsTheDevice()
        {
            byte[] data = Firmware();
            using (DeviceStub dev = new DeviceStub())
            using (SerialPort port = new SerialPort(dev.Port, 57600))
            {
                string file = Path.Combine(dev.Dir, "fw.hex");
                File.WriteAllText(file, Hex(data));
                // With streamMode off and no firmware bytes, the bootloader takes its HEX from the
                // file path passed to Program and Verify.
                AVRBootLoader bl = Connect(port, "x#2a", false, null);
                Wait(bl);
                Assert.True(bl.Success, bl.ErrorMessage);
                bl.AvrBootloaderProgram(file);
                Wait(bl);
                Assert.True(bl.Success, bl.ErrorMessage);
                bl.AvrBootloaderVerify(file);
                Wait(bl);
                Assert.True(bl.Success, bl.ErrorMessage);
                bl.AVRBootloaderDisconnect();
                Wait(bl);
                Assert.True(bl.Success);
                // File.Exists turns true as soon as the stub creates the file, so a short pause
                // comes before the byte comparison.
                Gui.Until(() => File.Exists(dev.Flash));
                Thread.Sleep(200);
                Assert.Equal(data, File.ReadAllBytes(dev.Flash));
            }
        }

        [Fact]
        public void WrongPasswordNeverConnectsAndAbortEndsIt()
        {
            using (DeviceStub dev = new DeviceStub("--password s3cr"))
            using (SerialPort port = new SerialPort(dev.Port, 57600))
            {
                AVRBootLoader bl = Connect(port, "x#2a", false, null);
                // With a mismatched password the connect is still running after 1.5 s rather than
                // failing on its own, so only Abort ends it.
                Thread.Sleep(1500);
                Assert.True(bl.Busy);
                bl.AVRBootloaderAbort();
                Wait(bl);
                Assert.True(bl.Aborted);
                Assert.False(bl.Success);
            }
        }

        [Theory]
        [InlineData("--password x", "x", true)]
        [InlineData("--fail 02", "x#2a", false)]
        public void ConnectTakesAOneCharacterPasswordAndFailsOnAFailedQuery(string device, string password, bool success)
        {
            using (DeviceStub dev = new DeviceStub(device))
            using (SerialPort port = new SerialPort(dev.Port, 57600))
            {
                // The first row pairs a one-character password with a stub expecting the same; the
                // second makes the stub fail a query, which must end with Success false.
                AVRBootLoader bl = Connect(port, password, false, null);
                Wait(bl);
                Assert.Equal(success, bl.Success);
            }
        }

        [Fact]
        public void AbortInTheFirmwareWindowGivesItsButtonsBack()
        {
            // This static setting makes any control access from a non-UI thread throw, so
            // worker-thread updates of the window would surface. The finally block resets it
            // because it affects every later test.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                using (DeviceStub dev = new DeviceStub("--password s3cr"))
                {
                    string file = Path.Combine(dev.Dir, "fw.hex");
                    File.WriteAllText(file, Hex(Firmware()));
                    FMW fmw = Gui.OpenFirmwareWindow(dev.Port);
                    Control upload = Gui.Field<Control>(fmw, "customRoundButton2");
                    Gui.On(fmw, () =>
                    {
                        Gui.Field<RadioButton>(fmw, "radioButton1").Checked = true;
                        Gui.Field<TextBox>(fmw, "textBox1").Text = file;
                    });
                    Gui.Click(fmw, "customRoundButton2");
                    // The upload button is disabled while programming runs, and the stub's other
                    // password keeps the connect waiting, so the abort lands during the connect.
                    Gui.Until(() => Gui.Get(fmw, () => !upload.Enabled));
                    Thread.Sleep(1000);
                    // customRoundButton3 aborts, after which the upload button must be enabled
                    // again.
                    Gui.Click(fmw, "customRoundButton3");
                    Gui.Until(() => Gui.Get(fmw, () => upload.Enabled));
                    Gui.CloseAll();
                }
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        }

        [Fact]
        public void VerifyOfOtherDataFails()
        {
            byte[] data = Firmware();
            using (DeviceStub dev = new DeviceStub())
            using (SerialPort port = new SerialPort(dev.Port, 57600))
            {
                // In stream mode the HEX bytes are handed over directly, and the empty path given
                // to Program and Verify is not used.
                AVRBootLoader bl = Connect(port, "x#2a", true, Encoding.ASCII.GetBytes(Hex(data)));
                Wait(bl);
                bl.AvrBootloaderProgram("");
                Wait(bl);
                Assert.True(bl.Success, bl.ErrorMessage);
                // Flipping the lowest bit of byte 5 makes the verified data differ from the
                // flashed data in exactly one byte.
                data[5] ^= 1;
                bl.firmware = Encoding.ASCII.GetBytes(Hex(data));
                bl.AvrBootloaderVerify("");
                Wait(bl);
                Assert.False(bl.Success);
                Assert.Equal(ResManager.getLString("BL_VER_FAIL"), bl.ErrorMessage);
            }
        }
    }
}
