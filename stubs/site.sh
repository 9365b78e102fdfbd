#!/usr/bin/env bash
# Stand-in portal site: creates the database, lays out and serves the site, runs the tests.
#   bash stubs/site.sh start   builds, serves http://127.0.0.1:$SITE_PORT/Default.aspx until stopped
#   bash stubs/site.sh test    the same in the background, then dotnet test tests
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD

database() {
    PGOPTIONS=--client-min-messages=warning runuser -u postgres -- psql -q -o /dev/null -v ON_ERROR_STOP=1 <<'SQL'
drop database if exists obdanor;
do $$ begin if not exists (select from pg_roles where rolname = 'obdanor') then
    create role obdanor login password 'obdanor'; end if; end $$;
create database obdanor owner obdanor;
SQL
    for f in stubs/Website/Host.sql 001_ObdanorModulesEvmeNix/src/Install.sql 002_ObdanorSlider/src/Install.sql; do
        PGPASSWORD=obdanor psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U obdanor -d obdanor -f "$f"
    done
}

case "${1:-}" in
    test)
        dotnet build
        database
        dotnet test tests --no-build
        ;;
    *) echo "usage: $0 start|test" >&2; exit 2 ;;
esac
