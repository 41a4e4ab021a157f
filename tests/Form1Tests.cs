/*
 * Starts the program through its assembly entry point on an STA thread, checks a few controls of
 * the main window, and closes it. Closing ends the message loop, so the thread must finish within
 * 10 s.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace eLeReSConfigurator.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void ProgramMainShowsTheMainWindow()
        {
            Thread ui = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form1 f = Gui.Find<Form1>();
            Gui.On(f, () =>
            {
                Assert.NotNull(Gui.Field<PictureBox>(f, "pictureBox1").Image);
                Assert.Equal("Firmware update", Gui.Field<Control>(f, "customRoundButton1").Text);
                Assert.Equal(ComboBoxStyle.DropDown, Gui.Field<ComboBox>(f, "comboBox1").DropDownStyle);
                f.Close();
            });
            Assert.True(ui.Join(10000));
        }
    }
}
