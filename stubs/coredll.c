/* Stand-in for the handheld's system library coredll: there is no sound device here and the
 * machine's clock is not to be changed, so both calls only report what they were given on
 * standard error. */
#include <stdio.h>
#include <stdint.h>

typedef struct {
	uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

int SetSystemTime(const SYSTEMTIME *t)
{
	fprintf(stderr, "SetSystemTime %04u-%02u-%02u %02u:%02u:%02u UTC\n", t->wYear, t->wMonth,
		t->wDay, t->wHour, t->wMinute, t->wSecond);
	return 1;
}

int PlaySound(const char *sound, void *module, int flags)
{
	fprintf(stderr, "PlaySound %s\n", sound);
	return 1;
}
