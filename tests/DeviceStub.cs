/*
 * Runs the tests' helper programs as child processes, each stub in its own temp folder that
 * Dispose removes after killing them. DeviceStub links two pseudo-terminals with socat and starts
 * Device.exe on one end, leaving the other end as the port the program opens. ServerStub starts
 * FirmwareServer.exe on a free loopback port, serving the .hex files of Dir.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace eLeReSConfigurator.Tests
{
    /// <summary>
    /// The stand-ins of stubs/, run as processes in a folder of their own.
    /// </summary>
    class Stub : IDisposable
    {
        /// <summary>
        /// A new Guid in N format gives each stub a distinct folder, so successive tests never
        /// share files.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "elrs" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// DeviceStub fills both slots (socat and the device), while ServerStub uses only the
        /// first.
        /// </summary>
        protected Process[] processes = new Process[2];

        protected Stub() { Directory.CreateDirectory(Dir); }

        protected static Process Start(string file, string args, bool waitForLine)
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            Process p = Process.Start(psi);
            // ReadLine blocks until the process prints its first line; null means stdout closed
            // without one, so the error carries stderr.
            if (waitForLine && p.StandardOutput.ReadLine() == null)
                throw new Exception(file + " " + args + " did not start: " + p.StandardError.ReadToEnd());
            return p;
        }

        protected static Process StartExe(string exe, string args)
        {
            // The quotes keep a path with spaces as one argument, and the call waits for the
            // program's first output line.
            return Start("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + args, true);
        }

        public void Dispose()
        {
            foreach (Process p in processes)
                if (p != null && !p.HasExited) p.Kill();
            // A brief pause follows the kills, before the folder the processes worked in is
            // deleted.
            Thread.Sleep(100);
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// The device stand-in on one end of a socat pseudo-terminal pair; Port is the other end.
    /// </summary>
    class DeviceStub : Stub
    {
        public string Port { get { return Path.Combine(Dir, "pc"); } }
        public string Flash { get { return Path.Combine(Dir, "flash.bin"); } }
        public string Settings { get { return Path.Combine(Dir, "settings.bin"); } }

        public DeviceStub(string options = "", byte[] settings = null)
        {
            if (settings != null) File.WriteAllBytes(Settings, settings);
            string dev = Path.Combine(Dir, "dev");
            // socat is started without waiting for output, and it creates the two links in the
            // background.
            processes[0] = Start("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", Port, dev), false);
            // This waits for both links, at most 100 × 50 ms = 5 s.
            for (int i = 0; i < 100 && !(File.Exists(dev) && File.Exists(Port)); i++) Thread.Sleep(50);
            processes[1] = StartExe("Device.exe", string.Format("--port {0} --flash {1} --settings {2} {3}", dev, Flash, Settings, options));
        }
    }

    /// <summary>
    /// The firmware server stand-in on a free port of 127.0.0.1, listing the .hex files of Dir.
    /// </summary>
    class ServerStub : Stub
    {
        public readonly int Port;

        public ServerStub(string user, string password)
        {
            // Port 0 lets the OS pick a free port, which is read and released so the server can
            // bind it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            processes[0] = StartExe("FirmwareServer.exe", string.Format("--port {0} --dir {1} --user {2} --password {3}", Port, Dir, user, password));
        }
    }
}
