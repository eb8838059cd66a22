/*
 * Stand-in for GetUName.dll, the Windows library that gives localized character names.
 * It exists only so that LocalizedCharacterNames can be run off Windows (the tests build it
 * with gcc as GetUName.dll beside the test assembly): it has no localized names, so it writes
 * an empty name for every codepoint. On Windows the real library is used.
 */
#include <stdint.h>

int GetUName(int codepoint, uint16_t *buffer)
{
    (void)codepoint;
    buffer[0] = 0;
    return 0;
}
