#!/bin/bash
# Starts the outside web services stand-in (Services.exe, see Program.cs) under mono in the background on
# 127.0.0.1:${OBROTRA_SERVICES_PORT:-18080}; builds it first when a source is newer than the exe. Idempotent: a
# running instance is kept, unless the exe was rebuilt since it started (then it is restarted). Log: $dir/services.log
# Also maps the mail server's host 014 names to this machine, for the SMTP stand-in (SmtpService.cs).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${OBROTRA_SERVICES_PORT:-18080}
dir=${OBROTRA_SERVICES_DIR:-/tmp/obrotra-services}
exe=$here/bin/Debug/Services.exe
mkdir -p "$dir"
grep -qw 'mail\.fornecedor\.example' /etc/hosts || echo '127.0.0.1 mail.fornecedor.example' >>/etc/hosts
if [ ! -f "$exe" ] || [ -n "$(find "$here" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$exe")" ]; then
  flock /tmp/obrotra-build.lock dotnet build "$here/Services.csproj" -nologo -v q -clp:NoSummary >&2
fi
up() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
if up; then
  pid=$(cat "$dir/services.pid" 2>/dev/null || true)
  if [ -n "$pid" ] && [ "$exe" -nt "$dir/services.pid" ] && kill "$pid" 2>/dev/null; then
    for i in $(seq 20); do up || break; sleep 0.5; done
  else
    echo "Services stand-in already running on 127.0.0.1:$port"; exit 0
  fi
fi
OBROTRA_SERVICES_PORT=$port setsid mono "$exe" </dev/null >>"$dir/services.log" 2>&1 &
echo $! >"$dir/services.pid"
for i in $(seq 40); do up && break; sleep 0.25; done
up || { tail -20 "$dir/services.log"; exit 1; }
echo "Services stand-in on http://127.0.0.1:$port/ (log $dir/services.log)"
