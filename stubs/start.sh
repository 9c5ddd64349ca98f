#!/usr/bin/env bash
# Sourced by test.sh and example.sh: starts MariaDB with a fresh CALBETEC database (db/start.sh), the SQL Server
# stand-in (stubs/SqlServer) on 127.0.0.1:$MERCURY_SQL_PORT and the Mercury services stand-in
# (stubs/MercuryServices), and stops both stand-ins when the calling script exits.
root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
MERCURY_SQL_PORT=${MERCURY_SQL_PORT:-14330}
logs=${MERCURY_LOG_DIR:-/tmp/mercury-logs}
mkdir -p "$logs"
bash "$root/db/start.sh"
dotnet build -c Release -nologo -v q "$root/stubs/SqlServer" >"$logs/sqlserver-build.log" || { cat "$logs/sqlserver-build.log"; exit 1; }
dotnet build -c Release -nologo -v q "$root/stubs/MercuryServices" >"$logs/services-build.log" || { cat "$logs/services-build.log"; exit 1; }
dotnet "$root/stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll" "$MERCURY_SQL_PORT" \
  "Server=127.0.0.1;Port=${MERCURY_DB_PORT:-3307};User ID=mercury;Password=mercury;Database=CALBETEC" >"$logs/sqlserver.log" 2>&1 &
standins=$!
(cd "$root/stubs/MercuryServices/bin/Release/net48" && exec mono MercuryServices.exe) >"$logs/services.log" 2>&1 &
standins="$standins $!"
trap 'kill $standins 2>/dev/null' EXIT
for _ in $(seq 60); do
  grep -q listening "$logs/sqlserver.log" && grep -q CommPool2Nudge "$logs/services.log" && break
  sleep 0.5
done
