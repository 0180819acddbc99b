#!/usr/bin/env bash
# Starts the update stand-in (a static file server over ResUpdate/Win32) and the game-server
# stand-in on 127.0.0.1, then the game under the engine stand-in for the given seconds.
set -e
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -v q -nologo
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo
python3 -m http.server 47801 --bind 127.0.0.1 --directory ResUpdate/Win32 >/dev/null 2>&1 &
UPDATE=$!
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 47802 &
SERVER=$!
trap 'kill $UPDATE $SERVER 2>/dev/null' EXIT
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll "${1:-60}"
