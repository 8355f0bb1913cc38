#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:8080/: the project's own PostgreSQL cluster (port 5433),
# Mono's FastCGI server (127.0.0.1:9000) and nginx. Everything lives in run/ (git-ignored).
# --fresh drops the database and loads db/schema.sql anew. Build first: dotnet build Web.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/run
PG=/usr/lib/postgresql/15/bin
mkdir -p "$RUN"
chmod 755 "$RUN"

if [ ! -f "$RUN/pg/PG_VERSION" ]; then
  mkdir -p "$RUN/pg" && chown postgres "$RUN/pg"
  su postgres -c "$PG/initdb -D $RUN/pg -U postgres --auth=trust -E UTF8" > "$RUN/initdb.log"
fi
su postgres -c "$PG/pg_ctl -D $RUN/pg -o '-p 5433 -k $RUN/pg -c listen_addresses=127.0.0.1' -l $RUN/pg/log -w start" > /dev/null

export PGOPTIONS="-c client_min_messages=warning"
psql_() { psql -h 127.0.0.1 -p 5433 -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
if [ "${1:-}" = "--fresh" ]; then
  psql_ -c "drop database if exists property"
fi
if ! psql_ -tAc "select 1 from pg_database where datname='property'" | grep -q 1; then
  psql_ -c "create database property"
  psql_ -d property -f "$ROOT/db/schema.sql" > /dev/null
fi

LANG=C.UTF-8 LC_ALL=C.UTF-8 setsid fastcgi-mono-server4 /applications=/:"$ROOT/Web" /socket=tcp:127.0.0.1:9000 \
  > "$RUN/fastcgi.log" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi.pid"

mkdir -p "$RUN/nginx" && chmod 777 "$RUN/nginx"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fcgi;
  proxy_temp_path $RUN/nginx/proxy; uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/Web;
    location / {
      index Default.aspx;
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf"

for i in $(seq 1 120); do
  if curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/Login.aspx | grep -q 200; then
    echo "Site: http://127.0.0.1:8080/  (sign in as admin / admin123)"
    exit 0
  fi
  sleep 1
done
echo "The site did not answer; see $RUN/fastcgi.log and $RUN/nginx-error.log" >&2
exit 1
