#!/bin/bash
# SQL Server stand-in: starts a private MariaDB on 127.0.0.1:3307 (sql_mode=MSSQL, lower_case_table_names=1),
# login obrotra/obrotra, and (re)creates every database named by a file db/<Name>.sql, loading
# stubs/sqlserver/compat.sql and then db/<Name>.sql into it. Idempotent: a running server is reused.
# Data folder: $OBROTRA_DB_DIR (default /tmp/obrotra-mariadb); port: $OBROTRA_DB_PORT (default 3307).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
dir=${OBROTRA_DB_DIR:-/tmp/obrotra-mariadb}
port=${OBROTRA_DB_PORT:-3307}
sock=$dir/mysqld.sock
if ! command -v mariadbd >/dev/null && ! command -v mysqld >/dev/null; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
server=$(command -v mariadbd || command -v mysqld || echo /usr/sbin/mariadbd)
[ -x "$server" ] || server=/usr/sbin/mysqld
mkdir -p "$dir"
exec 9>"$dir/start.lock"; flock 9
sql() { mariadb --no-defaults -uroot -S "$sock" "$@"; }
if ! sql -e 'SELECT 1' >/dev/null 2>&1; then
  if [ ! -d "$dir/data/mysql" ]; then
    mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$dir/data" --lower-case-table-names=1 \
      --auth-root-authentication-method=normal --skip-test-db >"$dir/install.log" 2>&1
  fi
  setsid "$server" --no-defaults --user="$(id -un)" --datadir="$dir/data" --socket="$sock" \
    --pid-file="$dir/mysqld.pid" --port="$port" --bind-address=127.0.0.1 --skip-name-resolve \
    --sql-mode=MSSQL --lower-case-table-names=1 --character-set-server=utf8mb4 \
    --log-error="$dir/mariadb.log" </dev/null >/dev/null 2>&1 9>&- &
  for i in $(seq 60); do sql -e 'SELECT 1' >/dev/null 2>&1 && break; sleep 0.5; done
  sql -e 'SELECT 1' >/dev/null || { tail -20 "$dir/mariadb.log"; exit 1; }
  sql -e "CREATE USER IF NOT EXISTS 'obrotra'@'%' IDENTIFIED BY 'obrotra';
    CREATE USER IF NOT EXISTS 'obrotra'@'localhost' IDENTIFIED BY 'obrotra';
    GRANT ALL PRIVILEGES ON *.* TO 'obrotra'@'%' WITH GRANT OPTION;
    GRANT ALL PRIVILEGES ON *.* TO 'obrotra'@'localhost' WITH GRANT OPTION;"
fi
[ -f "$here/compat.sql" ] || printf -- '-- SQL Server built-ins that jobs call and MariaDB lacks, as stored functions.\n' >"$here/compat.sql"
for f in "$root"/db/*.sql; do
  [ -e "$f" ] || continue
  name=$(basename "$f" .sql)
  sql -e "DROP DATABASE IF EXISTS \`$name\`; CREATE DATABASE \`$name\`;"
  sql "$name" <"$here/compat.sql"
  sql "$name" <"$f"
done
echo "MariaDB (SQL Server stand-in) on 127.0.0.1:$port, data in $dir"
