#!/usr/bin/env python3
# STAND-IN FOR THE FORUM that DRALEVIA.Plugin.DZ joins the site to (config/config.config: IsEnabled,
# BBSURL). The real forum is not installed on this machine; this small server answers only the two addresses the
# plug-in uses and keeps what it was told in memory. It is not a forum.
#   GET  /logout.aspx?userKey=<name>   the script a member's browser loads when leaving the site: <name> is logged out
#   POST /modifypwd.aspx               userKey, oldpassword, newpassword: the member's forum password is changed
#   GET  /state?userKey=<name>         what the forum knows of <name> (for tests): "loggedout=0|1 password=<...>"
#
#   python3 forum.py --port 28080
import argparse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qsl

loggedout, passwords = set(), {}


class Forum(BaseHTTPRequestHandler):
    def answer(self, body, kind='text/plain'):
        data = body.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', kind + '; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        url = urlsplit(self.path)
        q = dict(parse_qsl(url.query))
        name = q.get('userKey', '')
        if url.path.lower() == '/logout.aspx':
            loggedout.add(name)
            self.answer('/* forum stand-in: %s logged out */' % name, 'application/javascript')
        elif url.path == '/state':
            self.answer('loggedout=%d password=%s' % (name in loggedout, passwords.get(name, '')))
        else:
            self.send_error(404)

    def do_POST(self):
        form = dict(parse_qsl(self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8')))
        if urlsplit(self.path).path.lower() != '/modifypwd.aspx':
            return self.send_error(404)
        passwords[form.get('userKey', '')] = form.get('newpassword', '')
        self.answer('ok')

    def log_message(self, *a):
        pass


if __name__ == '__main__':
    parser = argparse.ArgumentParser()
    parser.add_argument('--port', type=int, required=True)
    server = ThreadingHTTPServer(('127.0.0.1', parser.parse_args().port), Forum)
    print('listening', flush=True)
    server.serve_forever()
