#!/usr/bin/env bash
# Starts Lines in its example host on the stand-in platform; the game's files go to the folder
# given (by default ~/.local/share/Lines).
set -euo pipefail
cd "$(dirname "$0")/.."
dpkg -s mono-complete >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete >/dev/null; }
dotnet build -v q examples/LinesHost/LinesHost.csproj
mono examples/LinesHost/bin/Debug/net48/LinesHost.exe "$@"
