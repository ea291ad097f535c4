#!/usr/bin/env bash
# Starts the stand-in servers and the app on the stand-in phone's text screen.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build JaldeTor.sln -nologo -v q >&2
export SSL_CERT_FILE=$PWD/stubs/StandInServers/localhost.crt
export JALDETOR_IDP_DOMAIN=127.0.0.1:5443 JALDETOR_API_BASE=https://127.0.0.1:5443/
dotnet stubs/StandInServers/bin/Debug/net10.0/StandInServers.dll --urls https://127.0.0.1:5443 &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/5443) 2>/dev/null; do sleep 0.2; done
dotnet JaldeTor.Console/bin/Debug/net10.0/JaldeTor.Console.dll
