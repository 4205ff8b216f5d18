using System;
using System.Runtime.InteropServices;
using System.Text;
namespace pac_i8048WNet
{
    //'*********************************************
    //'********** pac_i8048W Functions ****************
    //'*********************************************
    public class pac8048W
    {
        //'*********************************************
        //'************ Declare Functions ***************
        //'*********************************************
	//	' get library version
	//unsigned short _stdcall pac_i8048W_GetLibVersion(void);

            private class NativeMethods
            {

                /// <summary>
                /// Every entry point uses default marshaling. The delegate argument of InstallISR
                /// becomes a native function pointer that the garbage collector does not track.
                /// </summary>
                [DllImport("pac_i8048W.dll")]
                public static extern System.Int16 pac_i8048W_GetLibVersion();

                //	' get library date
                //void _stdcall pac_i8048W_GetLibDate(char *libDate);

                [DllImport("pac_i8048W.dll")]
                public static extern void pac_i8048W_GetLibDate(byte[] libDate);

                //	' pac_i8048W initial
                //short _stdcall pac_i8048W_Init(short Slot);

                [DllImport("pac_i8048W.dll")]
                public static extern System.Int16 pac_i8048W_Init(System.Int32 slot);

                //	' Unfreeze interrupt
                //void _stdcall pac_i8048W_UnFreezeINT( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern void pac_i8048W_UnFreezeINT(int Slot, int Channel);

                //	' Install interrupt service routine
                //void _stdcall pac_i8048W_InstallISR( short Slot, PAC_CALLBACK_FUNC *f, unsigned short Priority);
                [DllImport("pac_i8048W.dll")]
                public static extern void pac_i8048W_InstallISR(int Slot, PAC_CALLBACK_FUNC f, int Priority);

                //	' Read Rising Event
                //unsigned short _stdcall pac_i8048W_Read_RisingEvent( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt16 pac_i8048W_Read_RisingEvent(int Slot, int Channel);

                //	' Read Falling Event
                //unsigned short _stdcall pac_i8048W_Read_FallingEvent( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt16 pac_i8048W_Read_FallingEvent(int Slot, int Channel);

                //	' Read Rising Counter
                //unsigned long _stdcall pac_i8048W_Read_RisingEventCount( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt32 pac_i8048W_Read_RisingEventCount(int Slot, int Channel);

                //	' Read Falling Counter
                //unsigned long _stdcall pac_i8048W_Read_FallingEventCount( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt32 pac_i8048W_Read_FallingEventCount(int Slot, int Channel);

                //	' Clear Rising Counter
                //unsigned long _stdcall pac_i8048W_Clear_RisingEventCount( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt32 pac_i8048W_Clear_RisingEventCount(int Slot, int Channel);

                //	' Clear Falling Counter
                //unsigned long _stdcall pac_i8048W_Clear_FallingEventCount( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt32 pac_i8048W_Clear_FallingEventCount(int Slot, int Channel);

                //	' Set Rising Event enable / disable
                //void _stdcall pac_i8048W_Set_RisingReg( short Slot, short Channel, short Enable);
                [DllImport("pac_i8048W.dll")]
                public static extern void pac_i8048W_Set_RisingReg(int Slot, int Channel, int Enable);

                //	' Set Falling Event enable / disable
                //void _stdcall pac_i8048W_Set_FallingReg( short Slot, short Channel, short Enable);
                [DllImport("pac_i8048W.dll")]
                public static extern void pac_i8048W_Set_FallingReg(int Slot, int Channel, int Enable);

                //	' Read Rising Event enable status
                //unsigned short _stdcall pac_i8048W_Read_RisingReg( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt16 pac_i8048W_Read_RisingReg(int Slot, int Channel);

                //	' Read Falling Event enable status
                //unsigned short _stdcall pac_i8048W_Read_FallingReg( short Slot, short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt16 pac_i8048W_Read_FallingReg(int Slot, int Channel);

