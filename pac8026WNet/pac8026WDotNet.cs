using System;
using System.Runtime.InteropServices;
using System.Text;

namespace pac8026WNet
{
    /// <summary>
    /// Static pass-through to pac_i8026W.dll. No method checks arguments or throws on a bad result,
    /// so callers must test the returned codes, where 0 means success.
    /// </summary>
    public class pac8026W
    {
        #region Imported procedures from DLL
        /// <summary>
        /// Each signature must keep the native widths: short for 16-bit words, ushort for EEPROM
        /// gains, float for volts. Byte arrays pass as pointers that the DLL writes into.
        /// </summary>
        class NativeMethods
        {
            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_GetLibVersion();

            [DllImport("pac_i8026W.dll")]
            public static extern void pac_i8026W_GetLibDate(byte[] libDate);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_GetFirmwareVer(int Slot);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_Init(int Slot);

            [DllImport("pac_i8026W.dll")]
            public static extern void pac_i8026W_WriteDO(int slot, short doVal);

            [DllImport("pac_i8026W.dll")]
            public static extern void pac_i8026W_WriteDOBit(int slot, int chIndex, short bitVal);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_ReadDIO(int slot, ref short diVal, ref short doVal, byte[] diBitArr, byte[] doBitArr);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_WriteAO(int slot, int chIndex, short gain, float aoData);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_WriteAOHex(int slot, int chIndex, short gain, short hexData);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_ReadbackAO(int slot, int chIndex, ref float fVal);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_ReadbackAOHex(int slot, int chIndex, ref short hVal);

            [DllImport("pac_i8026W.dll")]
            public static extern void pac_i8026W_ReadAO_GainOffset(int slot, int chIndex, short gain, ref ushort gainValue, ref short offsetValue);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_ReadAIHex(int slot, int chIndex, short gain, ref short hVal);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_ReadAI(int slot, int chIndex, short gain, ref float fVal);

            [DllImport("pac_i8026W.dll")]
            public static extern short pac_i8026W_ReadAIRefGainEEP(int slot, int ch, short gain, ref ushort gainValue);
        }

        #endregion

        #region For class method
        /// <summary>
        /// Get DLL version major and minor
        /// </summary>
        /// <returns>DLL version number</returns>
        public static short LibVersion()
        {   
            return NativeMethods.pac_i8026W_GetLibVersion();
        }

        /// <summary>
        /// Get firmware version
        /// </summary>
        /// <param name="slot">Slot position: 0 ~ 7.</param>
        /// <returns>pac_i8026W firmware version</returns>
        public static short FirmwareVersion(int slot)
        {   
            return NativeMethods.pac_i8026W_GetFirmwareVer(slot);
        }

        /// <summary>
        /// Get DLL release date.
        /// </summary>
        /// <returns>Build date string</returns>
        public static string LibDate()
        {   
            // The buffer is 32 zeroed bytes and the DLL is not told its length, so the date must
            // fit in it. The unwritten tail stays NUL for TrimEnd to strip.
            byte[] byteStr = new byte[32];

            NativeMethods.pac_i8026W_GetLibDate(byteStr);

            return AscArr2Str(byteStr).TrimEnd('\0');
        }

        /// <summary>
        /// Initial and open device.
        /// </summary>
        /// <param name="slot">Slot position: 0 ~ 7.</param>
        /// <returns>Return DLL error code.</returns>
        public static short Init(int slot)
        {   
            return NativeMethods.pac_i8026W_Init(slot);
        }
        #endregion
        #region Transform string or array procedure
        /// <summary>
        /// ASCII transfer to unicode string
        /// </summary>
        /// <param name="b">ASCII array</param>
        /// <returns>Encoded unicode string</returns>
        private static string AscArr2Str(byte[] b)
        {
            // Widens each ASCII byte to UTF-16; bytes above 0x7F decode as '?'.
            return Encoding.Unicode.GetString(Encoding.Convert(Encoding.ASCII, Encoding.Unicode, b));
        }

