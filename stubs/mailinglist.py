#!/usr/bin/env python3
"""Stand-in for the mailing-list service that the registration pages post leads to.

Not the real service: a small HTTP server on 127.0.0.1 that takes the url-encoded lead post
(meta_web_form_id, listname, name, email), answers 400 when the e-mail is missing, appends the
lead to stubs/leads.txt, prints it, and answers 200 with a short page.
Usage: python3 stubs/mailinglist.py PORT   (the program reaches it through http_proxy)
"""
import os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

LEADS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "leads.txt")


class Lead(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("ascii", "replace")
        form = {k: v[0] for k, v in parse_qs(body).items()}
        if not form.get("email"):
            return self.answer(400, "No e-mail address in the lead.")
        lead = "\t".join(form.get(k, "") for k in ("listname", "name", "email"))
        with open(LEADS, "a", encoding="utf-8") as f:
            f.write(lead + "\n")
        print("lead:", lead, flush=True)
        self.answer(200, "Thank you, %s is on the list." % form["email"])

    def answer(self, code, text):
        page = ("<html><body><p>%s</p></body></html>" % text).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(page)))
        self.end_headers()
        self.wfile.write(page)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1])), Lead).serve_forever()
