#!/usr/bin/env bash
# Builds the control, assembles the example site under site/, starts MariaDB, fastcgi-mono-server4
# and nginx on 127.0.0.1 and prints the page's URL.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
SITE=$ROOT/site
RUN=$ROOT/site-run
PORT=${LVG_PORT:-8080}
FCGI=${LVG_FASTCGI_PORT:-9000}
MODULE=$SITE/DesktopModules/LanraVexGallery

missing=""
for package in mono-devel mono-fastcgi-server4 nginx mariadb-server; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
[ -d node_modules ] || npm ci --no-audit --no-fund

dotnet build src/LanraVexGallery.csproj -c Release -o build -nologo -v q

# The site: bin/, the module's folder, the example's page, web.config and media, the browser libraries.
rm -rf "$SITE"
mkdir -p "$SITE/bin" "$MODULE" "$SITE/js/imagecarouselicons" "$RUN"
cp build/*.dll "$SITE/bin/"
tar -C src --exclude=bin --exclude=obj --exclude='*.cs' --exclude='*.csproj' --exclude='*.sql' -cf - . | tar -C "$MODULE" -xf -
cp example/GallerySettings1.xml "$MODULE/"
cp example/Default.aspx example/web.config "$SITE/"
cp -r example/Portals "$SITE/"
cp -r example/js "$SITE/"
cp node_modules/jquery/dist/jquery.min.js "$SITE/js/"
mkdir -p "$MODULE/js/tooltipx" "$MODULE/css/tooltipx" "$MODULE/js/lightbox" "$MODULE/js/images"
cp node_modules/qtip2/dist/jquery.qtip.min.js "$MODULE/js/tooltipx/"
cp node_modules/qtip2/dist/jquery.qtip.min.css "$MODULE/css/tooltipx/"
cp node_modules/jquery-touchswipe/jquery.touchSwipe.min.js "$MODULE/js/"
cp node_modules/lightbox2/dist/js/lightbox.js "$MODULE/js/lightbox/jquery.lightbox.js"
cp node_modules/lightbox2/dist/css/lightbox.css "$MODULE/js/lightbox/"
cp node_modules/lightbox2/dist/images/* "$MODULE/js/images/"
cp node_modules/flowplayer/dist/flowplayer.min.js "$MODULE/js/flowplayer-3.2.6.min.js"

# The database: the schema and the example gallery.
service mariadb start >/dev/null
mariadb -e "CREATE DATABASE IF NOT EXISTS lanravexgallery; CREATE USER IF NOT EXISTS 'lanravex'@'localhost' IDENTIFIED BY 'lanravex'; CREATE USER IF NOT EXISTS 'lanravex'@'127.0.0.1' IDENTIFIED BY 'lanravex'; GRANT ALL ON lanravexgallery.* TO 'lanravex'@'localhost'; GRANT ALL ON lanravexgallery.* TO 'lanravex'@'127.0.0.1';"
mariadb lanravexgallery < src/LanraVexGallery.sql
mariadb lanravexgallery < example/gallery.sql

# The web servers, restarted.
[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
[ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
sleep 1
nohup fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:"$FCGI" > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
sed -e "s|@SITE@|$SITE|" -e "s|@RUN@|$RUN|" -e "s|@PORT@|$PORT|" -e "s|@FCGI@|$FCGI|" example/nginx.conf > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf"

URL="http://127.0.0.1:$PORT/Default.aspx?mid=1"
for i in $(seq 60); do
    curl -sf -o /dev/null "$URL" && break
    sleep 1
done
echo "$URL"
