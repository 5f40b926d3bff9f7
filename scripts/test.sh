#!/bin/bash
# Installs what is missing, builds, starts everything, runs every test and stops what it started.
set -e
. "$(dirname "$0")/common.sh"
install_missing
write_config
build
stop_all
trap stop_all EXIT
start_postgres
start_sqlserver
start_gateway
start_forum
start_site
cd "$ROOT" && dotnet test tests/DRALEVIA.Tests/DRALEVIA.Tests.csproj -nologo -v q --logger "console;verbosity=normal"
