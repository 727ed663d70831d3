#!/usr/bin/env bash
# Installs MariaDB where it is missing, starts it, creates the login of appsettings.json and loads Northwind.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! dpkg -s mariadb-server > /dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
mariadb-admin ping > /dev/null 2>&1 || service mariadb start
mariadb -e "CREATE USER IF NOT EXISTS 'northwind'@'localhost' IDENTIFIED BY 'northwind'; GRANT ALL ON Northwind.* TO 'northwind'@'localhost';"
mariadb < src/RiaStoredProcedure/Server/DataService/Data/Northwind.sql
