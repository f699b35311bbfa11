"""Stand-in mail server for stubs/run: an aiosmtpd handler that knows a few mailboxes
and refuses any other recipient at RCPT TO."""


class Mailboxes:
    known = {"bob@example.test", "ann@yahoo.test", "bob@backup.test"}

    async def handle_RCPT(self, server, session, envelope, address, rcpt_options):
        if address.lower() not in self.known:
            return "550 5.1.1 <%s>: no such mailbox" % address
        envelope.rcpt_tos.append(address)
        return "250 OK"

    async def handle_DATA(self, server, session, envelope):
        return "250 OK"
