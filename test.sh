#!/usr/bin/env bash
# Builds the app, the stand-ins and the tests, and runs the tests under Mono.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q -clp:ErrorsOnly tests/Tests.csproj
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe tests/bin/Debug/net48/Tests.dll "$@"
