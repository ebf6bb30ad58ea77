#!/usr/bin/env bash
# Builds the user32 stand-in, the program and the tests, starts the two-screen X server stand-in,
# runs the tests under Mono and stops the server.
set -eu
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/libuser32.so stubs/user32.c

display=20
while [ -e /tmp/.X11-unix/X$display ] || [ -e /tmp/.X$display-lock ]; do display=$((display + 1)); done
log=$(mktemp)
Xorg :$display -config "$PWD/stubs/two-screens.xorg.conf" -noreset -nolisten tcp -logfile "$log" >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null; rm -f "$log"' EXIT
for _ in $(seq 100); do
    [ -S /tmp/.X11-unix/X$display ] && break
    kill -0 $server 2>/dev/null || { cat "$log"; exit 1; }
    sleep 0.2
done

export DISPLAY=:$display LD_LIBRARY_PATH="$PWD/stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
dotnet build src
dotnet test tests
