#!/usr/bin/env bash
# Builds everything, starts Xvfb and the SQL Server stand-in on a new database, runs the xunit tests
# under Mono and prints "N passed, N failed" last.
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q || exit 1
dotnet build tests/Tests.csproj -nologo -v q || exit 1
dotnet build host/Host.csproj -nologo -v q || exit 1
# A display of its own: Xvfb picks a free number and writes it once it accepts clients.
disp=$(mktemp)
Xvfb -displayfd 3 -screen 0 1280x1024x24 3>"$disp" >/dev/null 2>&1 &
xvfb=$!
for _ in $(seq 100); do [ -s "$disp" ] && break; sleep 0.1; done
export DISPLAY=:$(head -1 "$disp")
bash scripts/sqlserver.sh /tmp/oims-test.db new
trap 'kill $(cat /tmp/oims-sqlserver.pid) $xvfb 2>/dev/null; rm -f "$disp"' EXIT
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mono "$runner" tests/bin/Debug/net48/OIMSActiveX.Tests.dll -xml /tmp/oims-tests.xml -noshadow
python3 - <<'PY'
import xml.etree.ElementTree as E
a = E.parse('/tmp/oims-tests.xml').getroot().findall('assembly')
p = sum(int(x.get('passed', 0)) for x in a); f = sum(int(x.get('failed', 0)) + int(x.get('errors', 0)) for x in a)
print(f"{p} passed, {f} failed")
raise SystemExit(1 if f or not p else 0)
PY
