#!/usr/bin/env python3
"""Stand-in for the two servers that EApp calls and that are not part of this project.

- The backend REST API (http://localhost:9898/dorvomex/api/v1.0/...): a small working
  replacement. It keeps the records of every resource that 001_EAppServices names in memory while
  it runs, starting from stubs/seed.json, and answers in the shape that the services parse:
  {"StatusCode": "00", "Message": "...", "Data": "<JSON text of a list or record, or a new Id>"}.
  It also checks sign-ins against the stored users.
- The PDF service (http://localhost:56565/pdf/api/v1.0/insurrance-api) is a renderer and is not
  rebuilt: this plain stand-in answers with the site's placeholder illustration PDF in Base64.

Run from anywhere: python3 stubs/api_stub.py [seed.json]   (Ctrl-C stops it)
"""
import base64
import json
import os
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
PDF_FILE = os.path.join(HERE, "..", "002_EAppWeb", "src", "Content", "assets", "pdf", "BMH.pdf")
API_PORT = 9898
PDF_PORT = 56565
PREFIX = "/dorvomex/api/v1.0/"
RESOURCES = (
    "identity-type", "marial-status", "career-group", "country", "person-relationship",
    "interest", "age-expire", "additional-insurance-money", "insurance", "insurance-more",
    "person-buy-insurance", "organization-buy-insurance", "illustration",
    "insurance-beneficiary", "insurance-more-illustration", "plan-money",
)


class Store:
    """The records of every resource and the users, in memory."""

    def __init__(self, seed):
        self.lock = threading.Lock()
        self.tables = {name: list(seed.get(name, [])) for name in RESOURCES}
        self.tables["user"] = list(seed.get("user", []))
        self.last_id = {name: max((row["Id"] for row in rows), default=0) for name, rows in self.tables.items()}

    def find(self, name, key, value):
        return next((row for row in self.tables[name] if same(row.get(key), value)), None)

    def add(self, name, record):
        self.last_id[name] += 1
        record["Id"] = self.last_id[name]
        self.tables[name].append(record)
        return record["Id"]


def same(a, b):
    """Equal as numbers where both read as numbers (an Id comes as 4, "4" or 4.0), else as text."""
    try:
        return float(a) == float(b)
    except (TypeError, ValueError):
        return str(a) == str(b)


def public_user(user):
    return {key: value for key, value in user.items() if key != "PASSWORD"}


class ApiHandler(BaseHTTPRequestHandler):
    store = None

    def answer(self, http_status, code, message, data=None):
        body = json.dumps({"StatusCode": code, "Message": message, "Data": data}, ensure_ascii=False).encode("utf-8")
        self.send_response(http_status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def ok(self, data=None):
        self.answer(200, "00", "Thành công", data)

    def not_found(self, message="Không tìm thấy dữ liệu"):
        self.answer(404, "404", message)

    def body(self):
        length = int(self.headers.get("Content-Length") or 0)
        text = self.rfile.read(length).decode("utf-8") if length else ""
        return json.loads(text) if text.strip() else None

    def route(self):
        parts = urlsplit(self.path)
        query = {key: values[0] for key, values in parse_qs(parts.query).items()}
        if not parts.path.startswith(PREFIX):
            return None, None, query
        rest = parts.path[len(PREFIX):].strip("/").split("/")
        return rest[0], (rest[1] if len(rest) > 1 else None), query

    def handle_any(self, method):
        name, action, query = self.route()
        try:
            payload = self.body() if method in ("POST", "PUT", "DELETE") else None
        except ValueError:
            return self.answer(400, "400", "Dữ liệu gửi lên không phải JSON")
        with self.store.lock:
            if name == "login" and action == "check" and method == "POST":
                return self.login(payload or {})
            if name == "user" and action is None:
                return self.user(method, query, payload)
            if name in RESOURCES and action == "get-list" and method == "GET":
                return self.ok(json.dumps(self.store.tables[name], ensure_ascii=False))
            if name in RESOURCES and action is None:
                return self.resource(name, method, query, payload)
        return self.not_found("Không có tài nguyên này")

    def resource(self, name, method, query, payload):
        if method == "POST":
            if not isinstance(payload, dict):
                return self.answer(400, "400", "Thiếu dữ liệu")
            return self.ok(str(self.store.add(name, payload)))
        record_id = query.get("id") if method in ("GET", "DELETE") else None
        if record_id is None and isinstance(payload, dict):
            record_id = payload.get("Id")
        record = self.store.find(name, "Id", record_id) if record_id is not None else None
        if record is None:
            return self.not_found()
        if method == "GET":
            return self.ok(json.dumps(record, ensure_ascii=False))
        rows = self.store.tables[name]
        if method == "PUT":
            payload["Id"] = record["Id"]
            rows[rows.index(record)] = payload
        else:
            rows.remove(record)
        return self.ok(str(record["Id"]))

    def login(self, payload):
        user = self.store.find("user", "USERNAME", payload.get("USERNAME"))
        if user is None or not payload.get("PASSWORD") or user.get("PASSWORD") != payload.get("PASSWORD"):
            return self.answer(200, "01", "Tên đăng nhập hoặc mật khẩu không đúng")
        return self.ok(json.dumps(public_user(user), ensure_ascii=False))

    def user(self, method, query, payload):
        if method == "GET":
            user = self.store.find("user", "USERNAME", query.get("username"))
            return self.ok(json.dumps(public_user(user), ensure_ascii=False)) if user else self.not_found()
        if method not in ("POST", "PUT") or not isinstance(payload, dict) or not payload.get("USERNAME"):
            return self.answer(400, "400", "Thiếu tên đăng nhập")
        values = {key: value for key, value in payload.items() if value is not None and key != "Id"}
        user = self.store.find("user", "USERNAME", payload["USERNAME"])
        if method == "POST":
            if user is not None:
                return self.answer(200, "01", "Tên đăng nhập đã tồn tại")
            if not values.get("PASSWORD"):
                return self.answer(200, "01", "Vui lòng nhập mật khẩu")
            return self.ok(str(self.store.add("user", values)))
        if user is None:
            return self.not_found()
        user.update({key: value for key, value in values.items() if key != "PASSWORD" or value})
        return self.ok(str(user["Id"]))

    def do_GET(self):
        self.handle_any("GET")

    def do_POST(self):
        self.handle_any("POST")

    def do_PUT(self):
        self.handle_any("PUT")

    def do_DELETE(self):
        self.handle_any("DELETE")


class PdfHandler(ApiHandler):
    def do_GET(self):
        if urlsplit(self.path).path.strip("/") != "pdf/api/v1.0/insurrance-api":
            return self.not_found("Không có tài nguyên này")
        with open(PDF_FILE, "rb") as pdf:
            self.ok(base64.b64encode(pdf.read()).decode("ascii"))


def main():
    seed_file = sys.argv[1] if len(sys.argv) > 1 else os.path.join(HERE, "seed.json")
    with open(seed_file, encoding="utf-8") as seed:
        ApiHandler.store = Store(json.load(seed))
    servers = [ThreadingHTTPServer(("127.0.0.1", API_PORT), ApiHandler),
               ThreadingHTTPServer(("127.0.0.1", PDF_PORT), PdfHandler)]
    threading.Thread(target=servers[1].serve_forever, daemon=True).start()
    print("API stand-in on http://localhost:%d, PDF stand-in on http://localhost:%d" % (API_PORT, PDF_PORT), flush=True)
    try:
        servers[0].serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
