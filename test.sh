#!/usr/bin/env bash
# Builds the app and the stand-ins (tests follow).
set -e
cd "$(dirname "$0")"
for p in src/App.csproj stubs/android/host/Phone.csproj stubs/wsdb/Wsdb.csproj; do
  dotnet build -nologo -v q -clp:ErrorsOnly "$p"
done
