#!/bin/bash
# Builds the suite and runs its tests: installs what is missing (apt-get), starts the stand-ins (MariaDB for SQL
# Server, stubs/services), builds OBROTRA.sln, runs the xunit console under mono and xvfb. Last line: "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mcs >/dev/null || need+=(mono-devel)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v xauth >/dev/null || need+=(xauth)
command -v mariadbd >/dev/null || command -v mysqld >/dev/null || need+=(mariadb-server)
command -v openssl >/dev/null || need+=(openssl)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
bash stubs/sqlserver/start.sh
bash stubs/services/start.sh
flock -o /tmp/obrotra-build.lock dotnet build OBROTRA.sln -nologo -v q -clp:NoSummary
nuget=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
# The runner sits beside the tests, with their App.config as its own config, and runs them in its own app domain
# (-noappdomain): under Mono, a SOAP client call in a second app domain makes ConfigurationManager lose that
# domain's connection strings.
runner=${nuget%/}/xunit.runner.console/2.9.3/tools/net472
bin=tests/OBROTRA.Tests/bin/Debug
cp "$runner"/xunit.console.exe "$runner"/xunit.runner.*.dll "$bin"/
cp "$bin"/OBROTRA.Tests.dll.config "$bin"/xunit.console.exe.config
log=$(mktemp)
set +e
MONO_IOMAP=all xvfb-run -a mono "$bin"/xunit.console.exe "$bin"/OBROTRA.Tests.dll -noappdomain -parallel none 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
totals=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -1)
rm -f "$log"
if [ -z "$totals" ]; then echo "the test runner ended (exit code $rc) before its totals"; echo "0 passed, 1 failed"; exit 1; fi
n() { echo "$totals" | sed -E "s/.*$1: ([0-9]+).*/\1/"; }
total=$(n Total); errors=$(n Errors); failed=$(n Failed); skipped=$(n Skipped)
# Judged by the totals: after them, Mono may still report errors from finalizers of WinForms objects at exit.
[ "$rc" -eq 0 ] || echo "(the test runner exited with code $rc after its totals)"
line="$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$skipped" -gt 0 ] && line="$line, $skipped skipped"
echo "$line"
[ "$((failed + errors))" -eq 0 ]
