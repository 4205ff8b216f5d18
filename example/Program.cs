using System;
using pac8026WNet;
using pac_i8048WNet;

namespace example
{
    /// <summary>
    /// A controller program's use of both wrappers: an i-8026W in slot 1, an i-8048W in slot 2.
    /// </summary>
    class Program
    {
        const int slot8026W = 1, slot8048W = 2;

        static int Main()
        {
            // X4 prints each version as four hex digits, so a negative short shows as its 16-bit
            // pattern.
            Console.WriteLine("pac_i8026W {0:X4} {1}, firmware {2:X4}", pac8026W.LibVersion(), pac8026W.LibDate(), pac8026W.FirmwareVersion(slot8026W));
            Console.WriteLine("pac_i8048W {0:X4} {1}", pac8048W.LibVersion(), pac8048W.LibDate());

            // Both modules must pass Init before any I/O; a nonzero result is the library's error
            // code, and the program then exits with 1.
            short err = pac8026W.Init(slot8026W);
            if (err != 0)
            {
                Console.WriteLine("i-8026W Init(slot {0}) failed: {1}", slot8026W, err);
                return 1;
            }
            int err8048W = pac8048W.Init(slot8048W);
            if (err8048W != 0)
            {
                Console.WriteLine("i-8048W Init(slot {0}) failed: {1}", slot8048W, err8048W);
                return 1;
            }

            // i-8026W: digital outputs, then read back the digital inputs and outputs
            pac8026W.WriteDO(slot8026W, 0x00F0);
            // WriteDO sets all 16 channels at once, so it has to come first; WriteDOBit then
            // changes only channel 0, giving DO 0x00F1.
            pac8026W.WriteDOBit(slot8026W, 0, 1);
            short diVal = 0, doVal = 0;
            byte[] diBitArr = new byte[16], doBitArr = new byte[16];
            err = pac8026W.ReadDIO(slot8026W, ref diVal, ref doVal, diBitArr, doBitArr);
            // One digit per channel, channel 0 first: 0x00F1 prints 1000111100000000.
            Console.WriteLine("i-8026W ReadDIO: {0}, DI 0x{1:X4}, DO 0x{2:X4}, DO bits {3}", err, diVal, doVal, string.Join("", doBitArr));

            // i-8026W: analog output 0 at 2.5 V on range 0 (+/-10 V), read back; analog input 0 on range 0
            float aoVal = 0, aiVal = 0;
            err = pac8026W.WriteAO(slot8026W, 0, 0, 2.5f);
            Console.WriteLine("i-8026W WriteAO(ch 0, 2.5 V): {0}", err);
            err = pac8026W.AOReadback(slot8026W, 0, ref aoVal);
            Console.WriteLine("i-8026W AOReadback(ch 0): {0}, {1:F3} V", err, aoVal);
            err = pac8026W.ReadAI(slot8026W, 0, 0, ref aiVal);
            Console.WriteLine("i-8026W ReadAI(ch 0): {0}, {1:F3} V", err, aiVal);

            // i-8048W: enable the rising edge of channel 0, then read the inputs and its counter
            pac8048W.Set_RisingReg(slot8048W, 0, 1);
            Console.WriteLine("i-8048W Read_RisingReg(ch 0): {0}", pac8048W.Read_RisingReg(slot8048W, 0));
            Console.WriteLine("i-8048W DI_ALL: 0x{0:X2}", pac8048W.DI_ALL(slot8048W));
            Console.WriteLine("i-8048W Read_RisingEventCount(ch 0): {0}", pac8048W.Read_RisingEventCount(slot8048W, 0));
            return 0;
        }
    }
}
