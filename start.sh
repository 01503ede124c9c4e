#!/usr/bin/env bash
# Serves web/ at http://127.0.0.1:8080/Reports/SimpleReport.aspx: fastcgi-mono-server4 on
# 127.0.0.1:9000 behind nginx on 127.0.0.1:8080, both in the foreground. When either ends, or on
# Ctrl+C, both stop. Build first (see README.md).
set -u
root=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$root/obj/nginx"
fastcgi-mono-server4 /applications=/Reports:"$root/web" /socket=tcp:127.0.0.1:9000 &
mono=$!
nginx -p "$root/" -c "$root/nginx.conf" -e stderr -g 'daemon off;' &
web=$!
trap 'kill $mono $web 2>/dev/null' EXIT
trap 'exit 130' INT TERM
wait -n
