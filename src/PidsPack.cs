/*
 * Converts an 18-byte pids block to and from text in which each value is followed by a semicolon.
 */
using System;
using System.Linq;
using System.Text;

namespace eLeReSConfigurator {
    public class PidsPack {
        public byte[] pids = new byte[18];
        public PidsPack(byte[] values) {
            pids = values;
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 18; i++) {
                sb.Append(pids[i]);
                sb.Append(";");
            }
            return sb.ToString();
        }

        public PidsPack(string input) {
            // With a limit of 18 pieces, the trailing ";" stays in the last piece, so Replace
            // strips it. Values above 255 wrap in the byte cast, and fewer pieces throw.
            string[] values = input.Split(new char[] { ';' }, 18);
            byte[] result = new byte[18];
            for (int i = 0; i < 18; i++) {
                result[i] = (byte)Convert.ToInt16(values[i].Replace(";",""));
            }
            pids = result;
        }
    }
}
