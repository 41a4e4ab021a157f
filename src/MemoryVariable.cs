/*
 * Holds one device setting: its offset and length in the memory image, its raw bytes and a
 * dataType string that says how those bytes are read. getValue turns the bytes into a typed
 * object, and the setValue overloads store typed values back as bytes. getFromXML and addToXML
 * round-trip the value through an element named after varType under the eLeReSConfig root. The
 * "sbyte" type is the exception: it lives in sval rather than in the byte array.
 */
using System;
using System.Text;
using System.Xml;

namespace eLeReSConfigurator
{
    public class MemoryVariable
    {
        public int offset;
        public int length;
        /// <summary>
        /// Sized to length by the constructor, but most setValue overloads replace it with an array
        /// sized by the value's type.
        /// </summary>
        public byte[] value;
        /// <summary>
        /// Used only when dataType is "sbyte"; value is not touched for that type.
        /// </summary>
        public sbyte sval;
        public String dataType;
        public NMemoryVar varType;

        public object getValue()
        {
            object v;
            switch (dataType)
            {
                case "float":
                    try
                    {
                        v = BitConverter.ToSingle(value, 0);
                    }
                    catch (Exception)
                    {
                        // The cast keeps the fallback boxed as a float, the same type as a
                        // successful read.
                        v = (float)0;
                    }
                    break;
                case "byte":
                    // Reads only the first byte, whatever length the variable has.
                    return value[0];
                case "sbyte":
                    return sval;
                // getFromXML and setValue(int) store "integer" as four bytes, as for "int32".
                case "integer":
                    try
                    {
                        v = BitConverter.ToInt32(value, 0);
                    }
                    catch (Exception)
                    {
                        v = 0;
                    }
                    break;
                case "int32":
                    try
                    {
                        v = BitConverter.ToInt32(value, 0);
                    }
                    catch (Exception)
                    {
                        v = 0;
                    }
                    break;
                case "int16":
                    try
                    {
                        v = BitConverter.ToInt16(value, 0);
                    }
                    catch (Exception)
                    {
                        v = 0;
                    }
                    break;
                case "uint16":
                    try
                    {
                        v = BitConverter.ToUInt16(value, 0);
                    }
                    catch (Exception)
                    {
                        v = 0;
                    }
                    break;
                case "string":
                    return QConvert.byte2str(value);
                case "header":
                    return new HeaderPack(value);
                case "channels":
                    return new ChannelsPack(value);
                case "pids":
                    return new PidsPack(value);
                default:
                    // An unrecognised dataType yields a boxed int 0.
                    return 0;
            }
            return v;
        }

        public void setValue(sbyte value)
        {
            this.sval = value;
        }

        public void setValue(String value)
        {
            // Always ten bytes padded with spaces (32); for example "ABC" becomes A, B, C and
            // seven spaces. Each char is cut to its low byte, and text longer than ten characters
            // throws IndexOutOfRangeException.
            byte[] v = new byte[10];
            for (int i = 0; i < 10; i++)
            {
                v[i] = 32;
            }
            for (int i = 0; i < value.Length; i++)
            {
                v[i] = (byte)value[i];
            }

            this.value = v;
        }

        public void setValue(int value)
        {
            // Four bytes in the machine's byte order, which getValue reads back with the same
            // order.
            this.value = BitConverter.GetBytes(value);
        }

        public void setValue(byte value)
        {
            // Writes into the existing array, so its length stays as it was.
            this.value[0] = value;
        }

        public void setValue(UInt16 value)
        {
            this.value = BitConverter.GetBytes(value);
        }

        public void setValue(Int16 value)
        {
            this.value = BitConverter.GetBytes(value);
        }

        public void setValue(float value)
        {
            this.value = BitConverter.GetBytes(value);
        }

        public void setValue(ChannelsPack value)
        {
            // Assigns the pack's own array rather than a copy, so later changes to that array show
            // up here.
            this.value = value.channels;
        }

        public void setValue(HeaderPack value)
        {
            this.value = value.h;
        }

        public void setValue(PidsPack value)
        {
            this.value = value.pids;
        }

