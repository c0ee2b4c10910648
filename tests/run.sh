#!/bin/sh
# Builds the program, the stand-ins and the tests, and runs every test under mono.
# The tests open windows: run it on a display, e.g. xvfb-run -a sh tests/run.sh
set -e
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe" \
    tests/bin/Debug/net48/winmo_hyves.Tests.dll --inprocess --noresult
