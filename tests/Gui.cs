/*
 * Lets tests run the program's forms on a background STA thread and drive them from the test
 * thread. Control reads and writes go through Invoke (On, Get), clicks through BeginInvoke, and
 * private fields and methods are reached by reflection. Find and Until poll with a timeout until a
 * window or condition appears.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace eLeReSConfigurator.Tests
{
    /// <summary>
    /// Drives the program's windows, which run on a UI thread of their own as under Program.Main.
    /// </summary>
    static class Gui
    {
        /// <summary>
        /// These flags reach private as well as public instance members, for Field, Call and the
        /// msgbox_text probe.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Form1 with the port typed into its box.
        /// </summary>
        public static Form1 StartForm1(string port, Action<Form1> setup = null)
        {
            // Closing earlier windows first keeps Find from returning a previous test's Form1.
            CloseAll();
            Thread ui = new Thread(() =>
            {
                Form1 f = new Form1();
                if (setup != null) setup(f);
                Application.Run(f);
            });
            ui.SetApartmentState(ApartmentState.STA);
            // A background thread keeps a window left open from holding the test process alive.
            ui.IsBackground = true;
            ui.Start();
            Form1 f1 = Find<Form1>();
            On(f1, () => Field<ComboBox>(f1, "comboBox1").Text = port);
            return f1;
        }

        /// <summary>
        /// Form1 with the port typed into its box > "Firmware update".
        /// </summary>
        public static FMW OpenFirmwareWindow(string port, Action<Form1> setup = null)
        {
            Form1 f1 = StartForm1(port, setup);
            Click(f1, "customRoundButton1");
            return Find<FMW>();
        }

        public static T Find<T>(Func<T, bool> match = null) where T : Form
        {
            T found = Until(() =>
            {
                try
                {
                    // OpenForms can change while the UI thread opens or closes forms, so an
                    // InvalidOperationException during enumeration counts as not found and the
                    // next poll retries.
                    return Application.OpenForms.OfType<T>().LastOrDefault(f => f.IsHandleCreated && f.Visible && (match == null || match(f)));
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            });
            Thread.Sleep(300);
            return found;
        }

        public static T Until<T>(Func<T> f, int timeoutMs = 30000)
        {
            // With the default timeout this makes 30000 / 50 = 600 polls of 50 ms. A result counts
            // when it is non-null and not boolean false, so both predicates and Find work with it.
            for (int i = 0; i < timeoutMs / 50; i++)
            {
                T v = f();
                if (v != null && !v.Equals(false)) return v;
                Thread.Sleep(50);
            }
            // The timeout message lists each open form's title, its msgbox_text if it has that
            // field, and its controls' texts.
            throw new TimeoutException(string.Join(" | ", Application.OpenForms.Cast<Form>().Select(x => x.Text + ":" + (x.GetType().GetField("msgbox_text", Any) != null ? Field<string>(x, "msgbox_text") : "") + string.Join(",", x.Controls.Cast<Control>().Select(c => c.Text)))));
        }

        public static void On(Control c, Action a) { c.Invoke(a); }

        public static T Get<T>(Control c, Func<T> f) { return (T)c.Invoke(f); }

        /// <summary>
        /// Clicks without waiting, since a click may open a modal dialog.
        /// </summary>
        public static void Click(Form f, string button)
        {
            f.BeginInvoke(new Action(() => Field<Button>(f, button).PerformClick()));
        }

        public static void CloseAll()
        {
            // The forms are copied to an array because closing changes OpenForms, and reversing it
            // closes the most recently opened forms first.
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                f.Invoke(new Action(f.Close));
        }

        public static T Field<T>(object o, string name)
        {
            // An unknown name makes GetField return null, so the call throws
            // NullReferenceException.
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }
    }
}
