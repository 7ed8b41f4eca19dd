/*
 * Stand-in for the Windows API kernel32.dll: the high-resolution performance counter that the job
 * manager's timing reads, taken from the monotonic clock in nanoseconds.
 * Built by stubs/Win32/Win32.csproj with gcc into bin/.
 */
#include <stdint.h>
#include <time.h>

int32_t QueryPerformanceCounter(int64_t *count)
{
	struct timespec ts;
	if (!count || clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
		return 0;
	*count = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
	return 1;
}

int32_t QueryPerformanceFrequency(int64_t *frequency)
{
	if (!frequency)
		return 0;
	*frequency = 1000000000;
	return 1;
}
