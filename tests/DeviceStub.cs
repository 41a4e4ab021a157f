using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace eLeReSConfigurator.Tests
{
    /// <summary>
    /// The device stand-in on one end of a socat pseudo-terminal pair; Port is the other end.
    /// </summary>
    class DeviceStub : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "elrs" + Guid.NewGuid().ToString("N"));
        public string Port { get { return Path.Combine(Dir, "pc"); } }
        public string Flash { get { return Path.Combine(Dir, "flash.bin"); } }
        public string Settings { get { return Path.Combine(Dir, "settings.bin"); } }
        Process socat, device;

        public DeviceStub(string options = "")
        {
            Directory.CreateDirectory(Dir);
            socat = Start("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", Port, Path.Combine(Dir, "dev")));
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(Dir, "dev")); i++) Thread.Sleep(50);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device.exe");
            device = Start("mono", string.Format("\"{0}\" --port {1} --flash {2} --settings {3} {4}", exe, Path.Combine(Dir, "dev"), Flash, Settings, options));
            if (device.StandardOutput.ReadLine() == null) throw new Exception("device stand-in did not start: " + device.StandardError.ReadToEnd());
        }

        static Process Start(string file, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            return Process.Start(psi);
        }

        public void Dispose()
        {
            foreach (Process p in new[] { device, socat })
                if (p != null && !p.HasExited) p.Kill();
            Thread.Sleep(100);
            Directory.Delete(Dir, true);
        }
    }
}