        public MemoryVariable(int offset, int length, String type, NMemoryVar varType)
        {
            this.offset = offset;
            this.length = length;
            this.dataType = type;
            this.value = new byte[length];
            this.varType = varType;
        }

        public int getFromXML(XmlDocument xmlDoc)
        {
            int ret = 0;

            // If several elements match, the foreach leaves the last one's text.
            XmlNodeList nodeList = xmlDoc.SelectNodes("/eLeReSConfig/" + this.varType.ToString());
            String val = "NFOUND!!!";
            foreach (XmlNode node in nodeList)
            {
                val = node.InnerText;
            }
            // A missing element loads as "0" and makes the method return -1; the value is still
            // overwritten.
            if (val == "NFOUND!!!")
            {
                val = "0";
                ret = -1;
            }
            // An unlisted dataType leaves the stored bytes unchanged.
            switch (this.dataType)
            {
                case "string":
                    this.setValue(val);
                    break;
                case "float":
                    // Convert parses with the current culture, matching the culture-dependent
                    // ToString used by addToXML; text that does not parse or is out of range (for
                    // example "300" for a byte) throws to the caller.
                    this.setValue(Convert.ToSingle(val));
                    break;
                case "byte":
                    this.setValue(Convert.ToByte(val));
                    break;
                case "sbyte":
                    this.setValue(Convert.ToSByte(val));
                    break;
                case "int32":
                case "integer":
                    this.setValue(Convert.ToInt32(val));
                    break;
                case "int16":
                    this.setValue(Convert.ToInt16(val));
                    break;
                case "uint16":
                    this.setValue(Convert.ToUInt16(val));
                    break;
                case "channels":
                    this.setValue(new ChannelsPack(val));
                    break;
                case "header":
                    this.setValue(new HeaderPack(val));
                    break;
                case "pids":
                    this.setValue(new PidsPack(val));
                    break;
            }
            return ret;
        }

        public void addToXML(XmlDocument xmlDoc)
        {
            XmlNode settings = xmlDoc.DocumentElement;
            XmlElement item;

            switch (this.dataType)
            {
                case "string":
                case "float":
                case "byte":
                case "sbyte":
                case "integer":
                case "int16":
                case "uint16":
                case "int32":
                    // The element name and the id attribute both come from varType; getFromXML
                    // reads back only the inner text, not the attributes.
                    item = xmlDoc.CreateElement(this.varType.ToString());
                    item.SetAttribute("offset", this.offset.ToString());
                    item.SetAttribute("length", this.length.ToString());
                    item.SetAttribute("dataType", this.dataType);
                    item.SetAttribute("id", this.varType.ToString());
                    // The text comes from the boxed value's ToString, so for the pack types its
                    // format is whatever that pack's ToString produces.
                    item.InnerText = this.getValue().ToString();
                    settings.AppendChild(item);
                    break;
                case "header":
                    item = xmlDoc.CreateElement(this.varType.ToString());
                    item.SetAttribute("offset", this.offset.ToString());
                    item.SetAttribute("length", this.length.ToString());
                    item.SetAttribute("dataType", this.dataType);
                    item.SetAttribute("id", this.varType.ToString());
                    item.InnerText = this.getValue().ToString();
                    settings.AppendChild(item);
                    break;
                case "channels":
                    item = xmlDoc.CreateElement(this.varType.ToString());
                    item.SetAttribute("offset", this.offset.ToString());
                    item.SetAttribute("length", this.length.ToString());
                    item.SetAttribute("dataType", this.dataType);
                    item.SetAttribute("id", this.varType.ToString());
                    item.InnerText = this.getValue().ToString();
                    settings.AppendChild(item);
                    break;
                case "pids":
                    item = xmlDoc.CreateElement(this.varType.ToString());
                    item.SetAttribute("offset", this.offset.ToString());
                    item.SetAttribute("length", this.length.ToString());
                    item.SetAttribute("dataType", this.dataType);
                    item.SetAttribute("id", this.varType.ToString());
                    item.InnerText = this.getValue().ToString();
                    settings.AppendChild(item);
                    break;
            }
        }
    }
}
