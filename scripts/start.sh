#!/bin/bash
# Installs what is missing, builds, and leaves the site running.
set -e
. "$(dirname "$0")/common.sh"
install_missing
write_config
build
stop_all
start_postgres
start_sqlserver
start_gateway
start_forum
start_site
echo "Site: $SITE_URL/"
echo "Stop: bash -c '. $ROOT/scripts/common.sh; stop_all'"
