/*
 * Checks the 8048W wrapper against the native library, with each test calling Init on slot 1 and
 * then driving the 8 digital inputs through the Sim_ entry point. The tests cover input reads and
 * the per-channel rising and falling enables. They also check the latched events, which clear when
 * read, the edge counters, and an interrupt callback that stays frozen after it fires until
 * UnFreezeINT is called.
 */
using System.Runtime.InteropServices;
using pac_i8048WNet;
using Xunit;

namespace tests
{
    [Collection("native")]
    public class pac8048WTests
    {
        const int slot = 1;

        // The stand-in's own input (stubs/pac_i8048W.c): drives the module's 8 digital inputs.
        [DllImport("pac_i8048W.dll")]
        static extern void pac_i8048W_Sim_SetDI(int slot, int value);

        /// <summary>
        /// xUnit makes a new instance for each test, so the count starts at zero in every test.
        /// </summary>
        int isrCalls;
        /// <summary>
        /// The delegate is kept in a field so it stays reachable while native code holds it as a
        /// callback, and is not garbage-collected.
        /// </summary>
        pac8048W.PAC_CALLBACK_FUNC isr;

        [Fact]
        public void LibVersionAndDate()
        {
            Assert.Equal(0, pac8048W.Init(slot));
            Assert.True(pac8048W.LibVersion() > 0);
            Assert.Equal(StubBuild.Date("libpac_i8048W.dll.so"), pac8048W.LibDate());
        }

        [Fact]
        public void Init_SlotInAndOutOfRange()
        {
            Assert.Equal(0, pac8048W.Init(slot));
            Assert.NotEqual(0, pac8048W.Init(8));
        }

        [Fact]
        public void DigitalInputs()
        {
            Assert.Equal(0, pac8048W.Init(slot));
            pac_i8048W_Sim_SetDI(slot, 0xA5);
            Assert.Equal(0xA5, pac8048W.DI_ALL(slot));
            // 0xA5 has bit 0 set and bit 1 clear.
            Assert.Equal(1, pac8048W.DI_Ch(slot, 0));
            Assert.Equal(0, pac8048W.DI_Ch(slot, 1));
        }

        [Fact]
        public void EdgeEnables()
        {
            Assert.Equal(0, pac8048W.Init(slot));
            pac8048W.Set_RisingReg(slot, 3, 1);
            pac8048W.Set_FallingReg(slot, 4, 1);
            Assert.Equal(1, pac8048W.Read_RisingReg(slot, 3));
            Assert.Equal(0, pac8048W.Read_RisingReg(slot, 4));
            Assert.Equal(1, pac8048W.Read_FallingReg(slot, 4));
            Assert.Equal(0, pac8048W.Read_FallingReg(slot, 3));
            // Writing 0 turns the enable off again, and the read-back shows it.
            pac8048W.Set_RisingReg(slot, 3, 0);
            pac8048W.Set_FallingReg(slot, 4, 0);
            Assert.Equal(0, pac8048W.Read_RisingReg(slot, 3));
            Assert.Equal(0, pac8048W.Read_FallingReg(slot, 4));
        }

        [Fact]
        public void EventsAndCounters_OnlyEnabledEdges()
        {
            Assert.Equal(0, pac8048W.Init(slot));
            pac8048W.Set_RisingReg(slot, 0, 1);
            pac8048W.Set_FallingReg(slot, 1, 1);
            // These values take channel 0 high, low, then high, and channel 1 high, then low.
            foreach (int di in new[] { 0x03, 0x00, 0x01 })
                pac_i8048W_Sim_SetDI(slot, di);

            // An event is read once: the second read returns 0.
            Assert.Equal(1, pac8048W.Read_RisingEvent(slot, 0));
            Assert.Equal(0, pac8048W.Read_RisingEvent(slot, 0));
            Assert.Equal(1, pac8048W.Read_FallingEvent(slot, 1));
            Assert.Equal(0, pac8048W.Read_FallingEvent(slot, 1));
            // Channel 0's falling edge and channel 1's rising edge were not enabled, so they are
            // not recorded.
            Assert.Equal(0, pac8048W.Read_FallingEvent(slot, 0));
            Assert.Equal(0, pac8048W.Read_RisingEvent(slot, 1));

            Assert.Equal(2u, pac8048W.Read_RisingEventCount(slot, 0));
            Assert.Equal(0u, pac8048W.Read_FallingEventCount(slot, 0));
            Assert.Equal(1u, pac8048W.Read_FallingEventCount(slot, 1));
            Assert.Equal(0u, pac8048W.Read_RisingEventCount(slot, 1));
            // The clear returns the count it held (2), and the next read gives 0.
            Assert.Equal(2u, pac8048W.Clear_RisingEventCount(slot, 0));
            Assert.Equal(0u, pac8048W.Read_RisingEventCount(slot, 0));
            Assert.Equal(1u, pac8048W.Clear_FallingEventCount(slot, 1));
            Assert.Equal(0u, pac8048W.Read_FallingEventCount(slot, 1));
        }

        [Fact]
        public void Interrupt_FrozenUntilUnfrozen()
        {
            Assert.Equal(0, pac8048W.Init(slot));
            isr = () => ++isrCalls;
            pac8048W.Set_RisingReg(slot, 2, 1);
            pac8048W.InstallISR(slot, isr, 0);

            // 0x04 is bit 2, so this is the enabled rising edge, and the callback runs once.
            pac_i8048W_Sim_SetDI(slot, 0x04);
            Assert.Equal(1, isrCalls);
            pac_i8048W_Sim_SetDI(slot, 0x00);
            // A second rise does not call the ISR while the interrupt stays frozen.
            pac_i8048W_Sim_SetDI(slot, 0x04);
            Assert.Equal(1, isrCalls);
            // Once channel 2 is unfrozen, the next rise calls the callback again.
            pac8048W.UnFreezeINT(slot, 2);
            pac_i8048W_Sim_SetDI(slot, 0x00);
            pac_i8048W_Sim_SetDI(slot, 0x04);
            Assert.Equal(2, isrCalls);
        }
    }
}
