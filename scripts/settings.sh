# Ports and paths of a local run; each may be set in the environment instead.
: "${SITE_PORT:=8080}"        # nginx, the site's address
: "${FASTCGI_PORT:=9000}"     # fastcgi-mono-server4 behind nginx
: "${PG_PORT:=5433}"          # PostgreSQL used by the SQL Server stand-in
: "${TDS_PORT:=14330}"        # SQL Server stand-in (stubs/SqlServer)
: "${PAY_PORT:=$((SITE_PORT + 10000))}"  # payment gateway stand-in (stubs/PaymentGateway)
: "${FORUM_PORT:=$((SITE_PORT + 20000))}"  # forum stand-in (stubs/Forum)
: "${RUN_DIR:=/tmp/dralevia-run}"
export SITE_PORT FASTCGI_PORT PG_PORT TDS_PORT PAY_PORT FORUM_PORT RUN_DIR
export SITE_URL="http://127.0.0.1:$SITE_PORT"
export PAY_URL="http://127.0.0.1:$PAY_PORT"
