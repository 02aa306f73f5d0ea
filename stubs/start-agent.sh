#!/bin/bash
# Starts the desktop agent with its stand-ins: the simulated transmitter (port COM7 in the agent's folder),
# the web server stand-in on 127.0.0.1:8085, and the Mono environment that lets the agent use them.
# Both stand-ins are stopped when the agent exits. Build first: dotnet build Renvozo.Turin.sln
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
BIN=$ROOT/003_RenvozoTurinAgent/bin/Debug/net48
[ -d "$ROOT/stubs/out" ] || "$ROOT/stubs/build.sh"
python3 "$ROOT/stubs/transmitter/simulator.py" --link "$BIN/COM7" & SIM=$!
python3 "$ROOT/stubs/server/server.py" --port 8085 --dir "$ROOT/stubs/server/received" & SRV=$!
trap 'kill $SIM $SRV 2>/dev/null' EXIT
export MONO_PATH=$ROOT/stubs/out LD_LIBRARY_PATH=$ROOT/stubs/out LD_PRELOAD=$ROOT/stubs/out/libptyshim.so
cd "$BIN"
sleep 1
if [ -z "$DISPLAY" ]; then xvfb-run -a mono Renvozo.Turin.Agent.exe "$@"; else mono Renvozo.Turin.Agent.exe "$@"; fi
