#!/usr/bin/env bash
# Stand-in portal site: creates the database afresh, lays out the site under build/site, serves it
# with fastcgi-mono-server4 behind nginx on 127.0.0.1, and runs the tests.
#   bash stubs/site.sh start   serves http://127.0.0.1:$SITE_PORT/Default.aspx until stopped
#   bash stubs/site.sh test    the same in the background, then dotnet test tests, then stops
# Settings: SITE_PORT (8080), FASTCGI_PORT (9000).
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
export SITE_PORT=${SITE_PORT:-8080} FASTCGI_PORT=${FASTCGI_PORT:-9000}
export SITE_URL=http://127.0.0.1:$SITE_PORT

database() {
    PGOPTIONS=--client-min-messages=warning runuser -u postgres -- psql -q -o /dev/null -v ON_ERROR_STOP=1 <<'SQL'
drop database if exists obdanor;
do $$ begin if not exists (select from pg_roles where rolname = 'obdanor') then
    create role obdanor login password 'obdanor'; end if; end $$;
create database obdanor owner obdanor;
SQL
    for f in stubs/Website/Host.sql Obdanor.Modules.EvmeNix/src/Install.sql Obdanor.Slider/src/Install.sql; do
        PGPASSWORD=obdanor psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U obdanor -d obdanor -f "$f"
    done
}

layout() {
    site=$root/build/site
    rm -rf "$site" && mkdir -p "$site/bin" "$site/js" "$site/DesktopModules"
    cp stubs/Website/Default.aspx stubs/Website/web.config "$site/"
    cp -r stubs/Website/controls "$site/"
    cp Obdanor.Modules.EvmeNix/bin/Debug/net48/*.dll Obdanor.Slider/bin/Debug/net48/Obdanor.Slider.dll "$site/bin/"
    cp -r Obdanor.Modules.EvmeNix "$site/DesktopModules/EvmeNix"
    cp -r Obdanor.Slider "$site/DesktopModules/Slider"
    rm -rf "$site"/DesktopModules/*/bin "$site"/DesktopModules/*/obj
    mkdir -p "$site/DesktopModules/Slider/Images"
    if [ -d stubs/scripts ]; then cp -r stubs/scripts/. "$site/DesktopModules/Slider/src/"; fi
    [ -f build/node_modules/jquery/dist/jquery.min.js ] || npm install --silent --no-save --prefix build jquery@3.7.1
    cp build/node_modules/jquery/dist/jquery.min.js "$site/js/"
}

serve() {
    cat > build/nginx.conf <<CONF
pid $root/build/nginx.pid;
error_log $root/build/nginx-error.log;
events {}
http {
    access_log off;
    client_max_body_size 20m;
    client_body_temp_path $root/build/nginx-body;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
    MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:"$FASTCGI_PORT" \
        > build/fastcgi.log 2>&1 &
    pids=$!
    nginx -c "$root/build/nginx.conf" -g 'daemon off;' &
    pids="$pids $!"
    trap 'kill $pids 2>/dev/null || true' EXIT
    for _ in $(seq 120); do
        curl -sf -o /dev/null "$SITE_URL/Default.aspx?tabid=1" && return 0
        sleep 1
    done
    echo "site did not start; see build/fastcgi.log" >&2
    return 1
}

case "${1:-}" in
    start|test)
        dotnet build
        database
        layout
        serve
        if [ "$1" = start ]; then
            echo "serving $SITE_URL/Default.aspx?tabid=1; Ctrl+C stops"
            wait
        else
            dotnet test tests --no-build
        fi
        ;;
    *) echo "usage: $0 start|test" >&2; exit 2 ;;
esac
