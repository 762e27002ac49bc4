#!/usr/bin/env bash
# Installs the Debian packages the site needs (Mono, its FastCGI host, nginx, MariaDB) and the tests need (poppler-utils reads PDFs).
set -euo pipefail
apt-get update -q
DEBIAN_FRONTEND=noninteractive apt-get install -y -q --no-install-recommends \
    mono-devel mono-fastcgi-server4 nginx-light mariadb-server poppler-utils
