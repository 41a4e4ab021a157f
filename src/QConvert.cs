using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;               //for BitArray

namespace eLeReSConfigurator
{
    /// <summary>
    /// Static helpers that turn raw device byte buffers into numbers, bit strings and text, and
    /// back again.
    /// </summary>
    class QConvert
    {
        public static byte[] Serialize(object o)
        {
            // serialized the object and return its byte values
            MemoryStream memoryStream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(memoryStream, o);
            return memoryStream.ToArray();
        }

        // Convert a byte array to an Object
        public static object Deserialize(byte[] theByteArray)
        {
            // The stream wraps the given array, so the array must hold one complete formatter
            // payload from its first byte.
            MemoryStream memoryStream = new MemoryStream(theByteArray);
            BinaryFormatter formatter = new BinaryFormatter();
            memoryStream.Position = 0;
            return formatter.Deserialize(memoryStream);
        }

        /// <summary>
        /// converts an ASCII string to a byte array
        /// </summary>
        public static byte[] str2byte(string input)
        {
            // Characters outside 7-bit ASCII become '?', so non-ASCII text does not survive a
            // round trip.
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes(input);
        }

        /// <summary>
        /// converts a byte buffer as ASCII coded to string in .Net
        /// </summary>
        public static String byte2str(byte[] input)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetString(input);
        }

        /// <summary>
        /// converts a byte buffer to string in .Net withb '-' as delimiter, i. e. 31-31-51-..
        /// </summary>
        public static String byte2strHex(byte[] input)
        {
            // Every byte becomes two uppercase hex digits joined by '-', so n bytes give 3n-1
            // characters, and an empty buffer gives an empty string.
            return BitConverter.ToString(input, 0);

        }
        /// <summary>
        /// converts a byte buffer to an int16 array in .Net
        /// </summary>
        public static int[] byte2int(byte[] input)
        {
            byte[] bytes = new byte[2]; //int16
            // Pairs are read with the machine byte order, little-endian on Windows, so bytes
            // 0x34,0x12 give 0x1234 = 4660.
            int[] intArray = new int[(input.Length / 2)];
            int index = 0;
            // An odd-length buffer makes input[i + 1] read past the end on the last pair and
            // throw; the catch around the conversion does not cover it.
            for (int i = 0; i < input.Length; i = i + 2)
            {
                bytes[0] = input[i];
                bytes[1] = input[i + 1];
                try
                {
                    // The pair is sign-extended, so 0xFF,0xFF gives -1 and not 65535.
                    intArray[index++] = BitConverter.ToInt16(bytes, 0);
                }
                catch
                {
                    intArray[index++] = 0;
                }

            }
            return intArray;
        }

        /// <summary>
        /// converts a byte buffer to a float array in .Net
        /// </summary>
        public static float[] byte2float(byte[] input)
        {
            byte[] bytes = new byte[2]; //int16
            // Same pairing as byte2int, so 0x0A,0x00 gives 10.0f; the value is widened to float,
            // not reinterpreted as float bits.
            float[] floatArray = new float[(input.Length / 2)];
            int index = 0;
            for (int i = 0; i < input.Length; i = i + 2)
            {
                bytes[0] = input[i];
                bytes[1] = input[i + 1];
                try
                {
                    floatArray[index++] = Convert.ToSingle(BitConverter.ToInt16(bytes, 0));
                }
                catch
                {
                    floatArray[index++] = 0.0f;
                }
            }
            return floatArray;
        }

        /// <summary>
        /// Index 0 is written first, so the string shows bit 0 on the left, the reverse of the
        /// usual binary order.
        /// </summary>
        public static string ba2string(BitArray inData)
        {
            string returnStr = "";
            for (int i = 0; i < inData.Length; i++)
            {
                if (inData[i])
                    returnStr = returnStr + "1";
                else
                    returnStr = returnStr + "0";
            }
            return returnStr;
        }

        public static BitArray reverse(BitArray inData)
        {
            BitArray retArr = new BitArray(inData.Length);

            int j = 0;
            // Bit i moves to position Length-1-i, so an empty array gives an empty result.
            for (int i = inData.Length - 1; i > -1; i--)
            {
                retArr[j++] = inData[i];
            }
            return retArr;
        }