                //	' Read All Status
                //unsigned short _stdcall pac_i8048W_DI_ALL( short Slot);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt16 pac_i8048W_DI_ALL(int Slot);

                //	' Read Specific Channel Status
                //unsigned short _stdcall pac_i8048W_DI_Ch( short Slot,short Channel);
                [DllImport("pac_i8048W.dll")]
                public static extern System.UInt16 pac_i8048W_DI_Ch(int Slot, int Channel);
            }
   	        //' get library version
	        //unsigned short _stdcall pac_i8048W_GetLibVersion(void);
	        public static System.Int16 LibVersion()
	        {
		        return NativeMethods.pac_i8048W_GetLibVersion();
	        }
	        //' get library date
	        //void _stdcall pac_i8048W_GetLibDate(char *libDate);
	        public static string LibDate()
	        {
		        // The buffer is 32 zeroed bytes and no length is passed to the DLL. Decoding all
		        // 32 as ASCII and then TrimEnd('\0') drops the NUL padding, giving the same text
		        // as pac8026W.LibDate.
		        byte[] LibDate = new byte[32];
                NativeMethods.pac_i8048W_GetLibDate(LibDate);
                return Encoding.ASCII.GetString(LibDate, 0, LibDate.Length).TrimEnd('\0');
	        }
	        //' pac_i8048W initial
	        //short _stdcall pac_i8048W_Init(short Slot);
	        public static System.Int32 Init(System.Int32 slot)
	        {
		        // The 16-bit code is widened with its sign. 0 means success, and slot 8 is
		        // rejected.
		        return NativeMethods.pac_i8048W_Init(slot);
	        }

	        //' Unfreeze interrupt
	        //void _stdcall pac_i8048W_UnFreezeINT( short Slot, short Channel);
	        public static void UnFreezeINT(System.Int32 slot, System.Int32 channel)
	        {
		        // After the ISR runs for a channel, that channel raises no further interrupts
		        // until this call. Call it once each event is handled.
		        NativeMethods.pac_i8048W_UnFreezeINT(slot, channel);
	        }

