#!/bin/bash
# Starts PELNERIX: builds it when out/PELNERIX.Shell.exe is missing, starts the licence-server
# stand-in in the background and runs the shell under Mono from out/.
cd "$(dirname "$0")" || exit 1
if [ ! -f out/PELNERIX.Shell.exe ]; then
    dotnet build PELNERIX.sln || exit 1
fi
cd out || exit 1
mkdir -p mail
mono PELNERIX.LicenseServer.exe 8731 > LicenseServer.log 2>&1 &
LICENSE_SERVER_PID=$!
trap 'kill $LICENSE_SERVER_PID 2>/dev/null' EXIT
# An unreachable licence server counts as a pass, so the shell starts only once it answers.
for i in $(seq 1 50); do
    (echo > /dev/tcp/localhost/8731) 2>/dev/null && break
    sleep 0.2
done
if ! (echo > /dev/tcp/localhost/8731) 2>/dev/null; then
    echo "The licence server stand-in did not start (see out/LicenseServer.log)." >&2
    exit 1
fi
MONO_IOMAP=all mono PELNERIX.Shell.exe "$@"
