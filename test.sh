#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (WinForms under Xvfb).
set -e
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
out=tests/bin/Debug/net48
mkdir -p "$out/eventlog"
export MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$PWD/$out/eventlog"
timeout 1800 xvfb-run -a mono "$out/xunit.console.exe" "$out/Tests.dll" -parallel none "$@"