        //This simple method converts a series of bits holded into a BitArray to a Byte Array.
        public static byte[] ba2Bytes(BitArray bits)
        {
            // Rounds up, so 9 bits take 2 bytes and the unused low bits of the last byte stay
            // zero.
            int numBytes = bits.Count / 8;
            if (bits.Count % 8 != 0) numBytes++;

            byte[] bytes = new byte[numBytes];
            int byteIndex = 0, bitIndex = 0;

            for (int i = 0; i < bits.Count; i++)
            {
                if (bits[i])
                    bytes[byteIndex] |= (byte)(1 << (7 - bitIndex));
                bitIndex++;
                if (bitIndex == 8)
                {
                    bitIndex = 0;
                    byteIndex++;
                }
            }

            return bytes;
        }

        public static byte Reverse(byte inByte)
        {
            byte btRet = 0;
            byte btMask = 0x80;

            // The loop runs once per mask position, 0x80 down to 0x01, and ends when the shift
            // leaves the mask at zero.
            int idx = Convert.ToInt32(btMask);

            while (idx > 0)
            {
                // The result is shifted before the new bit goes in at 0x80, so the first bit read
                // ends up lowest; 0x01 becomes 0x80.
                btRet >>= 1; // Must be done before since it will affect
                byte tmp = (byte)(inByte & btMask);
                if (tmp != 0)
                    btRet |= 0x80;
                /* If not, the result is overflow */
                btMask = (byte)(btMask >> 1);
                idx = Convert.ToInt32(btMask);
            }
            return btRet;
        }

        /// <summary>
        /// Expects at least offset+4 bytes, holding an IEEE single in machine byte order, and
        /// builds the matching double by moving the sign, exponent and mantissa bits by hand.
        /// </summary>
        public static double binFloat2Double(byte[] inputData, int offset)
        {
            byte[] valueByteArr = new byte[4];
            valueByteArr[0] = inputData[offset];
            valueByteArr[1] = inputData[offset + 1];
            valueByteArr[2] = inputData[offset + 2];
            valueByteArr[3] = inputData[offset + 3];

            byte[] valDouble = new byte[8]; // 8 byte; alle bits

            BitArray valFloatBits = new BitArray(valueByteArr); //our 32 bit for float/4 byte
            BitArray valDoubleBits = new BitArray(valDouble); // the full 64 Bits of double

            // BitArray keeps bit 0 as the lowest bit of byte 0, so reversing puts the sign at
            // index 0 and the mantissa last, as the bits are normally written.
            BitArray valFloatBitsAdj = reverse(valFloatBits);

            valDoubleBits[0] = valFloatBitsAdj[0]; // this is the sign-bit

            BitArray floatExpBits = new BitArray(8, false); //8 exponent bits; by BitArray-Init the bits are all false
            for (int i = 1; i < 9; i++) //get bit 1 to 8
                floatExpBits[i - 1] = valFloatBitsAdj[i];

            //convert the exponent bits to a byte-array
            byte[] floatExpBytes = ba2Bytes(floatExpBits);

            //the first byte holds the float exponent
            int floatExp = floatExpBytes[0];
            // Rebiases the 8-bit exponent to 11 bits: 1023 - 127 = 896, so a stored 127 (2^0)
            // becomes 1023. Zero stays 0 and the all-ones of infinity and NaN become 2047.
            int newExp = floatExp == 0 ? 0 : floatExp == 255 ? 2047 : floatExp + 896; //that's our exponent

            BitArray newExpBits = new BitArray(BitConverter.GetBytes(newExp));

            //now we have the 11 Bit exponent which we shall set at position 1-11 in the 64 bit double representation
            for (int i = 0; i < 11; i++)
            {
                // newExpBits is in BitArray order, lowest bit first, so bit 10 goes first to match
                // the sign-first layout used here.
                valDoubleBits[i + 1] = newExpBits[10 - i];
            }

            //OK, now let's rearrange the leftover bits ...
            for (int i = 0; i < 23; i++)
            {
                // The 23 mantissa bits fill the top of the double's 52-bit fraction; the 29 bits
                // below stay zero.
                valDoubleBits[i + 12] = valFloatBitsAdj[i + 9];
            }

            // Turns the sign-first layout back into BitArray order so CopyTo yields bytes
            // BitConverter can read.
            valDoubleBits = reverse(valDoubleBits);
            valDoubleBits.CopyTo(valDouble, 0);

            return BitConverter.ToDouble(valDouble, 0);
        }
    }
}
