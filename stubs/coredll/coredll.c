/* Stand-in for Windows CE's coredll.dll, behind ralraro.Win32: Sleep, GetSystemTime and
 * SetSystemTime. SetSystemTime never sets the machine's clock: it keeps the difference from it for
 * this process, and GetSystemTime (UTC, as on Windows) goes on from the time it was given. */
#include <stdint.h>
#include <time.h>
#include <sys/time.h>
#include <unistd.h>

typedef struct {
	uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

static int64_t diferenca;   /* milliseconds added to the machine's clock */

static int64_t agora(void)
{
	struct timeval tv;
	gettimeofday(&tv, NULL);
	return (int64_t)tv.tv_sec * 1000 + tv.tv_usec / 1000;
}

void Sleep(uint32_t ms)
{
	usleep((useconds_t)ms * 1000);
}

void GetSystemTime(SYSTEMTIME *st)
{
	int64_t ms = agora() + diferenca;
	time_t t = (time_t)(ms / 1000);
	struct tm tm;
	gmtime_r(&t, &tm);
	st->wYear = tm.tm_year + 1900;
	st->wMonth = tm.tm_mon + 1;
	st->wDayOfWeek = tm.tm_wday;
	st->wDay = tm.tm_mday;
	st->wHour = tm.tm_hour;
	st->wMinute = tm.tm_min;
	st->wSecond = tm.tm_sec;
	st->wMilliseconds = ms % 1000;
}

uint32_t SetSystemTime(const SYSTEMTIME *st)
{
	struct tm tm = { 0 };
	tm.tm_year = st->wYear - 1900;
	tm.tm_mon = st->wMonth - 1;
	tm.tm_mday = st->wDay;
	tm.tm_hour = st->wHour;
	tm.tm_min = st->wMinute;
	tm.tm_sec = st->wSecond;
	diferenca = (int64_t)timegm(&tm) * 1000 + st->wMilliseconds - agora();
	return 1;
}
