/*
 * Holds a 2048-byte image of device settings and a table of variables, each a fixed offset, length
 * and type name within that image. getVariable and rewriteMapToVariables copy bytes from the image
 * into each variable's buffer; setVariable and moveVariable2Map copy them back.
 * prepareVariablePackage frames one variable with its offset and a 16-bit additive checksum that
 * calculateCRC writes and checkCRC verifies.
 */
using System;
using System.Text;

namespace eLeReSConfigurator {
    public class MemoryMap {
        public bool mapValid = false;
        /// <summary>
        /// Static, so they hold the result of the latest checkCRC call, shared by all instances.
        /// </summary>
        public static Int16 crc_calc, crc_rec;
        private byte recType = 0xa0;
        /// <summary>
        /// Indexed by NMemoryVar value, so slot i must hold the variable for enum value i;
        /// rewriteMapToVariables reads every slot below NMemoryVar.MAX, and an empty slot there
        /// throws.
        /// </summary>
        public MemoryVariable[] varMap = new MemoryVariable[1002];
        public byte[] memMap = new byte[2048];

        public NMemoryVar getMV(string key) {
            return getMV("", key);
        }

        /// <summary>
        /// With a profile the enum name becomes key_profile, e.g. "X" and "P" parse "X_P"; a name
        /// absent from NMemoryVar makes Enum.Parse throw.
        /// </summary>
        public NMemoryVar getMV(string profile, string key) {
            string mv = profile == "" ? key : key + "_" + profile;
            return (NMemoryVar)Enum.Parse(typeof(NMemoryVar), mv);
        }

        /// <summary>
        /// Only the slot number matters, not the order of assignment. Blocks match the pack
        /// classes: header 4 bytes at 0, channels 16 at 100–115, pids 18 at 190–207.
        /// </summary>
        public MemoryMap() {
            memMap[0] = 1;
            for (int i = 1; i < 2048; i++) {
                memMap[i] = 0;
            }

            varMap[0] = new MemoryVariable(0, 4, "header", NMemoryVar.RF_HEADER);
            varMap[1] = new MemoryVariable(4, 1, "byte", NMemoryVar.TX_POWER);
            varMap[2] = new MemoryVariable(5, 4, "int32", NMemoryVar.FREQUENCY);
            varMap[3] = new MemoryVariable(9, 1, "byte", NMemoryVar.RSSI);
            varMap[4] = new MemoryVariable(10, 1, "byte", NMemoryVar.FAILSAFE);
            varMap[5] = new MemoryVariable(11, 1, "byte", NMemoryVar.BIND_CHANNELS);
            varMap[6] = new MemoryVariable(100, 16, "channels", NMemoryVar.CHANNELS);
            varMap[7] = new MemoryVariable(12, 1, "byte", NMemoryVar.LOCALIZER);
            varMap[8] = new MemoryVariable(13, 1, "byte", NMemoryVar.FAILSAFE_DELAY);
            varMap[9] = new MemoryVariable(20, 1, "byte", NMemoryVar.SBUS);
            varMap[10] = new MemoryVariable(30, 1, "byte", NMemoryVar.CH_REDIR1);
            varMap[11] = new MemoryVariable(31, 1, "byte", NMemoryVar.CH_REDIR2);
            varMap[12] = new MemoryVariable(32, 1, "byte", NMemoryVar.CH_REDIR3);
            varMap[13] = new MemoryVariable(33, 1, "byte", NMemoryVar.CH_REDIR4);
            varMap[14] = new MemoryVariable(34, 1, "byte", NMemoryVar.CH_REDIR5);
            varMap[15] = new MemoryVariable(21, 1, "byte", NMemoryVar.TELEMETRY);
            varMap[16] = new MemoryVariable(22, 1, "byte", NMemoryVar.HT_CHANNELS);
            varMap[17] = new MemoryVariable(23, 1, "byte", NMemoryVar.UART_SPEED);
            varMap[18] = new MemoryVariable(24, 1, "byte", NMemoryVar.RSSI_ALARM);
            varMap[19] = new MemoryVariable(25, 1, "byte", NMemoryVar.BAT_ALARM);
            varMap[20] = new MemoryVariable(26, 4, "float", NMemoryVar.VOLT_CALIB);

            varMap[23] = new MemoryVariable(35, 1, "byte", NMemoryVar.TEMP_CALIB);
            varMap[22] = new MemoryVariable(36, 1, "byte", NMemoryVar.MAX_PPM_CHANNELS);
            varMap[21] = new MemoryVariable(37, 1, "byte", NMemoryVar.TX_BAT_ALARM);
            varMap[24] = new MemoryVariable(54, 1, "byte", NMemoryVar.MIN_SAT);
            varMap[25] = new MemoryVariable(55, 1, "byte", NMemoryVar.GPS_FILTER);

            varMap[26] = new MemoryVariable(50, 1, "byte", NMemoryVar.AZ_RANGE);
            varMap[27] = new MemoryVariable(51, 1, "byte", NMemoryVar.AZ_MID);
            varMap[28] = new MemoryVariable(52, 1, "byte", NMemoryVar.EL_RANGE);
            varMap[29] = new MemoryVariable(53, 1, "byte", NMemoryVar.EL_MID);

            varMap[35] = new MemoryVariable(60, 2, "uint16", NMemoryVar.STEPPER_STEPS);

            varMap[30] = new MemoryVariable(38, 1, "byte", NMemoryVar.SSLOW1);
            varMap[31] = new MemoryVariable(39, 1, "byte", NMemoryVar.SSLOW2);
            varMap[32] = new MemoryVariable(40, 1, "byte", NMemoryVar.SSLOW_RATE);
            varMap[33] = new MemoryVariable(41, 1, "byte", NMemoryVar.CURR_OFFSET);
            varMap[34] = new MemoryVariable(42, 4, "float", NMemoryVar.CURR_CALIB);

            varMap[37] = new MemoryVariable(146, 2, "int16", NMemoryVar.RTH_MIN_THR);            

            varMap[36] = new MemoryVariable(190, 18, "pids", NMemoryVar.APPIDS);

        }
        /// <summary>
        /// Copies from image start, so data longer than 2048 bytes throws.
        /// </summary>
        public void SetDefault(byte[] data) {
            Array.Copy(data, memMap, data.Length);
            rewriteMapToVariables();
        }

