#!/usr/bin/env bash
# Starts the program with the stand-ins it needs from stubs/: the sensor (libEvleNoUSB.so,
# reading stubs/sensor.txt unless EVLENOUSB_SENSOR names another file) and the UDP sign-in
# server (LoginServer.cs, on 127.0.0.1:9050 as in Settings). PostgreSQL must be running with
# the account schema (README). Without a display it runs under xvfb-run.
set -e
cd "$(dirname "$0")"
dotnet build src/TEMPerHUM.csproj -nologo -v q
mcs -nologo -out:src/bin/LoginServer.exe stubs/LoginServer.cs
mono src/bin/LoginServer.exe 127.0.0.1 9050 &
server=$!
trap 'kill $server' EXIT
export EVLENOUSB_SENSOR="${EVLENOUSB_SENSOR:-$PWD/stubs/sensor.txt}"
if [ -z "$DISPLAY" ]; then
    xvfb-run -a mono src/bin/Debug/net48/TEMPerHUM.exe
else
    mono src/bin/Debug/net48/TEMPerHUM.exe
fi
