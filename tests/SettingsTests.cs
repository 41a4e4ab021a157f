/*
 * Tests Form1's settings path: reading a 256-byte image from a device stub into MemoryMap, saving
 * and editing it as XML, and loading and writing it back. It also checks that processInput
 * assembles packets split across calls and rejects a bad CRC, and that spectrum sweeps reach
 * SpectrumMonitor.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace eLeReSConfigurator.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// A settings image whose floats print and parse back exactly.
        /// </summary>
        static byte[] Image()
        {
            // The value i * 7 + 3 wraps to a byte. The floats at 26 and 42 are exact binary
            // fractions, so they survive the round trip through text.
            byte[] image = Enumerable.Range(0, 256).Select(i => (byte)(i * 7 + 3)).ToArray();
            BitConverter.GetBytes(1.25f).CopyTo(image, 26);
            BitConverter.GetBytes(0.5f).CopyTo(image, 42);
            return image;
        }

        static byte[] Packet(byte type, byte[] payload)
        {
            // The packet is laid out as the type byte, the payload, CRC bytes computed over the
            // payload alone, and a '#' terminator.
            return new[] { type }.Concat(payload).Concat(MemoryMap.calculateCRCRaw(payload)).Concat(new[] { (byte)'#' }).ToArray();
        }

        static byte[] Map(Form1 f)
        {
            return Gui.Get(f, () => Gui.Field<MemoryMap>(f, "memoryMap").memMap.Take(256).ToArray());
        }

        [Fact]
        public void ReadSaveEditLoadAndWriteThroughTheDevice()
        {
            byte[] image = Image();
            using (DeviceStub dev = new DeviceStub("", image))
            {
                Form1 f = Gui.StartForm1(dev.Port);
                Gui.Click(f, "customRoundButton2");
                Gui.Until(() => Map(f).SequenceEqual(image));

                string xml = Path.Combine(dev.Dir, "settings.xml");
                Gui.On(f, () => Gui.Call(f, "saveSettings", xml));
                XmlDocument doc = new XmlDocument();
                doc.Load(xml);
                // This assertion ties TX_POWER to byte 4 of the image.
                Assert.Equal(image[4].ToString(), doc.SelectSingleNode("/eLeReSConfig/TX_POWER").InnerText);
                doc.SelectSingleNode("/eLeReSConfig/TX_POWER").InnerText = "42";
                doc.Save(xml);

                Gui.On(f, () => Gui.Call(f, "loadSettings", xml));
                // customRoundButton3 writes the map to the device, so the settings file must end
                // up equal to the image with byte 4 set to 42.
                Gui.Click(f, "customRoundButton3");
                image[4] = 42;
                Gui.Until(() => File.ReadAllBytes(dev.Settings).SequenceEqual(image));
                Gui.CloseAll();
            }
        }

        [Fact]
        public void ReceivePathTakesSplitPacketsAndDropsBadCrc()
        {
            byte[] image = Image();
            byte[] good = Packet(0xa0, image);
            byte[] bad = Packet(0xa0, new byte[256]);
            // The byte is changed after the CRC was computed, so the CRC no longer matches. Index
            // 100 is payload byte 99, since index 0 is the type.
            bad[100] = 1;
            Form1 f = Gui.StartForm1("");
            Gui.On(f, () =>
            {
                // A stray leading 0x55 and a split at 100 bytes must still leave the map equal to
                // the image.
                Gui.Call(f, "processInput", new byte[] { 0x55 }.Concat(good.Take(100)).ToArray());
                Gui.Call(f, "processInput", good.Skip(100).ToArray());
            });
            Assert.Equal(image, Map(f));
            Gui.On(f, () => Gui.Call(f, "processInput", bad));
            Assert.Equal(image, Map(f));
            Assert.Equal(ResManager.getLString("ST_CRC"), Gui.Get(f, () => Gui.Field<Label>(f, "label2").Text));
            Gui.CloseAll();
        }

        [Fact]
        public void SpectrumSweepsReachTheMonitor()
        {
            byte[] sweep = Enumerable.Range(0, 256).Select(i => (byte)(255 - i)).ToArray();
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, sweep);
            using (DeviceStub dev = new DeviceStub("--spectrum " + file))
            {
                Form1 f = Gui.StartForm1(dev.Port);
                // Checking checkBox1 turns on spectrum monitoring.
                Gui.On(f, () => Gui.Field<CheckBox>(f, "checkBox1").Checked = true);
                SpectrumMonitor sm = Gui.Field<SpectrumMonitor>(f, "spectrumMonitor1");
                Gui.Until(() => Gui.Get(f, () => Gui.Field<byte[]>(sm, "rssi_tab").SequenceEqual(sweep)));
                Gui.CloseAll();
            }
            // The temp file is deleted only after the stub that read it has been disposed.
            File.Delete(file);
        }
    }
}
