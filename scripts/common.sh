# Shared steps of start.sh and test.sh: install, build, start and stop the site.
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
. "$ROOT/scripts/settings.sh"
export MONO_IOMAP=all
# Uri.TryCreate(..., RelativeOrAbsolute) reads "/news/index.aspx" as relative, as .NET does (not as a file path)
export MONO_URI_DOTNETRELATIVEORABSOLUTE=true

install_missing() {
  local need=()
  command -v mono >/dev/null && command -v mcs >/dev/null || need+=(mono-complete)
  command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
  command -v nginx >/dev/null || need+=(nginx-light)
  ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1 || need+=(postgresql)
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
  fi
}

# The database address for the site (Web.config) and the tests (copied next to them by the build),
# and the site's own address in its settings (the code builds links and checks referrers with it).
write_config() {
  sed -i "s#<WebDomain>.*</WebDomain>#<WebDomain>$SITE_URL/</WebDomain>#" "$ROOT/007_Web/config/webinfo.config"
  sed -i "s#<BBSURL>.*</BBSURL>#<BBSURL>http://127.0.0.1:$FORUM_PORT</BBSURL>#" "$ROOT/007_Web/config/config.config"
  cat > "$ROOT/007_Web/connectionStrings.config" <<EOF
<connectionStrings>
  <add name="ConnectionString" connectionString="Data Source=127.0.0.1,$TDS_PORT;Initial Catalog=dralevia;User ID=sa;Password=dralevia;Pooling=false" />
</connectionStrings>
EOF
}

build() {
  (cd "$ROOT" && dotnet build DRALEVIA.sln -nologo -v q -clp:ErrorsOnly)
}

start_postgres() {
  local bin; bin=$(ls -d /usr/lib/postgresql/*/bin | tail -1)
  mkdir -p "$RUN_DIR"; chmod 777 "$RUN_DIR"
  rm -rf "$RUN_DIR/pg"; mkdir -p "$RUN_DIR/pg"; chown postgres "$RUN_DIR/pg"
  su postgres -s /bin/sh -c "$bin/initdb -D $RUN_DIR/pg -U postgres -A trust -E UTF8 >/dev/null"
  su postgres -s /bin/sh -c "$bin/pg_ctl -D $RUN_DIR/pg -o '-p $PG_PORT -k $RUN_DIR -c listen_addresses=127.0.0.1' -l $RUN_DIR/pg.log -w start >/dev/null"
}

# The SQL Server stand-in (stubs/SqlServer) on TDS_PORT over the PostgreSQL on PG_PORT; it creates the
# database afresh and loads 005_DRALEVIASQLServer/sql/*.sql before it listens.
start_sqlserver() {
  local dir="$ROOT/stubs/SqlServer"
  dotnet build "$dir/SqlServer.csproj" -nologo -v q -clp:ErrorsOnly >/dev/null || return 1
  nohup dotnet "$dir/bin/Debug/net10.0/SqlServer.dll" --port "$TDS_PORT" --database dralevia \
    --pg "Host=127.0.0.1;Port=$PG_PORT;Username=postgres" --schema "$ROOT/005_DRALEVIASQLServer/sql" \
    > "$RUN_DIR/sqlserver.log" 2>&1 &
  echo $! > "$RUN_DIR/sqlserver.pid"
  for i in $(seq 1 120); do
    grep -q "listening" "$RUN_DIR/sqlserver.log" && return 0
    kill -0 "$(cat "$RUN_DIR/sqlserver.pid")" 2>/dev/null || break
    sleep 0.5
  done
  cat "$RUN_DIR/sqlserver.log" >&2
  return 1
}

# The payment gateway stand-in (stubs/PaymentGateway) on PAY_PORT; the gateways in payment.config are off until a
# test switches one on and points it there.
start_gateway() {
  mkdir -p "$RUN_DIR"
  nohup python3 "$ROOT/stubs/PaymentGateway/gateway.py" --port "$PAY_PORT" --config "$ROOT/007_Web/config/payment.config" \
    > "$RUN_DIR/gateway.log" 2>&1 &
  echo $! > "$RUN_DIR/gateway.pid"
  for i in $(seq 1 20); do grep -q listening "$RUN_DIR/gateway.log" && return 0; sleep 0.5; done
  cat "$RUN_DIR/gateway.log" >&2
  return 1
}

# The forum stand-in (stubs/Forum) on FORUM_PORT, the BBSURL of config.config (forum integration is off there).
start_forum() {
  mkdir -p "$RUN_DIR"
  nohup python3 "$ROOT/stubs/Forum/forum.py" --port "$FORUM_PORT" > "$RUN_DIR/forum.log" 2>&1 &
  echo $! > "$RUN_DIR/forum.pid"
  for i in $(seq 1 20); do grep -q listening "$RUN_DIR/forum.log" && return 0; sleep 0.5; done
  cat "$RUN_DIR/forum.log" >&2
  return 1
}

start_site() {
  mkdir -p "$RUN_DIR"
  sed -e "s#@SITE_PORT@#$SITE_PORT#g" -e "s#@FASTCGI_PORT@#$FASTCGI_PORT#g" -e "s#@ROOT@#$ROOT/007_Web#g" -e "s#@RUN_DIR@#$RUN_DIR#g" \
    "$ROOT/scripts/nginx.conf" > "$RUN_DIR/nginx.conf"
  (cd "$ROOT/007_Web" || exit; nohup fastcgi-mono-server4 /applications=/:"$ROOT/007_Web" \
     /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN_DIR/fastcgi.log" 2>&1 & echo $! > "$RUN_DIR/fastcgi.pid")
  nginx -c "$RUN_DIR/nginx.conf"
  for i in $(seq 1 60); do
    curl -s -o /dev/null "$SITE_URL/index.aspx" && grep -q . "$RUN_DIR/nginx.pid" 2>/dev/null && break
    sleep 1
  done
}

stop_all() {
  [ -f "$RUN_DIR/nginx.pid" ] && nginx -c "$RUN_DIR/nginx.conf" -s stop 2>/dev/null || true
  [ -f "$RUN_DIR/fastcgi.pid" ] && kill "$(cat "$RUN_DIR/fastcgi.pid")" 2>/dev/null || true
  [ -f "$RUN_DIR/sqlserver.pid" ] && kill "$(cat "$RUN_DIR/sqlserver.pid")" 2>/dev/null || true
  [ -f "$RUN_DIR/gateway.pid" ] && kill "$(cat "$RUN_DIR/gateway.pid")" 2>/dev/null || true
  [ -f "$RUN_DIR/forum.pid" ] && kill "$(cat "$RUN_DIR/forum.pid")" 2>/dev/null || true
  local bin; bin=$(ls -d /usr/lib/postgresql/*/bin 2>/dev/null | tail -1)
  [ -d "$RUN_DIR/pg" ] && su postgres -s /bin/sh -c "$bin/pg_ctl -D $RUN_DIR/pg -m fast stop >/dev/null" 2>/dev/null || true
  rm -f "$RUN_DIR"/*.pid
  return 0
}
