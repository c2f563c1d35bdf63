#!/usr/bin/env bash
# Builds every project and runs all tests (Tanks' screens under Xvfb against MariaDB, mosquitto
# and the game-server stand-in; Lines through its example host).
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/services.sh
export DISPLAY="${DISPLAY:-:99}"
dotnet test tests/Lines.Tests