	        //' Install interrupt service routine
	        //void _stdcall pac_i8048W_InstallISR( short Slot, PAC_CALLBACK_FUNC *f, unsigned short Priority);
	        public delegate System.Int32 PAC_CALLBACK_FUNC();
	        /// <summary>
	        /// The DLL keeps only a function pointer to f, and that pointer does not keep the
	        /// delegate alive. Hold f in a field or static for as long as the ISR stays installed,
	        /// or the GC may collect it while interrupts still call it.
	        /// </summary>
	        public static void InstallISR(System.Int32 slot, PAC_CALLBACK_FUNC f, System.Int32 priority)
	        {
		        NativeMethods.pac_i8048W_InstallISR(slot, f, priority);
	        }
	        //' Read Rising Event
	        //unsigned short _stdcall pac_i8048W_Read_RisingEvent( short Slot, short Channel);
	        public static System.Int32 Read_RisingEvent(System.Int32 slot, System.Int32 channel)
	        {
		        // This is a latched flag, not a count. It reads 1 if an enabled rising edge
		        // occurred since the last read, and the read clears it. Two rising edges still
		        // read 1, then 0.
		        return NativeMethods.pac_i8048W_Read_RisingEvent(slot, channel);
	        }
	        //' Read Falling Event
	        //unsigned short _stdcall pac_i8048W_Read_FallingEvent( short Slot, short Channel);
	        public static System.Int32 Read_FallingEvent(System.Int32 slot, System.Int32 channel)
	        {
		        // Same latch for falling edges; a channel with only rising enabled reads 0 here.
		        return NativeMethods.pac_i8048W_Read_FallingEvent(slot, channel);
	        }
	        //' Read Rising Counter
	        //unsigned long _stdcall pac_i8048W_Read_RisingEventCount( short Slot, short Channel);
	        public static System.UInt32 Read_RisingEventCount(System.Int32 slot, System.Int32 channel)
	        {
		        // Counts enabled rising edges only, and reading does not reset it. Inputs 0x03,
		        // 0x00, 0x01 starting from 0 give channel 0 a count of 2.
		        return NativeMethods.pac_i8048W_Read_RisingEventCount(slot, channel);
	        }
	        //' Read Falling Counter
	        //unsigned long _stdcall pac_i8048W_Read_FallingEventCount( short Slot, short Channel);
	        public static System.UInt32 Read_FallingEventCount(System.Int32 slot, System.Int32 channel)
	        {
		        // Falling counterpart: the same sequence gives channel 1 one falling edge.
		        return NativeMethods.pac_i8048W_Read_FallingEventCount(slot, channel);
	        }
	        //' Clear Rising Counter
	        //unsigned long _stdcall pac_i8048W_Clear_RisingEventCount( short Slot, short Channel);
	        public static System.UInt32 Clear_RisingEventCount(System.Int32 slot, System.Int32 channel)
	        {
		        // Returns the count as it was before clearing, for example 2; later reads give 0.
		        return NativeMethods.pac_i8048W_Clear_RisingEventCount(slot, channel);
	        }
	        //' Clear Falling Counter
	        //unsigned long _stdcall pac_i8048W_Clear_FallingEventCount( short Slot, short Channel);
	        public static System.UInt32 Clear_FallingEventCount(System.Int32 slot, System.Int32 channel)
	        {
		        return NativeMethods.pac_i8048W_Clear_FallingEventCount(slot, channel);
	        }
	        //' Set Rising Event enable / disable
	        //void _stdcall pac_i8048W_Set_RisingReg( short Slot, short Channel, short Enable);
	        public static void Set_RisingReg(System.Int32 slot, System.Int32 channel, System.Int32 enable)
	        {
		        // enable is 1 or 0. Rising and falling enables are separate per channel, so
		        // enabling rising on channel 3 leaves its falling enable at 0.
		        NativeMethods.pac_i8048W_Set_RisingReg(slot, channel, enable);
	        }
	        //' Set Falling Event enable / disable
	        //void _stdcall pac_i8048W_Set_FallingReg( short Slot, short Channel, short Enable);
	        public static void Set_FallingReg(System.Int32 slot, System.Int32 channel, System.Int32 enable)
	        {
		        NativeMethods.pac_i8048W_Set_FallingReg(slot, channel, enable);
	        }
	        //' Read Rising Event enable status
	        //unsigned short _stdcall pac_i8048W_Read_RisingReg( short Slot, short Channel);
	        public static System.Int32 Read_RisingReg(System.Int32 slot, System.Int32 channel)
	        {
		        // The native unsigned short is widened to int, so the result is never negative; it
		        // is 1 when enabled.
		        return NativeMethods.pac_i8048W_Read_RisingReg(slot, channel);
	        }
	        //' Read Falling Event enable status
	        //unsigned short _stdcall pac_i8048W_Read_FallingReg( short Slot, short Channel);
	        public static System.Int32 Read_FallingReg(System.Int32 slot, System.Int32 channel)
	        {
		        return NativeMethods.pac_i8048W_Read_FallingReg(slot, channel);
	        }
	        //' Read All Status
	        //unsigned short _stdcall pac_i8048W_DI_ALL( short Slot);
	        public static System.Int32 DI_ALL(System.Int32 slot)
	        {
		        // Bit n is input channel n of 8, so values run from 0 to 0xFF. 0xA5 means channels
		        // 0, 2, 5 and 7 are on.
		        return NativeMethods.pac_i8048W_DI_ALL(slot);
	        }
	        //' Read Specific Channel Status
	        //unsigned short _stdcall pac_i8048W_DI_Ch( short Slot,short Channel);
	        public static System.Int32 DI_Ch(System.Int32 slot, System.Int32 channel)
	        {
		        // Returns 0 or 1 for one channel. With 0xA5 on the inputs, channel 0 reads 1 and
		        // channel 1 reads 0.
		        return NativeMethods.pac_i8048W_DI_Ch(slot, channel);
	        }
    }


}
