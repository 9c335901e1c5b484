#!/usr/bin/env python3
# Stand-in for the marketplace API that IntegrationLib.MivoriaSM calls (Helper.ApiBaseAddress, e.g. http://127.0.0.1:8090/api/).
# Usage: python3 marketplace.py <port> <data.json>   (data: {"orders": [...], "transfers": [...]}, re-read on every request)
# GET  /api/orders?store=&status=&date=&limit=&page=   orders of the store with that status, dated on/after date, paged as Root/Page
# GET  /api/transfers?store=&limit=&page=              transfers of the store, paged the same way
# POST /api/orders/status, /api/transfers/status       JSON list of status updates; kept; answers the list of known ids it took
# GET  /api/statuses                                   the status updates received so far
# Every /api/ request must carry the App-Key and App-Token headers.
import json, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

received = {"orders": [], "transfers": []}


class Handler(BaseHTTPRequestHandler):
    def reply(self, code, body):
        data = json.dumps(body).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def route(self):
        url = urlparse(self.path)
        if not url.path.startswith("/api/"):
            self.reply(404, {"message": "not found"})
            return None, None
        if url.path != "/api/statuses" and not (self.headers.get("App-Key") and self.headers.get("App-Token")):
            self.reply(401, {"message": "App-Key and App-Token required"})
            return None, None
        with open(sys.argv[2], encoding="utf-8") as f:
            data = json.load(f)
        return url.path[len("/api/"):], (data, {k: v[0] for k, v in parse_qs(url.query).items()})

    def do_GET(self):
        name, ctx = self.route()
        if name == "statuses":
            return self.reply(200, received)
        if name not in ("orders", "transfers"):
            return name is not None and self.reply(404, {"message": "not found"})
        data, q = ctx
        items = [i for i in data.get(name, []) if "store" not in q or str(i["store"]) == q["store"]]
        if name == "orders":
            items = [i for i in items if ("status" not in q or str(i["status"]) == q["status"])
                     and ("date" not in q or i["date"][:10] >= q["date"])]
        limit, page = int(q.get("limit", 100)), int(q.get("page", 1))
        last = max(1, -(-len(items) // limit))
        link = lambda p: "%s?page=%d" % (name, p)
        self.reply(200, {"message": "ok", "data": items[(page - 1) * limit:page * limit],
                         "page": {"count": len(items), "current": page,
                                  "next": link(page + 1) if page < last else None,
                                  "prev": link(page - 1) if page > 1 else None}})

    def do_POST(self):
        name, ctx = self.route()
        kinds = {"orders/status": ("orders", "order"), "transfers/status": ("transfers", "Transfer")}
        if name not in kinds:
            return name is not None and self.reply(404, {"message": "not found"})
        kind, key = kinds[name]
        known = {i["id"] for i in ctx[0].get(kind, [])}
        updates = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"[]")
        taken = [u for u in updates if u.get(key) in known]
        received[kind].extend(taken)
        self.reply(200, [{key.lower(): u[key], "message": "updated"} for u in taken])


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
