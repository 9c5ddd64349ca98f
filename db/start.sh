#!/usr/bin/env bash
# Starts the project's own MariaDB server (data under $MERCURY_DB_DIR, TCP on 127.0.0.1:$MERCURY_DB_PORT)
# if it is not running, and loads a fresh CALBETEC database from db/*.sql.
set -euo pipefail
export PATH="$PATH:/usr/sbin"
here=$(cd "$(dirname "$0")" && pwd)
dir=${MERCURY_DB_DIR:-/tmp/mercury-db}
port=${MERCURY_DB_PORT:-3307}
sock=$dir/mysqld.sock
if ! mariadb-admin --socket="$sock" -uroot ping >/dev/null 2>&1; then
  rm -rf "$dir" && mkdir -p "$dir"
  mariadb-install-db --datadir="$dir/data" --user=root --auth-root-authentication-method=socket >"$dir/install.log" 2>&1
  mariadbd --datadir="$dir/data" --socket="$sock" --port="$port" --bind-address=127.0.0.1 --user=root \
    --pid-file="$dir/mysqld.pid" --log-error="$dir/error.log" --transaction-isolation=READ-COMMITTED \
    --innodb-lock-wait-timeout=10 --lower-case-table-names=0 >/dev/null 2>&1 &
  for _ in $(seq 60); do mariadb-admin --socket="$sock" -uroot ping >/dev/null 2>&1 && break; sleep 0.5; done
fi
mariadb --socket="$sock" -uroot -e "DROP DATABASE IF EXISTS CALBETEC; CREATE DATABASE CALBETEC;
  DROP USER IF EXISTS ''@'localhost', ''@'$(hostname)';
  CREATE USER IF NOT EXISTS 'mercury'@'%' IDENTIFIED BY 'mercury'; GRANT ALL ON *.* TO 'mercury'@'%';"
for f in "$here"/*.sql; do
  [ -e "$f" ] || continue
  mariadb --socket="$sock" -uroot CALBETEC < "$f"
done
echo "MariaDB ready on 127.0.0.1:$port (database CALBETEC)"
