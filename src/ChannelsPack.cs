/*
 * Converts a 16-byte channel block to and from text in which each value is followed by a
 * semicolon, such as "1;2;...;16;".
 */
using System;
using System.Linq;
using System.Text;

namespace eLeReSConfigurator {
    public class ChannelsPack {
        public byte[] channels = new byte[16];
        public ChannelsPack(byte[] values) {
            channels = values;
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 16; i++) {
                sb.Append(channels[i]);
                sb.Append(";");
            }
            return sb.ToString();
        }

        public ChannelsPack(string input) {
            // With a limit of 16 pieces, the trailing ";" stays inside the last piece ("16;"), so
            // Replace strips it. Values above 255 wrap in the byte cast, and fewer than 16 pieces
            // throw.
            string[] values = input.Split(new char[] { ';' }, 16);
            byte[] result = new byte[16];
            for (int i = 0; i < 16; i++) {
                result[i] = (byte)Convert.ToInt16(values[i].Replace(";",""));
            }
            channels = result;
        }
    }
}
