#!/bin/bash
# Builds, lays the assemblies into web/bin, makes what the site needs on a first run,
# and serves web/ with fastcgi-mono-server4 behind nginx on 127.0.0.1:$PORT (8080) until stopped.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${PORT:-8080}
RUN=$ROOT/.run

dotnet build SytaVikAspNet.slnx -nologo -v q
mkdir -p web/bin "$RUN"
for OUTPUT in 00*/bin/Debug/net48 stubs/bin/Debug/net48; do cp "$OUTPUT"/*.dll web/bin/; done
[ -f web/App_Data/TradingCenter.sqlite ] || sqlite3 web/App_Data/TradingCenter.sqlite < web/App_Data/TradingCenter.sql

cat > "$RUN/nginx.conf" <<NGINX
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
	include /etc/nginx/mime.types;
	access_log off;
	client_body_temp_path $RUN/client_body;
	proxy_temp_path $RUN/proxy;
	fastcgi_temp_path $RUN/fastcgi;
	uwsgi_temp_path $RUN/uwsgi;
	scgi_temp_path $RUN/scgi;
	server {
		listen 127.0.0.1:$PORT;
		root $ROOT/web;
		index Default.aspx;
		location ~ ^/(App_Data|bin)/ { deny all; }
		location ~ \.(aspx|ashx|axd)\$ {
			fastcgi_pass 127.0.0.1:$((PORT + 1));
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
		}
	}
}
NGINX

trap 'kill $(jobs -p) 2>/dev/null' EXIT
fastcgi-mono-server4 /applications=/:"$ROOT/web/" /socket=tcp:127.0.0.1:$((PORT + 1)) &
nginx -c "$RUN/nginx.conf" -g 'daemon off;' &
echo "Serving http://127.0.0.1:$PORT/"
wait -n
