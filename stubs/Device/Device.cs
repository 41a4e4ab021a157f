// Stand-in for the eLeReS device: no device exists on these machines. It speaks the device side
// of the serial link on one end of a pseudo-terminal pair (socat), as the program expects it:
// in application mode it answers @ReAd# with its settings image, stores write packets and answers
// @ScAn# with one spectrum sweep; @ReSeT# enters its bootloader, which takes the password,
// programs and verifies its flash image and writes that image to a file when START arrives;
// --fail makes its bootloader answer FAIL to one command code (hex).
// Run under mono with stubs/libptyshim.so preloaded:
//   mono Device.exe --port PATH [--password x#2a] [--flash FILE] [--settings FILE] [--spectrum FILE] [--fail 02]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using eLeReSConfigurator;

namespace DeviceStub
{
    class Device
    {
        // plain settings of the stand-in
        const int Revision = 0x0102, Signature = 0x1E950F, BufferSize = 128, FlashSize = 30720;

        const byte COMMAND = 0xA5, CONNECT = 0xA6, BADCOMMAND = 0xA7, ANSWER = 0xA8, CONTINUE = 0xA9,
            SUCCESS = 0xAA, FAIL = 0xAB, PROGEND = 0x80;

        SerialPort port;
        string password = "x#2a", flashFile, settingsFile, spectrumFile;
        byte[] settings = new byte[256];
        byte[] flash = new byte[FlashSize];
        MemoryVariable[] table = new MemoryMap().varMap;
        int flashLength, failCommand = -1;
        ushort crc;
        Random random = new Random();

        static void Main(string[] args)
        {
            Device d = new Device();
            string portName = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": portName = args[i + 1]; break;
                    case "--password": d.password = args[i + 1]; break;
                    case "--flash": d.flashFile = args[i + 1]; break;
                    case "--settings": d.settingsFile = args[i + 1]; break;
                    case "--spectrum": d.spectrumFile = args[i + 1]; break;
                    case "--fail": d.failCommand = Convert.ToInt32(args[i + 1], 16); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            if (portName == null)
                throw new ArgumentException("--port PATH is required");
            if (d.settingsFile != null && File.Exists(d.settingsFile))
                Array.Copy(File.ReadAllBytes(d.settingsFile), d.settings, 256);
            d.port = new SerialPort(portName, 57600);
            d.port.Open();
            Console.WriteLine("device ready on " + portName);
            d.Run();
        }

        byte Read()
        {
            return (byte)port.ReadByte();
        }

        void Send(params byte[] b)
        {
            port.Write(b, 0, b.Length);
        }

        /// <summary>
        /// [type][payload][CRC lo][CRC hi]['#'], CRC the Int16 sum of the payload.
        /// </summary>
        void SendPacket(byte type, byte[] payload)
        {
            List<byte> p = new List<byte>();
            p.Add(type);
            p.AddRange(payload);
            p.AddRange(MemoryMap.calculateCRCRaw(payload));
            p.Add((byte)'#');
            Send(p.ToArray());
        }

        void Run()
        {
            for (;;)
            {
                byte b = Read();
                if (b == '@')
                {
                    StringBuilder cmd = new StringBuilder("@");
                    while (b != '#' && cmd.Length < 16)
                        cmd.Append((char)(b = Read()));
                    Console.WriteLine(cmd);
                    switch (cmd.ToString())
                    {
                        case "@ReAd#": SendPacket(0xa0, settings); break;
                        case "@ScAn#": SendSweep(); break;
                        case "@ReSeT#": Bootloader(); break;
                    }
                }
                else if (b == 0x77)
                {
                    WritePacket();
                }
            }
        }

        void SendSweep()
        {
            byte[] sweep = new byte[256];
            if (spectrumFile != null)
                Array.Copy(File.ReadAllBytes(spectrumFile), sweep, 256);
            else
                random.NextBytes(sweep);
            for (int slot = 0; slot < 4; slot++)
            {
                byte[] payload = new byte[64];
                Array.Copy(sweep, slot * 64, payload, 0, 64);
                SendPacket((byte)slot, payload);
            }
        }

