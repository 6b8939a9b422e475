#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (WinForms under Xvfb).
set -e
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
out=tests/bin/Debug/net48
mkdir -p "$out/eventlog"
cc -shared -fPIC -o "$out/libuser32.so" stubs/user32/user32.c
export MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$PWD/$out/eventlog" LD_LIBRARY_PATH="$PWD/$out"
timeout 1800 xvfb-run -a mono "$out/xunit.console.exe" "$out/Tests.dll" -parallel none "$@"
