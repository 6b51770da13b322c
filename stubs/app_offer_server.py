#!/usr/bin/env python3
# Stands in for the web as AppOfferJsonLoader sees it: the site its connection probe asks and the
# maker's site that serves app_offers.json, neither reachable here. An HTTP proxy on 127.0.0.1
# for plain-HTTP GETs: any address whose path ends in /app_offers.json gets stubs/app_offers.json,
# any other gets 200 with a short body. It contacts no other host.
# Start: python3 stubs/app_offer_server.py PORT, then HTTP_PROXY=http://127.0.0.1:PORT
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

OFFERS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "app_offers.json")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if urlsplit(self.path).path.endswith("/app_offers.json"):
            with open(OFFERS, "rb") as f:
                body = f.read()
            kind = "application/json"
        else:
            body = b"ok\n"
            kind = "text/plain"
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
