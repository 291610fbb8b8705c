#!/usr/bin/env bash
# Starts the web site on 127.0.0.1: assembles run/site/, starts the SQL Server stand-in with the
# seeded catalogs (scripts/seed/*.sql) and the geocoding stand-in, then fastcgi-mono-server4 behind
# nginx, and prints the site's address. State (pids, logs, catalogs) goes to run/state/.
# Ports: SITE_PORT (8080), FCGI_PORT (9001), SQL_PORT (14330), GEO_PORT (8091).
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$(pwd)
SITE=$ROOT/run/site
STATE=$ROOT/run/state
SITE_PORT=${SITE_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9001}
SQL_PORT=${SQL_PORT:-14330}
GEO_PORT=${GEO_PORT:-8091}
export MONO_IOMAP=all

scripts/stop.sh >/dev/null 2>&1 || true
scripts/assemble.sh
dotnet build stubs/sqlserver/SqlServerStandIn.csproj -nologo -v q
dotnet build stubs/geocoding/GeocodingStandIn.csproj -nologo -v q
rm -rf "$STATE"
mkdir -p "$STATE/sqldata" "$STATE/nginx"
cp scripts/seed/*.sql "$STATE/sqldata/"

# start <name> <command...>: runs it in the background, logs to run/state/<name>.log, pid in <name>.pid
start() {
    local name=$1; shift
    nohup "$@" > "$STATE/$name.log" 2>&1 &
    echo $! > "$STATE/$name.pid"
}
# wait_for <name> <text>: waits until the log holds the text
wait_for() {
    for _ in $(seq 60); do grep -q "$2" "$STATE/$1.log" && return 0; sleep 0.5; done
    echo "$1 did not start:" >&2; cat "$STATE/$1.log" >&2; exit 1
}

start sqlserver mono stubs/sqlserver/bin/Debug/net48/SqlServerStandIn.exe "$SQL_PORT" "$STATE/sqldata"
wait_for sqlserver listening
start geocoding mono stubs/geocoding/bin/Debug/net48/GeocodingStandIn.exe "$GEO_PORT"
wait_for geocoding listening

# The site's settings: the server connection (plain text is taken as is), the phone databases' folder
# as the tray program's SetWebConfig writes it ("Data Source=<folder>\DB\") and the geocoder address.
sed -i -E "s|(<add key=\"ConnectionString\" value=\")[^\"]*|\1server=127.0.0.1,$SQL_PORT;uid=sa;pwd=sa|" "$SITE/Web.config"
sed -i -E "s|(<add key=\"SqliteFileData\" value=\")[^\"]*|\1Data Source=$SITE/\\\\DB\\\\|" "$SITE/Web.config"
mkdir -p "$SITE/DB"
grep -q 'key="GeocoderUrl"' "$SITE/Web.config" || sed -i -E 's|^(\s*)(<add key="RALMEVELVersion".*)$|\1\2\n\1<add key="GeocoderUrl" value="" />|' "$SITE/Web.config"
sed -i -E "s|(<add key=\"GeocoderUrl\" value=\")[^\"]*|\1http://127.0.0.1:$GEO_PORT/geocoder/v2/|" "$SITE/Web.config"

start fastcgi fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:"$FCGI_PORT"
cat > "$STATE/nginx/nginx.conf" <<CONF
daemon off;
pid $STATE/nginx/nginx.pid;
error_log $STATE/nginx/error.log;
events { worker_connections 64; }
http {
    access_log $STATE/nginx/access.log;
    client_body_temp_path $STATE/nginx/body;
    fastcgi_temp_path $STATE/nginx/fastcgi;
    proxy_temp_path $STATE/nginx/proxy;
    uwsgi_temp_path $STATE/nginx/uwsgi;
    scgi_temp_path $STATE/nginx/scgi;
    client_max_body_size 100m;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $SITE;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
start nginx nginx -c "$STATE/nginx/nginx.conf"

# The first request compiles the site; wait for the login page.
for _ in $(seq 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$SITE_PORT/Login/Default" && break
    sleep 1
done
curl -sf -o /dev/null "http://127.0.0.1:$SITE_PORT/Login/Default" || { echo "the site does not answer; see $STATE/*.log" >&2; exit 1; }
echo "Site: http://127.0.0.1:$SITE_PORT/"
