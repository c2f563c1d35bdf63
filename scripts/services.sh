#!/usr/bin/env bash
# Installs once (apt-get) and starts what the programs need on this machine: Mono, MariaDB with the
# Tanks schema loaded (accounts already made are kept), mosquitto on port 1883, and Xvfb on :99 with a window manager (openbox).
set -euo pipefail
cd "$(dirname "$0")/.."

missing=""
for package in mono-complete mariadb-server mosquitto xvfb openbox fonts-dejavu-core; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

mysqladmin ping >/dev/null 2>&1 || service mariadb start >/dev/null 2>&1
mysql < src/Tanks.sql
pgrep -x mosquitto >/dev/null || mosquitto -d -p 1883 >/dev/null 2>&1
pgrep -x Xvfb >/dev/null || { Xvfb :99 -screen 0 1280x800x24 >/dev/null 2>&1 & sleep 1; }
pgrep -x openbox >/dev/null || { DISPLAY=:99 openbox >/dev/null 2>&1 & sleep 1; }
