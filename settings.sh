# Ports and folders of the local site; every address is on this machine.
SITE_HOST=${SITE_HOST:-127.0.0.1}
SITE_PORT=${SITE_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9001}
RUN_DIR=${RUN_DIR:-/tmp/cap-academics}
