#!/usr/bin/env bash
# Installs PostgreSQL where it is missing, starts it, creates the role and the database of
# appsettings.json and loads db/schema.sql (which may run again on a loaded database).
set -euo pipefail
cd "$(dirname "$0")/.."

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main
pg_ctlcluster "$version" main status >/dev/null || pg_ctlcluster "$version" main start

as_postgres() { runuser -u postgres -- "$@"; }
as_postgres psql -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'monitoring'" | grep -q 1 \
    || as_postgres psql -c "CREATE ROLE monitoring LOGIN PASSWORD 'monitoring'"
as_postgres psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'monitoring_station'" | grep -q 1 \
    || as_postgres createdb -O monitoring monitoring_station
PGPASSWORD=monitoring PGOPTIONS="--client-min-messages=warning" psql -h 127.0.0.1 -U monitoring -d monitoring_station -v ON_ERROR_STOP=1 -q -f db/schema.sql
