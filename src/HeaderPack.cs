/*
 * Converts a 4-byte header to and from text in which each value is followed by a semicolon, such
 * as "1;2;3;4;".
 */
using System;
using System.Linq;
using System.Text;

namespace eLeReSConfigurator  
{
    public class HeaderPack
    {
        public byte[] h = new byte[4];
        public HeaderPack(byte[] values)
        {
            h = values;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 4; i++)
            {
                sb.Append(h[i]);
                sb.Append(";");
            }
            return sb.ToString();
        }

        public HeaderPack(string input)
        {
            // With a limit of 4 pieces, the trailing ";" stays in the last piece ("4;"), so
            // Replace strips it. Values above 255 wrap in the byte cast, and fewer pieces throw.
            string[] values = input.Split(new char[] { ';' }, 4);
            byte[] result = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                result[i] = (byte)Convert.ToInt16(values[i].Replace(";", ""));
            }
            h = result;
        }
    }
}