        public static string Arr2Str(byte[] buffer)
        {
            // Expects UTF-16LE bytes, two per character, not the ASCII that GetLibDate fills; an
            // empty buffer gives an empty string.
            return new UnicodeEncoding().GetString(buffer, 0, buffer.Length);
        }
        #endregion

        #region Digital I/O
        /// <summary>
        /// Write word digital state to digital output module channel 0~15.
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="doVal">Short data. Bit 0 for DO channel 0. Bit 1 for DO channel 1. Bit 2 for DO channel 2. Bit 3 for DO channel 3.
        /// Bit 4 for DO channel 4. Bit 5 for DO channel 5. Bit 6 for DO channel 6. Bit 7 for DO channel 7.
        /// Bit 8 for DO channel 8. Bit 9 for DO channel 9. Bit 10 for DO channel 10. Bit 11 for DO channel 11.
        /// Bit 12 for DO channel 12. Bit 13 for DO channel 13. Bit 14 for DO channel 14. Bit 15 for DO channel 15.
        /// Bit value [ 1 - High, 0 - Low]</param>
        public static void WriteDO(int slot, short doVal)
        {   
            // One call sets all 16 channels: 0x00F0 drives channels 4 to 7 high and the rest low.
            // Setting channel 15 needs a cast such as unchecked((short)0x8000).
            NativeMethods.pac_i8026W_WriteDO(slot, doVal);
        }

        /// <summary>
        /// Write digital state to digital output module channel .
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="chIndex">Digital output channel</param>
        /// <param name="bitVal">Bit value [ 1 - High, 0 - Low]</param>
        public static void WriteDOBit(int slot, int chIndex, short bitVal)
        {   
            // Only chIndex changes. After WriteDO 0x00F0, clearing channel 4 and setting channel
            // 15 leaves 0x80E0.
            NativeMethods.pac_i8026W_WriteDOBit(slot, chIndex, bitVal);
        }


        /// <summary>
        /// Read digital states of digital input and output module.
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="diVal">Digital input value,Short data. Bit 0 - DI 0. Bit 1 - DI 1. Bit 2 - DI 2.
        /// Bit 3 - DI 3. Bit 4 - DI 4. Bit 5 - DI 5. Bit 6 - DI 6. Bit 7 - DI 7. Bit 8 - DI 8. Bit 9 - DI 9.
        /// Bit 10 - DI 10. Bit 11 - DI 11. Bit 12 - DI 12. Bit 13 - DI 13. Bit 14 - DI 14. Bit 15 - DI 15.</param>
        /// <param name="doVal">Digital output value.Short data. Bit 0 for DO channel 0. Bit 1 for DO channel 1.
        /// Bit 2 for DO channel 2. Bit 3 for DO channel 3. Bit 4 for DO channel 4. Bit 5 for DO channel 5.
        /// Bit 6 for DO channel 6. Bit 7 for DO channel 7. Bit 8 for DO channel 8. Bit 9 for DO channel 9.
        /// Bit 10 for DO channel 10. Bit 11 for DO channel 11. Bit 12 for DO channel 12. Bit 13 for DO channel 13.
        /// Bit 14 for DO channel 14. Bit 15 for DO channel 15.</param>
        /// <param name="diBitArr">Digital input module, Bit array from channel 0 to channel 15</param>
        /// <param name="doBitArr">Digital output module, Bit array from channel 0 to channel 15</param>
        /// <returns>DLL return code</returns>
        public static short ReadDIO(int slot, ref short diVal, ref short doVal, byte[] diBitArr, byte[] doBitArr)
        {   
            // diBitArr and doBitArr get one byte, 0 or 1, per channel, with index equal to
            // channel. Each needs at least 16 elements because no length is passed. DI 0x0305
            // fills 1,0,1,0,0,0,0,0,1,1,0,... With bit 15 set, doVal reads back negative.
            return NativeMethods.pac_i8026W_ReadDIO(slot, ref diVal,  ref doVal, diBitArr, doBitArr);
        }
        #endregion

