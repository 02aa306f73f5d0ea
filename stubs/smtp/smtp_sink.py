#!/usr/bin/env python3
"""Stands in for the SMTP server that the data layer's Email class (System.Net.Mail.SmtpClient,
host and port from system.net/mailSettings) sends through. Listens on 127.0.0.1 and stores each
message it receives as a file in a folder; it relays nothing.

usage: smtp_sink.py PORT FOLDER
"""
import os
import socketserver
import sys


class Session(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode("ascii"))

    def handle(self):
        self.reply("220 127.0.0.1 smtp sink")
        sender, recipients = None, []
        for raw in self.rfile:
            line = raw.decode("utf-8", "replace").rstrip("\r\n")
            verb = line[:4].upper()
            if verb in ("HELO", "EHLO"):
                self.reply("250 127.0.0.1")
            elif verb == "MAIL":
                sender, recipients = line.split(":", 1)[1].strip(), []
                self.reply("250 OK")
            elif verb == "RCPT":
                recipients.append(line.split(":", 1)[1].strip())
                self.reply("250 OK")
            elif verb == "DATA":
                if sender is None or not recipients:
                    self.reply("503 need MAIL and RCPT first")
                    continue
                self.reply("354 end with <CRLF>.<CRLF>")
                body = []
                for data in self.rfile:
                    if data in (b".\r\n", b".\n"):
                        break
                    body.append(data[1:] if data.startswith(b"..") else data)
                self.server.store(sender, recipients, b"".join(body))
                sender, recipients = None, []
                self.reply("250 OK stored")
            elif verb == "RSET":
                sender, recipients = None, []
                self.reply("250 OK")
            elif verb == "NOOP":
                self.reply("250 OK")
            elif verb == "QUIT":
                self.reply("221 bye")
                return
            else:
                self.reply("502 command not implemented")


class Sink(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True

    def __init__(self, port, folder):
        super().__init__(("127.0.0.1", port), Session)
        self.folder, self.count = folder, 0
        os.makedirs(folder, exist_ok=True)

    def store(self, sender, recipients, message):
        self.count += 1
        name = os.path.join(self.folder, "message-%04d.eml" % self.count)
        with open(name, "wb") as f:
            f.write(("X-Envelope-From: %s\r\nX-Envelope-To: %s\r\n" % (sender, ", ".join(recipients))).encode("utf-8"))
            f.write(message)
        print("stored " + name, flush=True)


if __name__ == "__main__":
    if len(sys.argv) != 3:
        sys.exit(__doc__)
    with Sink(int(sys.argv[1]), sys.argv[2]) as server:
        print("listening on 127.0.0.1:%s" % sys.argv[1], flush=True)
        server.serve_forever()
