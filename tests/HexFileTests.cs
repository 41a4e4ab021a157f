/*
 * Checks HexFile's parsing of Intel HEX, both from a file path and from bytes in stream mode. This
 * includes extended linear and segment addresses, and FormatException for malformed lines.
 */
using System;
using System.IO;
using System.Text;
using BootLoader;
using Xunit;

namespace eLeReSConfigurator.Tests
{
    public class HexFileTests
    {
        /// <summary>
        /// The text holds four data bytes at 0, an extended linear address of 0x0001, two bytes at
        /// offset 0x0010 and an end record. That puts the last data at 0x0001 &lt;&lt; 16 + 0x0010
        /// = 0x10010, and the end record is not among the three parsed lines.
        /// </summary>
        const string Good = ":0400000001A5130241\r\n:020000040001F9\r\n:020010005AA5EF\r\n:00000001FF\r\n";

        static HexFile Load(string text)
        {
            HexFile h = new HexFile(true, Encoding.ASCII.GetBytes(text));
            h.LoadFile("");
            return h;
        }

        [Fact]
        public void ReadsRecordsFromFileWithExtendedAddress()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, Good);
            HexFile h = new HexFile(false, null);
            h.LoadFile(path);
            File.Delete(path);

            Assert.Equal(3, h.HexFileLines.Count);
            Assert.Equal(0, h.HexFileLines[0].Address);
            Assert.Equal(new byte[] { 0x01, 0xA5, 0x13, 0x02 }, h.HexFileLines[0].Data);
            Assert.Equal(4, h.HexFileLines[1].RecordType);
            Assert.Equal(0x10010, h.HexFileLines[2].Address);
            Assert.Equal(2, h.HexFileLines[2].NumBytes);
        }

        [Fact]
        public void StreamModeReadsTheFirmwareBytes()
        {
            Assert.Equal(0x10010, Load(Good).HexFileLines[2].Address);
        }

        [Fact]
        public void ExtendedSegmentAddressIsShiftedByFour()
        {
            // Segment 0x1000 is shifted left by four to give 0x10000, plus the record's offset of
            // 0.
            HexFile h = Load(":020000021000EC\n:0100000042BD\n");
            Assert.Equal(0x10000, h.HexFileLines[1].Address);
        }

        /// <summary>
        /// The cases are, in order: checksum 42 instead of 41, a missing colon, count 05 with only
        /// four data bytes (its checksum 0x40 still adds up), and non-hex ZZ.
        /// </summary>
        [Theory]
        [InlineData(":0400000001A5130242\n")]
        [InlineData("0400000001A5130241\n")]
        [InlineData(":0500000001A5130240\n")]
        [InlineData(":04000000ZZA5130241\n")]
        public void BadLinesThrow(string text)
        {
            Assert.Throws<FormatException>(() => Load(text));
        }
    }
}
