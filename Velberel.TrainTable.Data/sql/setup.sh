#!/usr/bin/env bash
# Starts a PostgreSQL server for the suite, listening on 127.0.0.1 only (its own cluster in a folder), makes the
# role and the database that the App.config files name, and loads the PRV_* schema and routines into it.
# With the argument "sample" it also loads the sample fascicle, examples/Publish/sample.sql.
# Each run drops and makes the database anew. Settings (environment): VELBEREL_PGDATA (cluster folder, default
# /tmp/velberel-pgdata), VELBEREL_PGPORT (default 55432).
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
ROOT="$(cd "$HERE/../.." && pwd)"
PGDATA="${VELBEREL_PGDATA:-/tmp/velberel-pgdata}"
PORT="${VELBEREL_PGPORT:-55432}"
BIN="$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)"

as_owner() {
    if [ "$(id -u)" -eq 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

if [ ! -f "$PGDATA/PG_VERSION" ]; then
    mkdir -p "$PGDATA"
    if [ "$(id -u)" -eq 0 ]; then chown postgres: "$PGDATA"; fi
    as_owner "$BIN/initdb" -D "$PGDATA" -U postgres -E UTF8 --locale=C.UTF-8 \
        --auth-local=trust --auth-host=scram-sha-256 >/dev/null
fi
if ! as_owner "$BIN/pg_ctl" -D "$PGDATA" status >/dev/null 2>&1; then
    as_owner "$BIN/pg_ctl" -D "$PGDATA" -l "$PGDATA/server.log" -w \
        -o "-c listen_addresses=127.0.0.1 -p $PORT -k $PGDATA" start >/dev/null
fi

export PGOPTIONS="-c client_min_messages=warning"
psql_admin() {
    as_owner psql -X -q -v ON_ERROR_STOP=1 -h "$PGDATA" -p "$PORT" -U postgres "$@"
}
psql_admin -d postgres >/dev/null <<SQL
SELECT pg_terminate_backend(pid) FROM pg_stat_activity WHERE datname = 'velberel' AND pid <> pg_backend_pid();
DROP DATABASE IF EXISTS velberel;
DO \$\$ BEGIN
    IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'velberel') THEN
        CREATE ROLE velberel LOGIN PASSWORD 'velberel';
    END IF;
END \$\$;
CREATE DATABASE velberel OWNER velberel;
SQL
load() {
    as_owner psql -X -q -v ON_ERROR_STOP=1 -h "$PGDATA" -p "$PORT" -U velberel -d velberel >/dev/null < "$1"
}
load "$HERE/schema.sql"
load "$HERE/routines.sql"
if [ "${1:-}" = "sample" ]; then
    load "$ROOT/examples/Publish/sample.sql"
fi
echo "PostgreSQL on 127.0.0.1:$PORT, database velberel loaded"
