#!/usr/bin/env bash
# Stops what start.sh started.
cd "$(dirname "$0")"
. ./settings.sh
[ -f "$RUN_DIR/nginx.pid" ] && kill "$(cat "$RUN_DIR/nginx.pid")" 2>/dev/null
[ -f "$RUN_DIR/fastcgi.pid" ] && kill "$(cat "$RUN_DIR/fastcgi.pid")" 2>/dev/null
[ -f "$RUN_DIR/sqlserver.pid" ] && kill "$(cat "$RUN_DIR/sqlserver.pid")" 2>/dev/null
if [ -f "$RUN_DIR/mariadb.pid" ]; then
    kill "$(cat "$RUN_DIR/mariadb.pid")" 2>/dev/null
    while [ -f "$RUN_DIR/mariadb.pid" ]; do sleep 0.2; done
fi
rm -f "$RUN_DIR/nginx.pid" "$RUN_DIR/fastcgi.pid" "$RUN_DIR/sqlserver.pid"
true
