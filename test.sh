#!/usr/bin/env bash
# Builds, starts the site, runs all tests against it, and stops it.
set -euo pipefail
cd "$(dirname "$0")"
./build.sh
./stop.sh
trap ./stop.sh EXIT
. ./settings.sh
rm -rf "$RUN_DIR/mariadb"
./start.sh
dotnet test tests/Tests.csproj
