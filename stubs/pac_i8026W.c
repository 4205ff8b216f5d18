/* Stand-in for the native driver pac_i8026W.dll and the i-8026W module behind it
 * (16 DI, 16 DO, 2 AO, 16 AI and EEPROM calibration words), kept in memory for
 * slots 0 to 7. The pac_i8026W_Sim_* exports are the stand-in's own inputs, not
 * part of the driver: tests call them to set the module's inputs and EEPROM. */
#include <string.h>

#define SLOTS 8
#define DIO_CHANNELS 16
#define AO_CHANNELS 2
#define AI_CHANNELS 16
#define GAINS 5
#define ERR_RANGE 1

/* Full scale of range codes 0 to 4: +/-10 V, +/-5 V, +/-2.5 V, +/-1.25 V, +/-20 mA. */
static const float fullScale[GAINS] = { 10.0f, 5.0f, 2.5f, 1.25f, 20.0f };

static struct {
    unsigned short di, dout;
    short aoHex[AO_CHANNELS], aoGain[AO_CHANNELS];
    float ai[AI_CHANNELS];
} mod[SLOTS];

/* EEPROM words per slot, channel and range: kept across Init, as on the module. */
static struct { unsigned short aoGain, aiRefGain; short aoOffset; } eep[SLOTS][AI_CHANNELS][GAINS];

static int valid(int slot, int ch, int channels, short gain)
{
    return slot >= 0 && slot < SLOTS && ch >= 0 && ch < channels && gain >= 0 && gain < GAINS;
}

static short toHex(float value, short gain)
{
    double h = value * 32767.0 / fullScale[gain];
    if (h > 32767) h = 32767;
    if (h < -32768) h = -32768;
    return (short)(h < 0 ? h - 0.5 : h + 0.5);
}

static float toValue(short hex, short gain) { return hex * fullScale[gain] / 32767; }

short pac_i8026W_GetLibVersion(void) { return 0x0100; }

void pac_i8026W_GetLibDate(unsigned char *libDate) { strcpy((char *)libDate, __DATE__); }

short pac_i8026W_GetFirmwareVer(int slot) { return 0x0102; }

short pac_i8026W_Init(int slot)
{
    if (!valid(slot, 0, 1, 0)) return ERR_RANGE;
    memset(&mod[slot], 0, sizeof mod[slot]);
    return 0;
}

void pac_i8026W_WriteDO(int slot, short doVal) { if (valid(slot, 0, 1, 0)) mod[slot].dout = doVal; }

void pac_i8026W_WriteDOBit(int slot, int chIndex, short bitVal)
{
    if (!valid(slot, chIndex, DIO_CHANNELS, 0)) return;
    if (bitVal) mod[slot].dout |= 1 << chIndex;
    else mod[slot].dout &= ~(1 << chIndex);
}

short pac_i8026W_ReadDIO(int slot, short *diVal, short *doVal, unsigned char *diBitArr, unsigned char *doBitArr)
{
    int ch;
    if (!valid(slot, 0, 1, 0)) return ERR_RANGE;
    *diVal = mod[slot].di;
    *doVal = mod[slot].dout;
    for (ch = 0; ch < DIO_CHANNELS; ch++) {
        diBitArr[ch] = (mod[slot].di >> ch) & 1;
        doBitArr[ch] = (mod[slot].dout >> ch) & 1;
    }
    return 0;
}

short pac_i8026W_WriteAOHex(int slot, int chIndex, short gain, short hexData)
{
    if (!valid(slot, chIndex, AO_CHANNELS, gain)) return ERR_RANGE;
    mod[slot].aoHex[chIndex] = hexData;
    mod[slot].aoGain[chIndex] = gain;
    return 0;
}

short pac_i8026W_WriteAO(int slot, int chIndex, short gain, float aoData)
{
    return valid(slot, chIndex, AO_CHANNELS, gain) ? pac_i8026W_WriteAOHex(slot, chIndex, gain, toHex(aoData, gain)) : ERR_RANGE;
}

short pac_i8026W_ReadbackAOHex(int slot, int chIndex, short *hVal)
{
    if (!valid(slot, chIndex, AO_CHANNELS, 0)) return ERR_RANGE;
    *hVal = mod[slot].aoHex[chIndex];
    return 0;
}

short pac_i8026W_ReadbackAO(int slot, int chIndex, float *fVal)
{
    if (!valid(slot, chIndex, AO_CHANNELS, 0)) return ERR_RANGE;
    *fVal = toValue(mod[slot].aoHex[chIndex], mod[slot].aoGain[chIndex]);
    return 0;
}

short pac_i8026W_ReadAIHex(int slot, int chIndex, short gain, short *hVal)
{
    if (!valid(slot, chIndex, AI_CHANNELS, gain)) return ERR_RANGE;
    *hVal = toHex(mod[slot].ai[chIndex], gain);
    return 0;
}

short pac_i8026W_ReadAI(int slot, int chIndex, short gain, float *fVal)
{
    if (!valid(slot, chIndex, AI_CHANNELS, gain)) return ERR_RANGE;
    *fVal = toValue(toHex(mod[slot].ai[chIndex], gain), gain);
    return 0;
}

void pac_i8026W_ReadAO_GainOffset(int slot, int chIndex, short gain, unsigned short *gainValue, short *offsetValue)
{
    if (!valid(slot, chIndex, AO_CHANNELS, gain)) return;
    *gainValue = eep[slot][chIndex][gain].aoGain;
    *offsetValue = eep[slot][chIndex][gain].aoOffset;
}

short pac_i8026W_ReadAIRefGainEEP(int slot, int ch, short gain, unsigned short *gainValue)
{
    if (!valid(slot, ch, AI_CHANNELS, gain)) return ERR_RANGE;
    *gainValue = eep[slot][ch][gain].aiRefGain;
    return 0;
}

void pac_i8026W_Sim_SetDI(int slot, short diVal) { if (valid(slot, 0, 1, 0)) mod[slot].di = diVal; }

void pac_i8026W_Sim_SetAI(int slot, int chIndex, float value) { if (valid(slot, chIndex, AI_CHANNELS, 0)) mod[slot].ai[chIndex] = value; }

void pac_i8026W_Sim_SetEEP(int slot, int chIndex, short gain, unsigned short aoGain, short aoOffset, unsigned short aiRefGain)
{
    if (!valid(slot, chIndex, AI_CHANNELS, gain)) return;
    eep[slot][chIndex][gain].aoGain = aoGain;
    eep[slot][chIndex][gain].aoOffset = aoOffset;
    eep[slot][chIndex][gain].aiRefGain = aiRefGain;
}
