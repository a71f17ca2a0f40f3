#!/usr/bin/env bash
# Prepares this machine for the sites' stand-in (run as root): maps VELTERIX's hosts to 127.0.0.1 and
# makes the stand-in's self-signed certificate for wss, as a PFX in the old format that Mono reads.
set -euo pipefail
cd "$(dirname "$0")"
for host in api.velterix.test ws.velterix.test; do
  grep -q " $host\$" /etc/hosts || echo "127.0.0.1 $host" >> /etc/hosts
done
if [ ! -f standin.pfx ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -keyout standin.key.pem -out standin.pem -days 825 -subj "/CN=ws.velterix.test" 2>/dev/null
  openssl pkcs12 -export -in standin.pem -inkey standin.key.pem -out standin.pfx -passout pass:standin \
    -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
  rm -f standin.key.pem standin.pem
fi
