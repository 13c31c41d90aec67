#!/bin/bash
# Installs what a fresh Debian machine lacks, starts PostgreSQL and creates the role, the
# databases and their schema. Safe to run again. Database suffixes: the arguments, else demo and test.
set -e
cd "$(dirname "$0")/.."

PACKAGES="mono-complete xvfb xauth postgresql ca-certificates-mono socat"
missing=""
for p in $PACKAGES; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

cluster=$(pg_lsclusters -h | head -1)
version=$(echo "$cluster" | awk '{print $1}')
name=$(echo "$cluster" | awk '{print $2}')
pg_ctlcluster "$version" "$name" start >/dev/null 2>&1 || true
until pg_isready -q -h localhost; do sleep 1; done

export PGOPTIONS="-c client_min_messages=warning"
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_admin "-d postgres" <<'SQL'
DO $$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'varicouser') THEN
        CREATE ROLE varicouser LOGIN PASSWORD 'DB_PASSWORD_PLACEHOLDER';
    END IF;
END $$;
SQL

create_db() {
    if [ -z "$(psql_admin "-d postgres -tAc \"SELECT 1 FROM pg_database WHERE datname = '$1'\"")" ]; then
        psql_admin "-d postgres -c 'CREATE DATABASE $1 OWNER varicouser'"
    fi
    db=$1
    shift
    for f in "$@"; do
        su postgres -c "psql -v ON_ERROR_STOP=1 -q -d $db" < "$f"
    done
    psql_admin "-d $db -c 'GRANT ALL ON ALL TABLES IN SCHEMA public TO varicouser; GRANT ALL ON ALL SEQUENCES IN SCHEMA public TO varicouser'"
}

create_db valdaza_o__ Postgresql.FileBrowser.Common/sql/inst.sql
for suffix in ${@:-demo test}; do
    create_db "valdaza_o_$suffix" Postgresql.FileBrowser.Common/sql/files.sql SQLNotify.App/sql/reports.sql
done

bash scripts/smtp.sh
