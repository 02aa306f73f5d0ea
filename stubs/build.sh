#!/bin/bash
# Builds the stand-ins for the Windows/device side into stubs/out/:
#   libptyshim.so (LD_PRELOAD), libwininet.so (LD_LIBRARY_PATH), System.Management.dll (MONO_PATH).
set -e
cd "$(dirname "$0")"
mkdir -p out

gcc -shared -fPIC -O2 -Wall -o out/libptyshim.so ptyshim/ptyshim.c -ldl
gcc -shared -fPIC -O2 -Wall -o out/libwininet.so wininet/wininet.c

# Delay-signed with the public key of Mono's own System.Management.dll, so the identity matches.
sn -q -e "$(dirname "$(readlink -f "$(command -v mono)")")/../lib/mono/4.5/System.Management.dll" out/System.Management.pub
mcs -nologo -target:library -optimize+ -delaysign+ -keyfile:out/System.Management.pub -r:System.dll \
    -out:out/System.Management.dll System.Management/System.Management.cs
rm out/System.Management.pub
