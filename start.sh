#!/bin/sh
# Builds and starts the program pointed at the Hyves API stand-in (stubs/HyvesApi), which it starts
# first on the loopback port PORT (8765 unless set). Without a display it runs under xvfb-run.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8765}
dotnet build src/winmo_hyves.csproj
dotnet build stubs/HyvesApi/HyvesApi.csproj
mono stubs/HyvesApi/bin/Debug/net48/HyvesApi.exe "$PORT" &
API=$!
trap 'kill $API' EXIT
sleep 1
if [ -n "$DISPLAY" ]; then
    http_proxy=http://127.0.0.1:$PORT mono src/bin/Debug/net48/winmo_hyves.exe
else
    xvfb-run -a env http_proxy=http://127.0.0.1:$PORT mono src/bin/Debug/net48/winmo_hyves.exe
fi
