#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono against MariaDB behind the SQL Server stand-in.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -nologo -v q Mercury.OrderEntry.slnx
source stubs/start.sh
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
set +e
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/OrderEntry.Tests.dll -noshadow | tee "$logs/tests.log"
status=${PIPESTATUS[0]}
grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$logs/tests.log" | tail -1 |
  awk -F'[:,] ' '{ printf "%d passed, %d failed\n", $2 - $4 - $6 - $8, $4 + $6 }'
exit "$status"
