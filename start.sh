#!/usr/bin/env bash
# Starts the site: MariaDB (made and loaded from db/ on first start), the SQL Server stand-in,
# fastcgi-mono-server4 with the application and nginx in front of it. Prints the sign-in URL.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
. ./settings.sh
mkdir -p "$RUN_DIR" src/TempPhotos src/EP src/LeaveAttachments src/Academics/Assignments src/Academics/Responses src/resources src/ProjectAbstracts
export MONO_IOMAP=all
DATA="$RUN_DIR/mariadb"
MYSQL="mariadb --no-defaults --socket=$RUN_DIR/mariadb.sock -uroot"
FIRST=
if [ ! -d "$DATA/mysql" ]; then
    mariadb-install-db --no-defaults --datadir="$DATA" --user=root --lower-case-table-names=1 \
        --auth-root-authentication-method=socket > "$RUN_DIR/mariadb-install.log" 2>&1
    FIRST=1
fi
nohup mariadbd --no-defaults --datadir="$DATA" --user=root --bind-address=127.0.0.1 --port="$DB_PORT" \
    --socket="$RUN_DIR/mariadb.sock" --pid-file="$RUN_DIR/mariadb.pid" --lower-case-table-names=1 \
    --skip-log-bin --skip-name-resolve > "$RUN_DIR/mariadb.log" 2>&1 &
for i in $(seq 1 60); do $MYSQL -e "select 1" > /dev/null 2>&1 && break; sleep 1; done
if [ -n "$FIRST" ]; then
    $MYSQL -e "CREATE DATABASE CAP; CREATE USER 'cap'@'%' IDENTIFIED BY 'cap'; GRANT ALL ON CAP.* TO 'cap'@'%';"
    for f in db/schema.sql $(ls db/*.sql | grep -v db/schema.sql); do $MYSQL CAP < "$f"; done
fi
nohup dotnet stubs/SqlServer/bin/out/SqlServer.dll "$TDS_PORT" 127.0.0.1 "$DB_PORT" > "$RUN_DIR/sqlserver.log" 2>&1 &
echo $! > "$RUN_DIR/sqlserver.pid"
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
