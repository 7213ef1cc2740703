/* Stand-in for a serial port driver's modem-line calls, for the USB test unit stand-in
   (ecg_unit.py). Preloaded into mono (LD_PRELOAD), it lets Mono's SerialPort open the
   stand-in's pseudo-terminal: a pseudo-terminal has no modem lines, so TIOCMGET, TIOCMSET,
   TIOCMBIS and TIOCMBIC fail there with ENOTTY; this answers them with success (no lines
   set). Every other call, and every call that succeeds, is the real ioctl's.
   Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list ap;
	void *arg;
	int result;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY &&
	    (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		result = 0;
	}
	return result;
}
