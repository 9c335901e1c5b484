#!/bin/bash
# Stand-in for SQL Server: starts PostgreSQL and the TDS stand-in over it (port $PORT, default 14330), then loads
# the integration's schema into SMIntegration and the Logo seed into LOGODB, both anew. Run as root: bash stubs/sqlserver/start.sh
set -e
cd "$(dirname "$0")/../.."
PORT=${PORT:-14330}
EXE=stubs/sqlserver/bin/Debug/SqlServerStub.exe
for v in /etc/postgresql/*/; do pg_ctlcluster "$(basename "$v")" main start 2>/dev/null || true; done
pg() { (cd /tmp && runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qAt "$@"); }
[ "$(pg -c "SELECT 1 FROM pg_roles WHERE rolname='smstub'")" = 1 ] || pg -c "CREATE ROLE smstub LOGIN PASSWORD 'smstub'"
[ "$(pg -c "SELECT 1 FROM pg_database WHERE datname='smintegration'")" = 1 ] ||
  pg -c "CREATE DATABASE smintegration OWNER smstub ENCODING 'UTF8' TEMPLATE template0"
pg -d smintegration -c "SET client_min_messages = warning; DROP SCHEMA IF EXISTS smintegration, logodb CASCADE"
[ -f $EXE ] || dotnet build stubs/sqlserver/SqlServerStub.csproj -c Debug -v q
(exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null || nohup mono $EXE --port "$PORT" > /tmp/sqlserverstub.log 2>&1 &
for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.2; done
[ ! -f IntegrationLib/sql/SMIntegration.sql ] || mono $EXE --port "$PORT" --load SMIntegration IntegrationLib/sql/SMIntegration.sql
mono $EXE --port "$PORT" --load LOGODB stubs/logo/LogoSeed.sql
