#!/usr/bin/env bash
# 启动 PostgreSQL，重建数据库 wms（用户 wms，建表 src/Schema.sql），启动 SQL Server 替身 stubs/tds.py，
# 然后运行参数中的命令，结束后停止替身。用法：stubs/run.sh 命令 [参数...]
set -euo pipefail
cd "$(dirname "$0")/.."
service postgresql start >/dev/null
psql="runuser -u postgres -- env PGOPTIONS=-cclient_min_messages=warning psql -q -v ON_ERROR_STOP=1"
$psql -c "drop database if exists wms with (force)" -c "drop role if exists wms" -c "create role wms login password 'wms123'" -c "create database wms owner wms"
$psql -d wms -c "set role wms" -f src/Schema.sql
/usr/bin/python3 stubs/tds.py &
tds=$!
trap 'kill $tds' EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.1; done
"$@"
