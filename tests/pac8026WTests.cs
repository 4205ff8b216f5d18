/*
 * Checks the 8026W wrapper against the native library, each test calling Init on slot 2 first and
 * then steering the module's inputs and calibration words through the library's Sim_ entry points.
 * It then asserts that digital and analog reads and write readbacks come back through the wrapper
 * as expected.
 */
using System.Runtime.InteropServices;
using System.Text;
using pac8026WNet;
using Xunit;

namespace tests
{
    /// <summary>
    /// Tests in the "native" collection run one at a time, since they share per-slot state inside
    /// the loaded native library.
    /// </summary>
    [Collection("native")]
    public class pac8026WTests
    {
        const int slot = 2;

        // The stand-in's own inputs (stubs/pac_i8026W.c): the module's inputs and EEPROM words.
        [DllImport("pac_i8026W.dll")]
        static extern void pac_i8026W_Sim_SetDI(int slot, short diVal);
        [DllImport("pac_i8026W.dll")]
        static extern void pac_i8026W_Sim_SetAI(int slot, int chIndex, float value);
        /// <summary>
        /// Sets one gain index of one channel's calibration words: an analog output gain and offset
        /// and an analog input reference gain.
        /// </summary>
        [DllImport("pac_i8026W.dll")]
        static extern void pac_i8026W_Sim_SetEEP(int slot, int chIndex, short gain, ushort aoGain, short aoOffset, ushort aiRefGain);

        [Fact]
        public void Arr2Str_DecodesUtf16Buffer()
        {
            // Encoding.Unicode gives UTF-16 little-endian bytes, so a matching decode gives the
            // same text back.
            Assert.Equal("i-8026W DIO", pac8026W.Arr2Str(Encoding.Unicode.GetBytes("i-8026W DIO")));
        }

        [Fact]
        public void LibAndModuleIdentity()
        {
            Assert.Equal(0, pac8026W.Init(slot));
            Assert.True(pac8026W.LibVersion() > 0);
            // The library's date has to match the library file's last write time, formatted by
            // StubBuild.Date.
            Assert.Equal(StubBuild.Date("libpac_i8026W.dll.so"), pac8026W.LibDate());
            Assert.True(pac8026W.FirmwareVersion(slot) > 0);
        }

        [Fact]
        public void Init_SlotInAndOutOfRange()
        {
            Assert.Equal(0, pac8026W.Init(slot));
            // Slot 8 is outside the accepted slots, so Init returns a non-zero error code.
            Assert.NotEqual(0, pac8026W.Init(8));
        }

        [Fact]
        public void DigitalIO()
        {
            Assert.Equal(0, pac8026W.Init(slot));
            pac8026W.WriteDO(slot, 0x00F0);
            // 0x00F0 sets bits 4 to 7; clearing bit 4 leaves 0x00E0 and setting bit 15 gives
            // 0x80E0.
            pac8026W.WriteDOBit(slot, 4, 0);
            pac8026W.WriteDOBit(slot, 15, 1);
            pac_i8026W_Sim_SetDI(slot, 0x0305);

            short diVal = 0, doVal = 0;
            byte[] diBitArr = new byte[16], doBitArr = new byte[16];
            Assert.Equal(0, pac8026W.ReadDIO(slot, ref diVal, ref doVal, diBitArr, doBitArr));
            Assert.Equal(0x0305, diVal);
            // 0x80E0 is above short.MaxValue, so the expected value needs an unchecked cast to its
            // negative short form.
            Assert.Equal(unchecked((short)0x80E0), doVal);
            // Bit arrays run from bit 0 up: 0x0305 has bits 0, 2, 8 and 9 set.
            Assert.Equal(new byte[] { 1, 0, 1, 0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0 }, diBitArr);
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1 }, doBitArr);
        }

        [Fact]
        public void AnalogOutput_ReadBackAndChannelOutOfRange()
        {
            Assert.Equal(0, pac8026W.Init(slot));
            float fVal = 0;
            short hVal = 0;
            Assert.Equal(0, pac8026W.WriteAO(slot, 0, 0, 2.5f));
            Assert.Equal(0, pac8026W.AOReadback(slot, 0, ref fVal));
            Assert.Equal(2.5f, fVal, 0.001f);
            Assert.Equal(0, pac8026W.AOHexReadback(slot, 0, ref hVal));
            // On range 0, 2.5 V is a quarter of 10 V full scale, and a quarter of 32768 is 8192.
            Assert.Equal(8192, hVal);

            // Channel 1 is written as a raw value on range 4, and the readback in volts gives -10.
            Assert.Equal(0, pac8026W.WriteAOHex(slot, 1, 4, -16384));
            Assert.Equal(0, pac8026W.AOReadback(slot, 1, ref fVal));
            Assert.Equal(-10f, fVal, 0.001f);

            // Channel 2 is rejected, and channel 0's readback shows that the failed write left it
            // at 8192.
            Assert.NotEqual(0, pac8026W.WriteAO(slot, 2, 0, 1f));
            Assert.Equal(0, pac8026W.AOHexReadback(slot, 0, ref hVal));
            Assert.Equal(8192, hVal);
        }

        [Fact]
        public void AnalogInput_TwoRangesAndClamp()
        {
            Assert.Equal(0, pac8026W.Init(slot));
            pac_i8026W_Sim_SetAI(slot, 3, 2f);
            pac_i8026W_Sim_SetAI(slot, 7, -7f);
            float fVal = 0;
            short hVal = 0;
            Assert.Equal(0, pac8026W.ReadAI(slot, 3, 0, ref fVal));
            Assert.Equal(2f, fVal, 0.001f);
            Assert.Equal(0, pac8026W.ReadAIHex(slot, 3, 1, ref hVal));
            // 2 V on range 1, with 5 V full scale, gives 13107, since 2/5 of 32768 is 13107.2.
            Assert.Equal(13107, hVal);
            Assert.Equal(0, pac8026W.ReadAI(slot, 7, 1, ref fVal));
            // -7 V is beyond range 1, so the read is held at the range limit of -5 V.
            Assert.Equal(-5f, fVal, 0.001f);
            Assert.Equal(0, pac8026W.ReadAIHex(slot, 7, 0, ref hVal));
            // On range 0, -7 V is 0.7 of full scale, and 0.7 of 32768 is 22937.6, so the expected
            // value is -22937.
            Assert.Equal(-22937, hVal);
        }

        [Fact]
        public void Calibration_EepromWords()
        {
            Assert.Equal(0, pac8026W.Init(slot));
            // 33000 and 32800 are above short.MaxValue, so the gains are passed and read back as
            // ushort.
            pac_i8026W_Sim_SetEEP(slot, 1, 2, 33000, -120, 32800);
            ushort gainValue = 0;
            short offsetValue = 0;
            // Its return value is not checked; only the gain and offset passed out by ref are
            // asserted.
            pac8026W.ReadAO_GainOffset(slot, 1, 2, ref gainValue, ref offsetValue);
            Assert.Equal(33000, gainValue);
            Assert.Equal(-120, offsetValue);
            Assert.Equal(0, pac8026W.ReadAIRefGainEEP(slot, 1, 2, ref gainValue));
            Assert.Equal(32800, gainValue);
        }
    }
}
