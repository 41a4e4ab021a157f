/*
 * Exercises FMW's network-server firmware path against a ServerStub. The window is set up with the
 * stub as its proxy, a password dialog leads to the server's list in Form2, and choosing a row
 * fills the window's source box and firmware. The tests cover a download uploaded to a device
 * stub, a download that no longer matches its listed CRC, and OK pressed with nothing chosen.
 */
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
        /// Form1 > Firmware update > "..." (Network server) > proxy password; the list (Form2) opens next.
        /// </summary>
        static FMW OpenList(ServerStub srv, string port, string password)
        {
            FMW fmw = Gui.OpenFirmwareWindow(port, f =>
            {
                // The setup runs on the UI thread before Application.Run, so these fields are in
                // place before the windows appear.
                f.px_enabled = true;
                f.px_address = "127.0.0.1";
                f.px_port = srv.Port.ToString();
                f.px_user = "bob";
            });
            Gui.Click(fmw, "customRoundButton1");
            pwd p = Gui.Find<pwd>();
            Gui.On(p, () => Gui.Field<TextBox>(p, "textBox1").Text = password);
            // This confirms the password dialog, after which the list opens.
            Gui.Click(p, "customRoundButton14");
            return fmw;
        }

        static Form2 List(int rows)
        {
            Form2 l = Gui.Find<Form2>();
            // A matching row count shows that the listing has loaded.
            Gui.Until(() => Gui.Get(l, () => Gui.Field<DataGridView>(l, "dataGridView1").Rows.Count == rows));
            return l;
        }

        static Form Box(string title, string text)
        {
            // Titles and texts are compared as localized strings, so the test holds in any
            // language.
            Form box = Gui.Find<Form>(f => f.Text == ResManager.getLString(title));
            Assert.Equal(ResManager.getLString(text), Gui.Field<string>(box, "msgbox_text"));
            return box;
        }

        [Fact]
        public void DownloadedFirmwareIsDecryptedCheckedAndUploaded()
        {
            byte[] data = BootLoaderTests.Firmware(), older = data.Reverse().ToArray();
            using (DeviceStub dev = new DeviceStub())
            using (ServerStub srv = new ServerStub("bob", "pw"))
            {
                File.WriteAllText(Path.Combine(srv.Dir, "v2_0.hex"), BootLoaderTests.Hex(older));
                File.WriteAllText(Path.Combine(srv.Dir, "v2_1.hex"), BootLoaderTests.Hex(data));
                FMW fmw = OpenList(srv, dev.Port, "pw");
                Form2 list = List(2);
                DataGridView grid = Gui.Field<DataGridView>(list, "dataGridView1");
                // The grid belongs to the UI thread, so its cell is read through Get.
                string second = Gui.Get(list, () => grid[0, 1].Value.ToString());
                Gui.On(list, () =>
                {
                    // The protected mouse handlers are called by reflection at a point 5 px inside
                    // cell (0, 1), which selects the second row as a real click would.
                    System.Drawing.Rectangle r = grid.GetCellDisplayRectangle(0, 1, false);
                    MouseEventArgs m = new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + 5, 0);
                    Gui.Call(grid, "OnMouseDown", m);
                    Gui.Call(grid, "OnMouseUp", m);
                });
                Gui.Click(list, "customRoundButton2");
                TextBox source = Gui.Field<TextBox>(fmw, "textBox1");
                // The source box reads "Network server//" plus the row's name once the download
                // has been accepted.
                Gui.Until(() => Gui.Get(fmw, () => source.Text == "Network server//" + second));
                Gui.Click(fmw, "customRoundButton2");
                Gui.Until(() => File.Exists(dev.Flash));
                Thread.Sleep(300);
                // The listing order is not fixed here, so the expected bytes follow the chosen
                // name, and older is data reversed.
                Assert.Equal(second == "v2_1" ? data : older, File.ReadAllBytes(dev.Flash));
                // Waiting for the upload button to be re-enabled lets the upload finish before the
                // windows close.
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
                // An empty port is enough, because no device is involved.
                FMW fmw = OpenList(srv, "", "pw");
                Form2 list = List(1);
                // The file is overwritten after listing, so {1,2,4} is downloaded while the list
                // carries the CRC of {1,2,3}.
                File.WriteAllText(file, BootLoaderTests.Hex(new byte[] { 1, 2, 4 }));
                Gui.Click(list, "customRoundButton2");
                Box("ERROR", "BL_CRC_INVALID");
                Assert.False(Gui.Field<bool>(fmw, "fw_ok"));
                Assert.NotEqual("Network server//v2_1", Gui.Get(fmw, () => Gui.Field<TextBox>(fmw, "textBox1").Text));
                Gui.CloseAll();
            }
        }

        [Fact]
        public void OkWithoutAChosenFirmwareKeepsTheListOpen()
        {
            using (ServerStub srv = new ServerStub("bob", "pw"))
            {
                File.WriteAllText(Path.Combine(srv.Dir, "v2_1.hex"), BootLoaderTests.Hex(new byte[] { 1 }));
                // The wrong password makes the list request fail, which shows an error box
                // followed by an empty list.
                FMW fmw = OpenList(srv, "", "wrong");
                Form box = Gui.Find<Form>(f => f.Text == ResManager.getLString("ERROR"));
                Gui.On(box, box.Close);
                Form2 list = List(0);
                // OK with no row selected shows an information box and leaves the list open
                // without setting firmware.
                Gui.Click(list, "customRoundButton2");
                box = Box("INFORMATION", "BL_SEL_FILE");
                Gui.On(box, box.Close);
                Thread.Sleep(500);
                Assert.True(Gui.Get(fmw, () => list.Visible));
                Assert.Null(fmw.firmware);
                // customRoundButton1 closes the list while the firmware window stays visible.
                Gui.Click(list, "customRoundButton1");
                Gui.Until(() => Gui.Get(fmw, () => !list.Visible));
                Thread.Sleep(300);
                Assert.True(Gui.Get(fmw, () => fmw.Visible));
                Gui.CloseAll();
            }
        }
    }
}
