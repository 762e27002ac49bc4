#!/usr/bin/env bash
# Starts the site: fastcgi-mono-server4 with the application, nginx in front of it. Prints the sign-in URL.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
. ./settings.sh
mkdir -p "$RUN_DIR"
export MONO_IOMAP=all
sed -e "s|@SITE_HOST@|$SITE_HOST|g; s|@SITE_PORT@|$SITE_PORT|g; s|@FASTCGI_PORT@|$FASTCGI_PORT|g; s|@RUN_DIR@|$RUN_DIR|g; s|@ROOT@|$ROOT|g" \
    nginx.conf > "$RUN_DIR/nginx.conf"
nohup fastcgi-mono-server4 /applications=/CAPWebSite:"$ROOT/src" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" \
    > "$RUN_DIR/fastcgi.log" 2>&1 &
echo $! > "$RUN_DIR/fastcgi.pid"
nginx -c "$RUN_DIR/nginx.conf"
for i in $(seq 1 60); do
    curl -sf -o /dev/null "http://$SITE_HOST:$SITE_PORT/CAPWebSite/Default.aspx" && break
    sleep 1
done
echo "Sign in at http://$SITE_HOST:$SITE_PORT/CAPWebSite/Default.aspx"
