#!/usr/bin/env bash
# Starts the tray program (009 CalmeVik.exe) under Xvfb: builds and assembles the install folder run/site/
# (scripts/assemble.sh), starts the SQL Server stand-in (catalogs seeded from scripts/seed/*.sql; when
# scripts/start-site.sh's stand-in already listens on SQL_PORT, the tray program shares it, as it shares the
# SQL Server with the site on Windows) and the registration stand-in, points the tray program at them, and
# runs it from run/site/ with MONO_IOMAP=all and the getmac stand-in on PATH. It stays in the foreground;
# Ctrl-C (or the tray menu's 退出) stops it and what it started. State (pids, logs, catalogs) goes to run/tray/.
# Ports and display: SQL_PORT (14330), REG_PORT (8093), TRAY_DISPLAY (:99).
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$(pwd)
SITE=$ROOT/run/site
STATE=$ROOT/run/tray
SQL_PORT=${SQL_PORT:-14330}
REG_PORT=${REG_PORT:-8093}
export DISPLAY=${TRAY_DISPLAY:-:99} MONO_IOMAP=all PATH="$ROOT/stubs/getmac:$PATH"

scripts/assemble.sh
dotnet build stubs/sqlserver/SqlServerStandIn.csproj -nologo -v q
dotnet build stubs/registration/RegistrationStandIn.csproj -nologo -v q
rm -rf "$STATE"
mkdir -p "$STATE"

pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
# start <name> <command...>: runs it in the background, logs to run/tray/<name>.log
start() {
    local name=$1; shift
    "$@" > "$STATE/$name.log" 2>&1 &
    pids+=($!)
    echo $! > "$STATE/$name.pid"
}
wait_for() {
    for _ in $(seq 60); do grep -q "$2" "$STATE/$1.log" && return 0; sleep 0.5; done
    echo "$1 did not start:" >&2; cat "$STATE/$1.log" >&2; exit 1
}

if ! (exec 3<>"/dev/tcp/127.0.0.1/$SQL_PORT") 2>/dev/null; then
    mkdir -p "$STATE/sqldata"
    cp scripts/seed/*.sql "$STATE/sqldata/"
    start sqlserver mono stubs/sqlserver/bin/Debug/net48/SqlServerStandIn.exe "$SQL_PORT" "$STATE/sqldata"
    wait_for sqlserver listening
fi
start registration mono stubs/registration/bin/Debug/net48/RegistrationStandIn.exe "$REG_PORT"
wait_for registration listening
start xvfb Xvfb "$DISPLAY" -screen 0 1024x768x24 -nolisten tcp
sleep 1

# The tray program's settings: the registration server, and on a first start the SQL Server stand-in
# (plain text, which the program takes as is and stores encrypted once "下一步" saves it).
sed -i -E "s|(<add key=\"RegisterServer\" value=\")[^\"]*|\1127.0.0.1:$REG_PORT|" "$SITE/CalmeVik.exe.config"
if [ ! -f "$SITE/SystemConfig/DataCfgXml.DB" ]; then
    sed -e "s|<ServerIp></ServerIp>|<ServerIp>127.0.0.1,$SQL_PORT</ServerIp>|" -e 's|<SqlUser></SqlUser>|<SqlUser>sa</SqlUser>|' \
        -e 's|<SqlPwd></SqlPwd>|<SqlPwd>sa</SqlPwd>|' "$SITE/SystemConfig/DataCfgXml_Space.DB" > "$SITE/SystemConfig/DataCfgXml.DB"
fi

echo "tray program on display $DISPLAY (SQL Server stand-in 127.0.0.1,$SQL_PORT; logs in run/tray/)"
cd "$SITE"
mono CalmeVik.exe > "$STATE/tray.log" 2>&1
