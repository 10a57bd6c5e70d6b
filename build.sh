#!/usr/bin/env bash
# Installs what the build and the tests need and is missing, builds the suite and,
# with the argument "test", runs every test under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"

PACKAGES="mono-complete xvfb xauth fonts-liberation fonts-dejavu-core poppler-utils libhyphen0 hyphen-it hyphen-de postgresql"
SUDO=""
if [ "$(id -u)" -ne 0 ]; then SUDO=sudo; fi
missing=""
for p in $PACKAGES; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    $SUDO env DEBIAN_FRONTEND=noninteractive dpkg --configure -a
    $SUDO apt-get update
    $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

export MONO_IOMAP=all
dotnet build Velberel.sln -c Release
if [ "${1:-}" = "test" ]; then
    # PostgreSQL on 127.0.0.1 with the PRV_* schema and the sample fascicle, for the database tests
    Velberel.TrainTable.Data/sql/setup.sh sample
    xvfb-run -a dotnet test Velberel.sln -c Release --no-build
fi
