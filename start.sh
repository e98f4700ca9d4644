#!/usr/bin/env bash
# Builds and starts the program: the web service stand-in in the background, then the phone host
# with the app in front (commands on standard input, see README.md).
set -e
cd "$(dirname "$0")"
for p in src/App.csproj stubs/android/host/Phone.csproj stubs/wsdb/Wsdb.csproj; do
  dotnet build -nologo -v q -clp:ErrorsOnly "$p" >&2
done
mono stubs/wsdb/bin/Debug/net48/Wsdb.exe >&2 &
trap 'kill $! 2>/dev/null' EXIT
sleep 1
mono stubs/android/host/bin/Debug/net48/Phone.exe src/bin/Debug/net48/App.dll
