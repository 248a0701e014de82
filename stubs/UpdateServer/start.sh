#!/usr/bin/env bash
# Starts the stand-in update server: start.sh PORT ROOT
# Makes its TLS certificate under $HOME once (openssl), has Mono trust it for this HOME
# (cert-sync --user), then serves ROOT on 127.0.0.1:PORT.
set -e
here=$(cd "$(dirname "$0")" && pwd)
cert="$HOME/update-server"
if [ ! -f "$cert.pfx" ]; then
  hosts="www.vendor-primary.example www.vendor-secondary.example vendor-primary.example updates.example www.updates-main.example www.updates-mirror.example"
  san=$(for h in $hosts; do printf 'DNS:%s,' "$h"; done)
  openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=update-server -keyout "$cert.key" -out "$cert.crt" \
    -addext "subjectAltName=${san%,}" -addext "basicConstraints=critical,CA:TRUE" 2>/dev/null
  openssl pkcs12 -export -in "$cert.crt" -inkey "$cert.key" -out "$cert.pfx" -passout pass:stub \
    -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1
  cert-sync --quiet --user "$cert.crt" >/dev/null
fi
exec mono "$here/bin/Debug/net48/UpdateServer.exe" "$1" "$2" "$cert.pfx"
