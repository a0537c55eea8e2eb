#!/bin/bash
# Builds JaltaTra and starts it with its stand-ins: the controller stand-in on 127.0.0.1:49405 and
# a pseudo-terminal at /tmp/jaltatra-tty joined to it by socat. Both stop when the program closes.
set -e
cd "$(dirname "$0")/.."
dotnet build JaltaTra/JaltaTra.csproj -nologo -v q
dotnet build stubs/controller/ControllerServer.csproj -nologo -v q
gcc -shared -fPIC -o stubs/serial/ptyfix.so stubs/serial/ptyfix.c -ldl
mono stubs/controller/bin/Debug/net48/ControllerServer.exe 49405 &
SERVER=$!
trap 'kill $SOCAT $SERVER 2>/dev/null' EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/49405) 2>/dev/null && break; sleep 0.2; done
socat pty,raw,echo=0,link=/tmp/jaltatra-tty tcp:127.0.0.1:49405 &
SOCAT=$!
RUN=""
if [ -z "$DISPLAY" ]; then RUN="xvfb-run -a"; fi
LD_PRELOAD="$PWD/stubs/serial/ptyfix.so" $RUN mono JaltaTra/bin/Debug/net48/JaltaTra.exe || true
