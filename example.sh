#!/usr/bin/env bash
# Builds and runs the example program under Mono against MariaDB behind the SQL Server stand-in.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q example/Example.csproj
source stubs/start.sh
(cd example/bin/Debug/net48 && mono Example.exe)
echo "Mercury services stand-in printed:"; cat "$logs/services.log"
