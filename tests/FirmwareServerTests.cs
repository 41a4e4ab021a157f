using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace eLeReSConfigurator.Tests
{
    public class FirmwareServerTests
    {
        /// <summary>
        /// Form1 > Firmware update > "..." (Network server) > proxy password > Form2's list.
        /// </summary>
        static FMW OpenList(ServerStub srv, string port, out Form2 list)
        {
            Form1 f1 = Gui.StartForm1(f =>
            {
                f.px_enabled = true;
                f.px_address = "127.0.0.1";
                f.px_port = srv.Port.ToString();
                f.px_user = "bob";
            });
            Gui.On(f1, () => Gui.Field<ComboBox>(f1, "comboBox1").Text = port);
            Gui.Click(f1, "customRoundButton1");
            FMW fmw = Gui.Find<FMW>();
            Gui.Click(fmw, "customRoundButton1");
            pwd p = Gui.Find<pwd>();
            Gui.On(p, () => Gui.Field<TextBox>(p, "textBox1").Text = "pw");
            Gui.Click(p, "customRoundButton14");
            list = Gui.Find<Form2>();
            Form2 l = list;
            Gui.Until(() => Gui.Get(l, () => Gui.Field<DataGridView>(l, "dataGridView1").Rows.Count == 1));
            return fmw;
        }

        [Fact]
        public void DownloadedFirmwareIsDecryptedCheckedAndUploaded()
        {
            byte[] data = BootLoaderTests.Firmware();
            using (DeviceStub dev = new DeviceStub())
            using (ServerStub srv = new ServerStub("bob", "pw"))
            {
                File.WriteAllText(Path.Combine(srv.Dir, "v2_1.hex"), BootLoaderTests.Hex(data));
                Form2 list;
                FMW fmw = OpenList(srv, dev.Port, out list);
                Gui.Click(list, "customRoundButton2");
                TextBox source = Gui.Field<TextBox>(fmw, "textBox1");
                Gui.Until(() => Gui.Get(fmw, () => source.Text == "Network server//v2_1"));
                Gui.Click(fmw, "customRoundButton2");
                Gui.Until(() => File.Exists(dev.Flash));
                Thread.Sleep(300);
                Assert.Equal(data, File.ReadAllBytes(dev.Flash));
                Gui.Until(() => Gui.Get(fmw, () => Gui.Field<Control>(fmw, "customRoundButton2").Enabled));
                Gui.CloseAll();
            }
        }

        [Fact]
        public void FirmwareNotMatchingTheListedCrcIsRefused()
        {
            using (ServerStub srv = new ServerStub("bob", "pw"))
            {
                string file = Path.Combine(srv.Dir, "v2_1.hex");
                File.WriteAllText(file, BootLoaderTests.Hex(new byte[] { 1, 2, 3 }));
                Form2 list;
                FMW fmw = OpenList(srv, "", out list);
                File.WriteAllText(file, BootLoaderTests.Hex(new byte[] { 1, 2, 4 }));
                Gui.Click(list, "customRoundButton2");
                Form box = Gui.Find<Form>(f => f.Text == ResManager.getLString("ERROR"));
                Assert.Equal(ResManager.getLString("BL_CRC_INVALID"), Gui.Field<string>(box, "msgbox_text"));
                Assert.False(Gui.Field<bool>(fmw, "fw_ok"));
                Assert.NotEqual("Network server//v2_1", Gui.Get(fmw, () => Gui.Field<TextBox>(fmw, "textBox1").Text));
                Gui.CloseAll();
            }
        }
    }
}
