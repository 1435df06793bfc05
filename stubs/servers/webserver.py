"""Stand-in for the update server and the support server, over HTTPS on 127.0.0.1:443, with the
certificate and key files named on the command line (stubs/servers/start.sh makes them).

Update server: serves www/ as static files (the update config .ini) and the update package
DreamStream_UpdatePackage.zip beside it, zipped at start from the files in package/.
Support server: /interface.php?m=smtpinfo answers with the SMTP account of the mail server on
this machine, each value encoded as the client's AutoCode decodes it (XOR with the shared key,
then base64 with '*' for '+' and no padding).
"""
import base64
import http.server
import os
import shutil
import ssl
import sys
import tempfile
import urllib.parse
import zipfile

HERE = os.path.dirname(os.path.abspath(__file__))
KEY = "XOR_KEY_PLACEHOLDER"
SMTP = {"hostname": "127.0.0.1", "username": "feedback@syromex.example", "password": "feedback", "port": "8025"}


def encode(value):
    xored = bytes(ord(c) ^ ord(KEY[i % len(KEY)]) for i, c in enumerate(value))
    return base64.b64encode(xored).decode("ascii").replace("+", "*").rstrip("=")


def build_site():
    site = tempfile.mkdtemp(prefix="MediaCenterWeb")
    shutil.copytree(os.path.join(HERE, "www"), site, dirs_exist_ok=True)
    package = os.path.join(HERE, "package")
    with zipfile.ZipFile(os.path.join(site, "resource/001/427/DreamStream_UpdatePackage.zip"), "w", zipfile.ZIP_DEFLATED) as archive:
        for folder, _, files in os.walk(package):
            for name in files:
                path = os.path.join(folder, name)
                archive.write(path, os.path.relpath(path, package))
    return site


class Handler(http.server.SimpleHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.path != "/interface.php":
            return super().do_GET()
        if urllib.parse.parse_qs(url.query).get("m") != ["smtpinfo"]:
            return self.send_error(404)
        body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><smtpinfo>%s</smtpinfo>" % "".join(
            "<%s>%s</%s>" % (name, encode(value), name) for name, value in SMTP.items())
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    site = build_site()
    server = http.server.ThreadingHTTPServer(("127.0.0.1", 443), lambda *a: Handler(*a, directory=site))
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(sys.argv[1], sys.argv[2])
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()
