#!/usr/bin/env bash
# Starts EApp on this machine: builds the site, then runs the API and PDF stand-in
# (stubs/api_stub.py), an SMTP receiver on 127.0.0.1:2525 that prints each mail it gets,
# fastcgi-mono-server4 serving 002_EAppWeb/src, and nginx (deploy/nginx.conf) on
# http://127.0.0.1:8080/. Ctrl-C stops them all.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
mkdir -p .run

dotnet build 002_EAppWeb/src/EApp.Web.csproj

pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait' EXIT
python3 stubs/api_stub.py &
pids+=($!)
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 &
pids+=($!)
fastcgi-mono-server4 /applications=/:"$root/002_EAppWeb/src" /socket=tcp:127.0.0.1:9000 &
pids+=($!)
nginx -p "$root/" -c deploy/nginx.conf -e .run/nginx-error.log &
pids+=($!)

echo "EApp is on http://127.0.0.1:8080/ (Ctrl-C stops it)"
wait -n