        /// <summary>
        /// 0x77, offset (LE), value, CRC over offset and value, '#'; the length comes from the
        /// offset in the program's memory map.
        /// </summary>
        void WritePacket()
        {
            byte[] off = { Read(), Read() };
            int offset = BitConverter.ToUInt16(off, 0);
            MemoryVariable v = Array.Find(table, m => m != null && m.offset == offset);
            if (v == null)
            {
                Console.WriteLine("write to unknown offset " + offset);
                return;
            }
            byte[] body = new byte[2 + v.length];
            Array.Copy(off, body, 2);
            for (int i = 0; i < v.length; i++)
                body[2 + i] = Read();
            byte[] c = { Read(), Read() };
            byte end = Read();
            byte[] calc = MemoryMap.calculateCRCRaw(body);
            if (end != '#' || calc[0] != c[0] || calc[1] != c[1] || offset + v.length > settings.Length)
            {
                Console.WriteLine("bad write packet at offset " + offset);
                return;
            }
            Array.Copy(body, 2, settings, offset, v.length);
            Console.WriteLine("stored " + v.varType + " at " + offset);
            if (settingsFile != null)
                File.WriteAllBytes(settingsFile, settings);
        }

        // --- bootloader: CRC-16 (poly 0xA001, start 0) over every byte received ---

        byte BlRead()
        {
            byte b = Read();
            crc ^= b;
            for (int i = 0; i < 8; i++)
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            return b;
        }

        void Answer(int value, int bytes)
        {
            Send(ANSWER, (byte)(bytes + 1));
            for (int i = bytes - 1; i >= 0; i--)
                Send((byte)(value >> (8 * i)));
            Send(SUCCESS);
        }

        void Bootloader()
        {
            crc = 0;
            int matched = 0;
            while (matched < password.Length)
            {
                byte b = BlRead();
                matched = b == password[matched] ? matched + 1 : (b == password[0] ? 1 : 0);
            }
            Send(CONNECT);
            Console.WriteLine("bootloader connected");
            for (;;)
            {
                if (BlRead() != COMMAND)
                    continue;
                byte cmd = BlRead();
                if (cmd == failCommand)
                {
                    Send(FAIL);
                    continue;
                }
                switch (cmd)
                {
                    case COMMAND: Send(SUCCESS); break;
                    case PROGEND: break;
                    case 0x00: Answer(Revision, 2); break;
                    case 0x01: Answer(BufferSize, 2); break;
                    case 0x02: Answer(Signature, 3); break;
                    case 0x03: Answer(FlashSize, 3); break;
                    case 0x04: Stream(false); break;
                    case 0x06:
                        BlRead();
                        BlRead();
                        Send(crc == 0 ? SUCCESS : FAIL);
                        crc = 0;
                        break;
                    case 0x07: Stream(true); break;
                    case 0x05:
                        if (flashFile != null)
                        {
                            byte[] image = new byte[flashLength];
                            Array.Copy(flash, image, flashLength);
                            File.WriteAllBytes(flashFile, image);
                        }
                        Console.WriteLine("start, " + flashLength + " bytes of flash");
                        return;
                    default: Send(BADCOMMAND); break;
                }
            }
        }

        /// <summary>
        /// PROGRAM or VERIFY: data bytes with A5 x escapes (x - 0x80) up to A5 80.
        /// </summary>
        void Stream(bool verify)
        {
            int pos = 0;
            bool same = true;
            for (;;)
            {
                byte b = BlRead();
                if (b == COMMAND)
                {
                    b = BlRead();
                    if (b == PROGEND)
                        break;
                    b -= 0x80;
                }
                if (pos >= FlashSize)
                    same = false;
                else if (verify)
                    same &= pos < flashLength && flash[pos] == b;
                else
                    flash[pos] = b;
                pos++;
                if (!verify && pos % BufferSize == 0)
                    Send(CONTINUE);
            }
            if (!verify && same)
                flashLength = pos;
            Send(same ? SUCCESS : FAIL);
            Console.WriteLine((verify ? "verify " : "program ") + pos + " bytes: " + (same ? "ok" : "failed"));
        }
    }
}
