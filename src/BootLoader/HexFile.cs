using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using eLeReSConfigurator;

namespace BootLoader
{
    /// <summary>
    /// One record of an Intel HEX file; Address already includes the extended address.
    /// </summary>
    class HexFileLine
    {
        public int Address;
        public int NumBytes;
        public int RecordType;
        public byte[] Data;
    }

    /// <summary>
    /// Reads an Intel HEX file from disk, or in stream mode from the firmware bytes given.
    /// </summary>
    class HexFile
    {
        public List<HexFileLine> HexFileLines = new List<HexFileLine>();
        bool streamMode;
        byte[] firmware;

        public HexFile(bool streamMode, byte[] firmware)
        {
            this.streamMode = streamMode;
            this.firmware = firmware;
        }

        static FormatException LineError(string key, int index)
        {
            return new FormatException(String.Format(ResManager.getLString(key), index + 1));
        }

        public void LoadFile(string sFilename)
        {
            string text = streamMode ? Encoding.ASCII.GetString(firmware) : File.ReadAllText(sFilename);
            string[] lines = text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            int baseAddress = 0;
            HexFileLines.Clear();
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0)
                    continue;
                if (line[0] != ':' || line.Length < 11 || line.Length % 2 == 0)
                    throw LineError("BL_HEX_FMT", n);
                byte[] rec = new byte[(line.Length - 1) / 2];
                byte sum = 0;
                for (int i = 0; i < rec.Length; i++)
                {
                    if (!byte.TryParse(line.Substring(1 + 2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rec[i]))
                        throw LineError("BL_HEX_FMT", n);
                    sum += rec[i];
                }
                if (rec[0] + 5 != rec.Length)
                    throw LineError("BL_HEX_FMT", n);
                if (sum != 0)
                    throw LineError("BL_HEX_CRC", n);

                HexFileLine hl = new HexFileLine();
                hl.NumBytes = rec[0];
                hl.RecordType = rec[3];
                hl.Address = baseAddress + (rec[1] << 8 | rec[2]);
                hl.Data = new byte[hl.NumBytes];
                Array.Copy(rec, 4, hl.Data, 0, hl.NumBytes);
                if (hl.RecordType == 0x01)
                    break;
                if (hl.RecordType == 0x02 && hl.NumBytes == 2)
                    baseAddress = (hl.Data[0] << 8 | hl.Data[1]) << 4;
                else if (hl.RecordType == 0x04 && hl.NumBytes == 2)
                    baseAddress = (hl.Data[0] << 8 | hl.Data[1]) << 16;
                HexFileLines.Add(hl);
            }
        }
    }
}
