#!/usr/bin/env bash
# Starts the stand-in servers on this machine, pointing the code's host names at 127.0.0.1:
# webserver.py (update and support server, HTTPS on port 443) and Debian's aiosmtpd as the mail server
# (port 8025), which keeps each mail it gets in the Maildir /tmp/MediaCenterMail.
set -e
here=$(cd "$(dirname "$0")" && pwd)
grep -q "support.syromex.example" /etc/hosts || echo "127.0.0.1 update.example support.syromex.example" >> /etc/hosts
# Ends only the servers that an earlier run started, by the pid it wrote beside their logs.
for pidfile in /tmp/MediaCenterWeb.pid /tmp/MediaCenterMailServer.pid; do
  if [ -f "$pidfile" ]; then kill "$(cat "$pidfile")" 2>/dev/null || true; rm -f "$pidfile"; fi
done
sleep 0.5
# A self-signed certificate for both host names, made once and trusted by this machine; the
# hook of Debian's ca-certificates-mono copies it into Mono's store.
cert=/usr/local/share/ca-certificates/MediaCenterStandIn.crt key=/etc/ssl/private/MediaCenterStandIn.key
if [ ! -f "$cert" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=MediaCenter stand-in servers" \
    -addext "subjectAltName=DNS:update.example,DNS:support.syromex.example" -keyout "$key" -out "$cert" 2>/dev/null
  update-ca-certificates > /dev/null 2>&1
fi
nohup /usr/bin/python3 "$here/webserver.py" "$cert" "$key" > /tmp/MediaCenterWeb.log 2>&1 &
echo $! > /tmp/MediaCenterWeb.pid
nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:8025 -c aiosmtpd.handlers.Mailbox /tmp/MediaCenterMail > /tmp/MediaCenterMailServer.log 2>&1 &
echo $! > /tmp/MediaCenterMailServer.pid
for i in $(seq 50); do
  curl -sf -o /dev/null https://update.example/resource/001/427/DreamStream_UpdateConfig.ini &&
    (exec 3<>/dev/tcp/127.0.0.1/8025) 2>/dev/null && exit 0
  sleep 0.2
done
echo "the stand-in servers did not start" >&2
exit 1
