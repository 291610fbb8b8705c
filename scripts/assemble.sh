#!/usr/bin/env bash
# Builds the solution and assembles the install folder run/site/:
# the web site root (Global.asax, AndroidWebSevice.asmx, Web.config, Views/, bin/ with all dlls)
# and SystemConfig/Web_Space.config, the template that the tray program copies to Web.config;
# and the tray program beside it.
set -euo pipefail
cd "$(dirname "$0")/.."
SITE=run/site
dotnet build Backend.sln -nologo -v q
mkdir -p "$SITE/bin" "$SITE/SystemConfig"
# Web site
cp 006_EVTAVIA/Global.asax 006_EVTAVIA/AndroidWebSevice.asmx "$SITE/"
cp -r 006_EVTAVIA/Views "$SITE/"
cp -r 006_EVTAVIA/bin/. "$SITE/bin/"
cp 006_EVTAVIA/Web.config "$SITE/SystemConfig/Web_Space.config"
# Tray program (009) beside the site root: CalmeVik.exe with its dlls and SystemConfig/DataCfgXml_Space.DB,
# the 7z.exe stand-in it runs from here, and SystemConfig/AppDataModel.DB built from its .sql.
dotnet build stubs/7z/SevenZip.csproj -nologo -v q
cp -r 009_CalmeVik/bin/Debug/net48/. "$SITE/"
cp stubs/7z/bin/Debug/net48/7z.exe "$SITE/"
rm -f "$SITE/SystemConfig/AppDataModel.DB"
sqlite3 "$SITE/SystemConfig/AppDataModel.DB" < 009_CalmeVik/SystemConfig/AppDataModel.sql
# As the tray program does at start: Web.config comes from the template when it is absent.
[ -f "$SITE/Web.config" ] || cp "$SITE/SystemConfig/Web_Space.config" "$SITE/Web.config"
echo "assembled $SITE"
