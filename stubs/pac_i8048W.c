/* Stand-in for the native driver pac_i8048W.dll and the i-8048W module behind it
 * (8 digital inputs with edge events, counters and an interrupt), kept in memory
 * for slots 0 to 7. pac_i8048W_Sim_SetDI is the stand-in's own input, not part of
 * the driver: tests call it to drive the module's inputs. */
#include <string.h>

#define SLOTS 8
#define CHANNELS 8

typedef int (*PAC_CALLBACK_FUNC)(void);

static struct {
    int di;
    int risingReg[CHANNELS], fallingReg[CHANNELS];
    int risingEvent[CHANNELS], fallingEvent[CHANNELS];
    unsigned int risingCount[CHANNELS], fallingCount[CHANNELS];
    int frozen[CHANNELS];
    PAC_CALLBACK_FUNC isr;
} mod[SLOTS];

static int valid(int slot, int ch) { return slot >= 0 && slot < SLOTS && ch >= 0 && ch < CHANNELS; }

short pac_i8048W_GetLibVersion(void) { return 0x0100; }

void pac_i8048W_GetLibDate(unsigned char *libDate) { strcpy((char *)libDate, __DATE__); }

short pac_i8048W_Init(int slot)
{
    if (!valid(slot, 0)) return -1;
    memset(&mod[slot], 0, sizeof mod[slot]);
    return 0;
}

void pac_i8048W_UnFreezeINT(int slot, int ch) { if (valid(slot, ch)) mod[slot].frozen[ch] = 0; }

void pac_i8048W_InstallISR(int slot, PAC_CALLBACK_FUNC f, int priority) { if (valid(slot, 0)) mod[slot].isr = f; }

static int readEvent(int *event)
{
    int e = *event;
    *event = 0;
    return e;
}

static unsigned int clearCount(unsigned int *count)
{
    unsigned int c = *count;
    *count = 0;
    return c;
}

unsigned short pac_i8048W_Read_RisingEvent(int slot, int ch) { return valid(slot, ch) ? readEvent(&mod[slot].risingEvent[ch]) : 0; }
unsigned short pac_i8048W_Read_FallingEvent(int slot, int ch) { return valid(slot, ch) ? readEvent(&mod[slot].fallingEvent[ch]) : 0; }
unsigned int pac_i8048W_Read_RisingEventCount(int slot, int ch) { return valid(slot, ch) ? mod[slot].risingCount[ch] : 0; }
unsigned int pac_i8048W_Read_FallingEventCount(int slot, int ch) { return valid(slot, ch) ? mod[slot].fallingCount[ch] : 0; }
unsigned int pac_i8048W_Clear_RisingEventCount(int slot, int ch) { return valid(slot, ch) ? clearCount(&mod[slot].risingCount[ch]) : 0; }
unsigned int pac_i8048W_Clear_FallingEventCount(int slot, int ch) { return valid(slot, ch) ? clearCount(&mod[slot].fallingCount[ch]) : 0; }
void pac_i8048W_Set_RisingReg(int slot, int ch, int enable) { if (valid(slot, ch)) mod[slot].risingReg[ch] = enable != 0; }
void pac_i8048W_Set_FallingReg(int slot, int ch, int enable) { if (valid(slot, ch)) mod[slot].fallingReg[ch] = enable != 0; }
unsigned short pac_i8048W_Read_RisingReg(int slot, int ch) { return valid(slot, ch) ? mod[slot].risingReg[ch] : 0; }
unsigned short pac_i8048W_Read_FallingReg(int slot, int ch) { return valid(slot, ch) ? mod[slot].fallingReg[ch] : 0; }
unsigned short pac_i8048W_DI_ALL(int slot) { return valid(slot, 0) ? mod[slot].di : 0; }
unsigned short pac_i8048W_DI_Ch(int slot, int ch) { return valid(slot, ch) ? (mod[slot].di >> ch) & 1 : 0; }

void pac_i8048W_Sim_SetDI(int slot, int value)
{
    int ch, old;
    if (!valid(slot, 0)) return;
    old = mod[slot].di;
    mod[slot].di = value & 0xFF;
    for (ch = 0; ch < CHANNELS; ch++) {
        int was = (old >> ch) & 1, now = (value >> ch) & 1, latched = 0;
        if (!was && now && mod[slot].risingReg[ch]) {
            mod[slot].risingEvent[ch] = 1;
            mod[slot].risingCount[ch]++;
            latched = 1;
        }
        if (was && !now && mod[slot].fallingReg[ch]) {
            mod[slot].fallingEvent[ch] = 1;
            mod[slot].fallingCount[ch]++;
            latched = 1;
        }
        if (latched && mod[slot].isr && !mod[slot].frozen[ch]) {
            mod[slot].frozen[ch] = 1;
            mod[slot].isr();
        }
    }
}
