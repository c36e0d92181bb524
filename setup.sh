#!/bin/bash
# 安装并启动测试所需的 Mono 和 MariaDB；重复运行无害
set -e
# 与 src/MyConnection.cs 中的密码相同
PASSWORD=YOUR_PASSWORD
PACKAGES=""
command -v mono >/dev/null || PACKAGES="mono-devel"
[ -x /usr/sbin/mariadbd ] || PACKAGES="$PACKAGES mariadb-server"
if [ -n "$PACKAGES" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $PACKAGES
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb -e "ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('$PASSWORD'); CREATE DATABASE IF NOT EXISTS QinLiao;"
