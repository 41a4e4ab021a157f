// Stand-in for the firmware server, which these machines cannot reach. It listens on 127.0.0.1
// and answers the program as its HTTP proxy (the px_* settings): for .../firmware_db*.xml it
// lists the .hex files of a folder, and for a listed fileUrl it returns that file DES-encrypted
// as the firmware dialog expects it. Given a user and password, it answers 407 until a request
// carries them as Basic proxy credentials.
//   mono FirmwareServer.exe --port N --dir FOLDER [--user U --password P]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace FirmwareServerStub
{
    class FirmwareServer
    {
        const string BaseUrl = "http://firmware.example/eleres/fmw/";
        string dir, credentials;

        static void Main(string[] args)
        {
            FirmwareServer s = new FirmwareServer();
            int port = 0;
            string user = null, password = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--dir": s.dir = args[i + 1]; break;
                    case "--user": user = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            if (port == 0 || s.dir == null)
                throw new ArgumentException("--port N and --dir FOLDER are required");
            if (user != null)
                s.credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("firmware server on 127.0.0.1:" + port);
            for (;;)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => s.Serve(client)).Start();
            }
        }

        /// <summary>
        /// Answers the requests of one connection until the client closes it.
        /// </summary>
        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream ns = client.GetStream())
            {
                StreamReader reader = new StreamReader(ns, Encoding.ASCII);
                string first;
                while ((first = reader.ReadLine()) != null)
                {
                    string[] request = first.Split(' ');
                    string auth = null, line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        if (line.StartsWith("Proxy-Authorization:", StringComparison.OrdinalIgnoreCase))
                            auth = line.Substring(20).Trim();
                    }
                    string url = request.Length > 1 ? request[1] : "";
                    Console.WriteLine(url + (auth != null ? " (with credentials)" : ""));
                    string name = url.StartsWith(BaseUrl) ? url.Substring(BaseUrl.Length) : null;
                    if (credentials != null && auth != "Basic " + credentials)
                        Reply(ns, "407 Proxy Authentication Required", "Proxy-Authenticate: Basic realm=\"firmware\"\r\n", new byte[0]);
                    else if (name != null && name.StartsWith("firmware_db") && name.EndsWith(".xml"))
                        Reply(ns, "200 OK", "Content-Type: text/xml\r\n", List());
                    else if (name != null && name.EndsWith(".hex") && name.IndexOfAny(new[] { '/', '\\' }) < 0 && File.Exists(Path.Combine(dir, name)))
                        Reply(ns, "200 OK", "", Encrypt(File.ReadAllBytes(Path.Combine(dir, name))));
                    else
                        Reply(ns, "404 Not Found", "", new byte[0]);
                }
            }
        }

        static void Reply(Stream s, string status, string headers, byte[] body)
        {
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\n" + headers +
                "Content-Length: " + body.Length + "\r\n\r\n");
            s.Write(head, 0, head.Length);
            s.Write(body, 0, body.Length);
        }

        /// <summary>
        /// One element per .hex file, CRC the MD5 of the plain file.
        /// </summary>
        byte[] List()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("RendabexFirmwareVersions");
            doc.AppendChild(root);
            foreach (string file in Directory.GetFiles(dir, "*.hex"))
            {
                XmlElement fw = doc.CreateElement("firmware");
                Add(fw, "revision", Path.GetFileNameWithoutExtension(file));
                Add(fw, "releaseDate", File.GetLastWriteTime(file).ToString("yyyy-MM-dd"));
                Add(fw, "description", "Firmware " + Path.GetFileNameWithoutExtension(file));
                Add(fw, "fileUrl", BaseUrl + Path.GetFileName(file));
                using (MD5 md5 = MD5.Create())
                    Add(fw, "CRC", BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLower());
                root.AppendChild(fw);
            }
            return Encoding.UTF8.GetBytes(doc.OuterXml);
        }

        static void Add(XmlElement parent, string name, string text)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            e.InnerText = text;
            parent.AppendChild(e);
        }

        /// <summary>
        /// DES with the key and IV the firmware dialog decrypts with.
        /// </summary>
        static byte[] Encrypt(byte[] plain)
        {
            byte[] key = Encoding.ASCII.GetBytes("ABCDEFGH");
            using (DES des = new DESCryptoServiceProvider())
            using (ICryptoTransform enc = des.CreateEncryptor(key, key))
                return enc.TransformFinalBlock(plain, 0, plain.Length);
        }
    }
}
