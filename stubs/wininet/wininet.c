/* Stand-in for Windows' wininet.dll: InternetGetConnectedState, as the agent's
 * [DllImport("wininet.dll")] bool InternetGetConnectedState(out int flags, int reserved) calls it.
 * Connected when /proc/net/route holds a default route or an interface other than loopback is up and running;
 * flags then say INTERNET_CONNECTION_LAN. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stdio.h>

#define INTERNET_CONNECTION_LAN 0x02

static int has_default_route(void)
{
    char line[256], ifname[64];
    unsigned long dest, gw, flags;
    int found = 0;
    FILE *f = fopen("/proc/net/route", "r");

    if (!f)
        return 0;
    while (!found && fgets(line, sizeof line, f))
        if (sscanf(line, "%63s %lx %lx %lx", ifname, &dest, &gw, &flags) == 4 && dest == 0 && (flags & 1))
            found = 1;  /* destination 0.0.0.0, RTF_UP */
    fclose(f);
    return found;
}

static int has_interface_up(void)
{
    struct ifaddrs *list, *a;
    int found = 0;

    if (getifaddrs(&list) != 0)
        return 0;
    for (a = list; a; a = a->ifa_next)
        if ((a->ifa_flags & (IFF_UP | IFF_RUNNING)) == (IFF_UP | IFF_RUNNING) && !(a->ifa_flags & IFF_LOOPBACK))
            found = 1;
    freeifaddrs(list);
    return found;
}

int InternetGetConnectedState(int *flags, int reserved)
{
    int connected = has_default_route() || has_interface_up();

    (void)reserved;
    *flags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
