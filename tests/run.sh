#!/bin/bash
# Builds the program, its stand-ins and the tests, then runs every test under Mono and Xvfb.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/JaltaTra.Tests/JaltaTra.Tests.csproj -nologo -v q
gcc -shared -fPIC -o stubs/serial/ptyfix.so stubs/serial/ptyfix.c -ldl
LD_PRELOAD="$PWD/stubs/serial/ptyfix.so" xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
    tests/JaltaTra.Tests/bin/Debug/net48/JaltaTra.Tests.dll -parallel none -noshadow "$@"
