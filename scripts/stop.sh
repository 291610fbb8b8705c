#!/usr/bin/env bash
# Stops what scripts/start-site.sh started (the pids it wrote under run/state/).
cd "$(dirname "$0")/.."
for pidfile in run/state/*.pid; do
    [ -f "$pidfile" ] || continue
    kill "$(cat "$pidfile")" 2>/dev/null && echo "stopped $(basename "$pidfile" .pid)"
    rm -f "$pidfile"
done
