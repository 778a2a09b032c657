#!/bin/bash
# Installs what is missing, builds, creates and seeds the database and serves the site on 127.0.0.1:8080.
# "./run.sh test" does the same, then runs the tests against the started site.
set -e
cd "$(dirname "$0")"

for tool in mcs fastcgi-mono-server4 nginx pg_ctlcluster curl; do
    command -v "$tool" > /dev/null || missing=yes
done
if [ "$missing" = yes ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mono-fastcgi-server4 nginx-light postgresql curl
fi
dotnet build TRSReport.csproj

pg_ctlcluster 15 main start || true
su postgres -c psql <<'SQL'
SELECT 'CREATE ROLE trs LOGIN PASSWORD ''trs''' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'trs') \gexec
DROP DATABASE IF EXISTS trs WITH (FORCE);
CREATE DATABASE trs OWNER trs;
SQL
PGPASSWORD=trs psql -q -h 127.0.0.1 -U trs -d trs -v ON_ERROR_STOP=1 -f db/schema.sql -f db/seed.sql

pkill -f fastcgi-mono-server4 || true
nginx -c "$PWD/conf/nginx.conf" -s stop 2> /dev/null || true
sleep 1
mkdir -p /tmp/trs-mail
MONO_IOMAP=all setsid nohup fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 > /tmp/trs-fastcgi.log 2>&1 < /dev/null &
nginx -c "$PWD/conf/nginx.conf"
for i in $(seq 120); do
    curl -sf -o /dev/null "http://127.0.0.1:8080/IPO/frmTRSReport.aspx?user=C001&group=G01" && break
    sleep 1
done
echo "Serving http://127.0.0.1:8080/IPO/frmTRSReport.aspx?user=ADMIN&group=G01&role=admin (admin)"
echo "    and http://127.0.0.1:8080/IPO/frmTRSReport.aspx?user=C001&group=G01 (client)"

if [ "$1" = test ]; then
    dotnet test tests
fi
