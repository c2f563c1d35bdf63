#!/usr/bin/env bash
# Starts Tanks with what it needs on this machine: MariaDB, mosquitto and the game-server
# stand-in. The player types the server's address, 127.0.0.1, when asked.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/services.sh
export DISPLAY="${DISPLAY:-:99}"
dotnet build -v q stubs/GameServer/GameServer.csproj
dotnet build -v q src/Lines.csproj
mono stubs/GameServer/bin/Debug/net48/GameServer.exe 127.0.0.1 &
trap 'kill $!' EXIT
mono src/bin/Debug/net48/Lines.exe
