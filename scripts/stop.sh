#!/usr/bin/env bash
# Stops what scripts/start.sh started.
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/run
[ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null
[ -f "$RUN/fastcgi.pid" ] && kill -- -"$(cat "$RUN/fastcgi.pid")" 2>/dev/null
[ -f "$RUN/pg/PG_VERSION" ] && su postgres -c "/usr/lib/postgresql/15/bin/pg_ctl -D $RUN/pg -m fast stop" > /dev/null 2>&1
rm -f "$RUN/nginx.pid" "$RUN/fastcgi.pid"
exit 0
