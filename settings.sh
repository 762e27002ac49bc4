# Ports and folders of the local site; every address is on this machine.
# TDS_PORT is also the port in src/web.config's connection string.
SITE_HOST=${SITE_HOST:-127.0.0.1}
SITE_PORT=${SITE_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9001}
TDS_PORT=${TDS_PORT:-1433}
DB_PORT=${DB_PORT:-3307}
RUN_DIR=${RUN_DIR:-/tmp/cap-academics}
