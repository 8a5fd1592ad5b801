#!/bin/bash
# Readies the stand-in for the ERP's SQL Server database (stubs/SqlClient.cs): starts PostgreSQL
# when it is not running, makes the role and the database that src/App.config's connection
# string names when they are missing, and loads stubs/schema.sql into a database that lacks it.
set -euo pipefail
cd "$(dirname "$0")"
baglanti=$(grep -o 'connectionString="[^"]*"' ../src/App.config | head -1)
deger() { sed -E "s/.*[\";]$1=([^;\"]*).*/\1/I" <<<"$baglanti"; }
kullanici=$(deger uid)
sifre=$(deger pwd)
veritabani=$(deger database)

if [ -z "$(pg_lsclusters -h)" ]; then
    pg_createcluster "$(ls /usr/lib/postgresql | sort -V | tail -1)" main
fi
pg_lsclusters -h | while read -r surum kume _ durum _; do
    [ "$durum" = online ] || pg_ctlcluster "$surum" "$kume" start
done

yonetici() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -tAq "$@"; }
if [ -z "$(yonetici -c "SELECT 1 FROM pg_roles WHERE rolname = '$kullanici'")" ]; then
    yonetici -c "CREATE ROLE \"$kullanici\" LOGIN PASSWORD '$sifre'"
fi
if [ -z "$(yonetici -c "SELECT 1 FROM pg_database WHERE datname = '$veritabani'")" ]; then
    yonetici -c "CREATE DATABASE \"$veritabani\" OWNER \"$kullanici\""
fi
export PGPASSWORD="$sifre"
baglan() { psql -h localhost -U "$kullanici" -d "$veritabani" -v ON_ERROR_STOP=1 -tAq "$@"; }
if [ -z "$(baglan -c "SELECT 1 FROM pg_namespace WHERE nspname = 'dbo'")" ]; then
    baglan -f schema.sql
fi