        public void rewriteMapToVariables() {
            for (int i = 0; i < (int)NMemoryVar.MAX; i++) {
                Array.Copy(memMap, varMap[i].offset, varMap[i].value, 0, varMap[i].length);
            }
        }


        /// <summary>
        /// Refreshes from the image first; the caller gets the shared table entry, not a copy.
        /// </summary>
        public MemoryVariable getVariable(NMemoryVar index) {
            int offset = varMap[(int)index].offset;
                Array.Copy(memMap, offset, varMap[(int)index].value, 0, varMap[(int)index].length);
            return varMap[(int)index];
        }

        /// <summary>
        /// The image position comes from var.offset, not from the table entry for index.
        /// </summary>
        public void setVariable(MemoryVariable var, NMemoryVar index) {
            Array.Copy(var.value, 0, memMap, var.offset, var.length);
            Array.Copy(var.value, varMap[(int)index].value, var.length);
        }

        public void moveVariable2Map(NMemoryVar index) {
            Array.Copy(varMap[(int)index].value, 0, memMap, varMap[(int)index].offset, varMap[(int)index].length);
        }

        /// <summary>
        /// A 1-byte variable gives 7 bytes [0x77, offset low, offset high, value, crc low, crc
        /// high, 0x23]: length = 3 + 1 + 2 = 6 indexes the last byte. Offset bytes follow
        /// BitConverter order; sbyte variables put sval in byte 3.
        /// </summary>
        public byte[] prepareVariablePackage(NMemoryVar varName) {
            byte[] dest = new byte[128];
            dest[0] = 0x77;
            byte[] offva = BitConverter.GetBytes(getVariable(varName).offset);
            dest[1] = offva[0];
            dest[2] = offva[1];
            rewriteMapToVariables();
            if (getVariable(varName).dataType == "sbyte") {
                dest[3] = (byte)getVariable(varName).sval;
            } else {
                Array.Copy(getVariable(varName).value, 0, dest, 3, getVariable(varName).length);
            }
            
            long length = 3 + getVariable(varName).length + 2;
            dest[length] = 0x23;
            byte[] newdest = new byte[length + 1];
            Array.Copy(dest, newdest, length + 1);
            // Sums bytes 1–4 (i < 7 - 2); byte 4 is still zero, so only offset and value count
            // before bytes 4–5 are overwritten.
            calculateCRC(newdest);
            return newdest;
        }

        /// <summary>
        /// Reads the checksum from the two bytes before the last and sums bytes 1 up to it. Input
        /// under 3 bytes throws before the try.
        /// </summary>
        public static bool checkCRC(byte[] input) {
            byte[] b1 = new byte[2];
            Array.Copy(input, input.Length - 3, b1, 0, 2);
            Int16 calc_crc = 0;
            Int16 rec_crc;
            try {
                rec_crc = BitConverter.ToInt16(b1, 0);
            } catch {
                rec_crc = 0;
            }
            for (int i = 1; i < input.Length - 3; i++) {
                calc_crc += input[i];
            }
            crc_calc = calc_crc;
            crc_rec = rec_crc;
            return (calc_crc == rec_crc);
        }
        
        /// <summary>
        /// Writes the checksum in place at Length-3 and Length-2 and returns its two bytes; Int16
        /// sums wrap, matching checkCRC.
        /// </summary>
        public static byte[] calculateCRC(byte[] input) {
            Int16 calc_crc = 0;            
            for (int i = 1; i < input.Length - 2; i++) {
                calc_crc += input[i];
            }
            byte[] b1 = BitConverter.GetBytes(calc_crc);
            input[input.Length - 3] = b1[0];
            input[input.Length - 2] = b1[1];
            return b1;
        }

        /// <summary>
        /// Same wrapping sum over every byte, written nowhere.
        /// </summary>
        public static byte[] calculateCRCRaw(byte[] input) {
            Int16 calc_crc = 0;
            for (int i = 0; i < input.Length; i++) {
                calc_crc += input[i];
            }
            return BitConverter.GetBytes(calc_crc);
        }

    }

}