        /// <summary>
        /// Write float data to analog output module channel
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="chIndex">Analog output channel</param>
        /// <param name="gain">Analog output range code</param>
        /// <param name="aoData">Analog float data</param>
        /// <returns>DLL return code</returns>
        public static short WriteAO(int slot, int chIndex, short gain, float aoData)
        {   
            // aoData is in volts for the given range code. 2.5 V on range 0 reads back as hex
            // 8192, that is 2.5 / 10 x 32768. Channel 2 returns a nonzero code, and channel 0
            // keeps its value.
            return NativeMethods.pac_i8026W_WriteAO(slot, chIndex, gain, aoData);
        }

        /// <summary>
        /// Write hex data to analog output module
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="chIndex">Analog output channel</param>
        /// <param name="gain">Analog output range code</param>
        /// <param name="hexData">Analog hex data</param>
        /// <returns>DLL return code</returns>
        public static short WriteAOHex(int slot, int chIndex, short gain, short hexData)
        {   
            // hexData is the raw signed count for the given range: -16384 on range 4 reads back as
            // -10.0 V.
            return NativeMethods.pac_i8026W_WriteAOHex(slot, chIndex, gain, hexData);
        }

        /// <summary>
        /// Read back analog output float data from analog output module channel
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="chIndex">Analog output channel</param>
        /// <param name="fVal">Analog output float data</param>
        /// <returns>DLL return code</returns>
        public static short AOReadback(int slot, int chIndex, ref float fVal)
        {   
            return NativeMethods.pac_i8026W_ReadbackAO(slot, chIndex, ref fVal);
        }

        /// <summary>
        /// Read back analog output hex data from analog output module channel
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="chIndex">Analog output channel</param>
        /// <param name="hVal">Analog output hex data</param>
        /// <returns>DLL return code</returns>
        public static short AOHexReadback(int slot, int chIndex, ref short hVal)
        {   
            // Same value as raw counts: 2.5 V written on range 0 reads 8192.
            return NativeMethods.pac_i8026W_ReadbackAOHex(slot, chIndex, ref hVal);
        }

        /// <summary>
        /// Read Gain and Offset value from EEPROM.
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="chIndex">Analog output channel</param>
        /// <param name="gain">Analog output gain range value</param>
        /// <param name="gainValue">Gain value</param>
        /// <param name="offsetValue">Offset value</param>
        public static void ReadAO_GainOffset(int slot, int chIndex, short gain, ref ushort gainValue, ref short offsetValue)
        {   
            // There is no return code, so only the two ref values carry the result. gainValue is
            // unsigned because EEPROM gains such as 33000 exceed short.MaxValue. offsetValue is
            // signed, for example -120.
            NativeMethods.pac_i8026W_ReadAO_GainOffset(slot, chIndex, gain, ref gainValue, ref offsetValue);
        }

        public static short ReadAIRefGainEEP(int slot, int ch, short gain, ref ushort gainValue)
        {
            // Unlike ReadAO_GainOffset, this returns a code. The gain word is unsigned for the
            // same reason, for example 32800.
            return NativeMethods.pac_i8026W_ReadAIRefGainEEP(slot, ch, gain, ref gainValue);
        }

        /// <summary>
        /// Read hex data from analog input channel.
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="chIndex">Analog input channel</param>
        /// <param name="gain">Analog input range code</param>
        /// <param name="hVal">Analog input hex output</param>
        public static short ReadAIHex(int slot, int chIndex, short gain, ref short hVal)
        {   
            // Counts are value / full scale x 32768, cut toward zero. 2 V on range 1 (5 V) gives
            // 13107, and -7 V on range 0 (10 V) gives -22937.
            return NativeMethods.pac_i8026W_ReadAIHex(slot, chIndex, gain, ref hVal);
        }

        /// <summary>
        /// Read float data from analog input channel.
        /// </summary>
        /// <param name="slot">Module Slot.</param>
        /// <param name="chIndex">Analog input channel</param>
        /// <param name="gain">Analog input range code</param>
        /// <param name="fVal">Analog input float output</param>
        public static short ReadAI(int slot, int chIndex, short gain, ref float fVal)
        {   
            // Inputs beyond the range are clamped: -7 V on range 1 reads -5.0 V.
            return NativeMethods.pac_i8026W_ReadAI(slot, chIndex, gain, ref fVal);
        }

    }
}
