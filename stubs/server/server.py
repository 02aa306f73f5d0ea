#!/usr/bin/env python3
"""Stand-in for the agent's outside web hosts, on 127.0.0.1:
the sign-in (token) service (USIAMToken + RequestToken), the REST upload API
(RestApiUploadURL + RestApiPutDeviceEvents / RequestUserIDByEmail) and the
back-office site's Upload.aspx (SiteURL + "//Upload.aspx").
Users and passwords come from users.json beside this file.

Usage: python3 server.py [--port 8085] [--dir stubs/server/received]

Upload answer "[status,n,m]": status 0 saved, -1 decode error, -2 unknown token,
-3 unknown device type; n = log records received (the end-start+1 of each log's header:
sensor glucose [units 1][start 3][end 3]..., the others [start 2][end 2]...;
a meter's records travel one per slot, 8 bytes each); m = data slots
received (offset, sg, mg, patient, alert that are not null).
"""
import argparse, base64, binascii, json, os, re, secrets, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
TOKEN_PATH, EVENTS_PATH, USERID_PATH = "/token", "/api/DeviceEvents", "/api/UserIDByEmail"
DEVICE_TYPES = {"RocheMeter", "OBRIDEXMeter", "OBRIDEXFile", "OBRIDEXReader", "Transmitter"}
LOG_SLOTS = ("sgBytes", "mgBytes", "patientBytes", "alertBytes")
HEADER = 7  # sensor glucose: [units 1][start record 3][end record 3], little-endian record numbers

with open(os.path.join(HERE, "users.json")) as f:
    USERS = json.load(f)  # user name (e-mail) -> {"password", "userID"}
TOKENS = {}  # access token -> user name


def count_records(ev):
    """Decodes the slots; returns (records, slots). Raises ValueError on a bad slot."""
    data = {k: base64.b64decode(ev[k], validate=True) for k in ("offsetBytes",) + LOG_SLOTS if ev.get(k) is not None}
    if ev.get("deviceType") == "RocheMeter":
        # The meter's records travel one per slot, 8 bytes each.
        if any(len(b) != 8 for b in data.values()):
            raise ValueError("a meter record is not 8 bytes")
        return len(data), len(data)
    records = 0
    for k in LOG_SLOTS:
        if k not in data:
            continue
        b = data[k]
        if len(b) < (HEADER if k == "sgBytes" else 4):
            raise ValueError(k + " shorter than its header")
        if k == "sgBytes":
            records += int.from_bytes(b[4:7], "little") - int.from_bytes(b[1:4], "little") + 1
        else:
            records += int.from_bytes(b[2:4], "little") - int.from_bytes(b[0:2], "little") + 1
    return records, len(data)


def parse_multipart(body, content_type):
    """Returns [(field name, file name or None, data)] of a multipart/form-data body."""
    m = re.search(r'boundary="?([^";]+)"?', content_type)
    if not m:
        return []
    parts = []
    for part in body.split(b"--" + m.group(1).encode())[1:]:
        if part.startswith(b"--"):
            break
        head, _, data = part.partition(b"\r\n\r\n")
        disp = head.decode("latin-1")
        name = re.search(r'name="([^"]*)"', disp)
        fname = re.search(r'filename="([^"]*)"', disp)
        parts.append((name and name.group(1), fname and fname.group(1), data[:-2] if data.endswith(b"\r\n") else data))
    return parts


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # answers "Expect: 100-continue", which .NET/Mono clients send with a POST

    def reply(self, status, text, ctype="text/plain"):
        body = text.encode()
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def path_only(self):
        return "/" + urlsplit(self.path).path.lstrip("/")  # "//Upload.aspx" -> "/Upload.aspx"

    def body(self):
        return self.rfile.read(int(self.headers.get("Content-Length", 0)))

    def user(self):
        auth = self.headers.get("Authorization", "")
        return TOKENS.get(auth[7:].strip()) if auth.lower().startswith("bearer ") else None

    def do_POST(self):
        path, body = self.path_only(), self.body()
        if path.lower() == "/upload.aspx":
            files = [p for p in parse_multipart(body, self.headers.get("Content-Type", "")) if p[1]]
            if not files:
                return self.reply(400, "no file in the request")
            for _, fname, data in files:
                with open(os.path.join(STORE, os.path.basename(fname.replace("\\", "/"))), "wb") as f:
                    f.write(data)
            return self.reply(200, "OK")
        if path == TOKEN_PATH:
            form = {k: v[0] for k, v in parse_qs(body.decode()).items()}
            name = form.get("username", "")
            if form.get("grant_type") != "password" or name not in USERS or USERS[name]["password"] != form.get("password"):
                return self.reply(400, json.dumps({"error": "invalid_grant",
                                  "error_description": "The user name or password is incorrect."}), "application/json")
            token = secrets.token_urlsafe(24)
            TOKENS[token] = name
            return self.reply(200, json.dumps({"access_token": token, "token_type": "bearer", "expires_in": 86399}),
                              "application/json")
        if path == EVENTS_PATH:
            user = self.user()
            if user is None:
                return self.reply(401, "[-2,0,0]")
            try:
                ev = json.loads(body)
                if ev.get("deviceType") not in DEVICE_TYPES:
                    return self.reply(200, "[-3,0,0]")
                records, slots = count_records(ev)
            except (ValueError, KeyError, TypeError, binascii.Error) as e:
                self.log_message("decode error: %s", e)
                return self.reply(200, "[-1,0,0]")
            now = time.time()
            fname = "DeviceEvents_%s_%s_%s_%03d.json" % (re.sub(r"\W", "_", user), re.sub(r"\W", "_", str(ev.get("deviceID"))),
                                                         time.strftime("%Y%m%d_%H%M%S", time.localtime(now)), now * 1000 % 1000)
            with open(os.path.join(STORE, fname), "wb") as f:
                f.write(body)
            return self.reply(200, "[0,%d,%d]" % (records, slots))
        self.reply(404, "not found")

    def do_GET(self):
        url = urlsplit(self.path)
        if self.path_only() == USERID_PATH:
            if self.user() is None:
                return self.reply(401, json.dumps({"error": "invalid_token"}), "application/json")
            email = parse_qs(url.query).get("email", [""])[0]
            return self.reply(200, str(USERS.get(email, {}).get("userID", -1)))
        self.reply(404, "not found")


if __name__ == "__main__":
    ap = argparse.ArgumentParser(description="Token, upload API and Upload.aspx stand-in")
    ap.add_argument("--port", type=int, default=8085)
    ap.add_argument("--dir", default=os.path.join(HERE, "received"), help="folder for received files")
    args = ap.parse_args()
    STORE = args.dir
    os.makedirs(STORE, exist_ok=True)
    print("serving on http://127.0.0.1:%d, storing into %s" % (args.port, STORE), flush=True)
    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()
