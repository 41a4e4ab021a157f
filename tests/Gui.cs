using System;
using System.Threading;
using System.Windows.Forms;

namespace eLeReSConfigurator.Tests
{
    /// <summary>
    /// Runs the program's windows on one UI thread of their own, as Program.Main does.
    /// </summary>
    static class Gui
    {
        public static T Find<T>(int timeoutMs = 20000) where T : Form
        {
            for (int i = 0; i < timeoutMs / 50; i++)
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.IsHandleCreated && f.Visible) return (T)f;
                Thread.Sleep(50);
            }
            throw new TimeoutException(typeof(T).Name + " did not open");
        }

        public static void On(Control c, Action a) { c.Invoke(a); }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(o);
        }

        public static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(o, args);
        }
    }
}
