/* Stand-in for a real serial port's modem-control lines (DTR, RTS, CTS, ...) on a pseudo-terminal.
 * LD_PRELOAD shim: Mono's SerialPort.Open/Close and its signal calls issue TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC,
 * which a pty refuses with ENOTTY/EINVAL. On a pty these succeed here and keep the lines' bits per fd;
 * every other ioctl, and every other fd, goes to the real ioctl. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int lines[1024];

static int is_pty(int fd)
{
    struct stat st;
    if (fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode))
        return 0;
    /* Unix98 pty slaves (/dev/pts/N) have majors 136-143; the master comes from /dev/ptmx (5,2). */
    return (major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143) ||
           (major(st.st_rdev) == 5 && minor(st.st_rdev) == 2);
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    int *arg, rc, err;

    va_start(ap, request);
    arg = va_arg(ap, int *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    rc = real_ioctl(fd, request, arg);
    if (rc != -1 || fd < 0 || fd >= 1024)
        return rc;
    err = errno;
    if ((err != ENOTTY && err != EINVAL) || !is_pty(fd))
        return rc;
    switch (request) {
    case TIOCMGET: *arg = lines[fd]; return 0;
    case TIOCMSET: lines[fd] = *arg; return 0;
    case TIOCMBIS: lines[fd] |= *arg; return 0;
    case TIOCMBIC: lines[fd] &= ~*arg; return 0;
    }
    errno = err;
    return rc;
}
