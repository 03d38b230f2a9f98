#!/usr/bin/env bash
# Starts the SQL Server stand-in on 127.0.0.1:14333 in the background: scripts/sqlserver.sh DBFILE [new]
# With "new" the database file is made anew from src/Database (schema, seed rows, templates).
set -u
cd "$(dirname "$0")/.."
db=${1:-/tmp/oims.db}
[ "${2:-}" = new ] && rm -f "$db"
[ -f stubs/SqlServer/bin/Debug/net48/SqlServer.exe ] || dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q >/dev/null
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe 14333 "$db" src/Database >/tmp/oims-sqlserver.log 2>&1 &
echo $! > /tmp/oims-sqlserver.pid
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/14333) 2>/dev/null && exit 0; sleep 0.2; done
echo "SQL Server stand-in did not start" >&2; exit 1
