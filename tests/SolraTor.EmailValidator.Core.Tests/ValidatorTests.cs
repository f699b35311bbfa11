using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SolraTor.EmailValidator.Core.Data;
using Xunit;

namespace SolraTor.EmailValidator.Core.Tests
{
    // Runs under stubs/run: the stand-in DNS and mail servers know bob@example.test and ann@yahoo.test.
    public class ValidatorTests
    {
        [Fact]
        public void ValidateMailRefusesBadSyntax()
        {
            using (var validator = new Validator())
            {
                var result = validator.ValidateMail("bob@@example.test");

                Assert.Equal(ResponseType.InvalidSintax, result.ResultType);
                Assert.False(result.IsValid);
            }
        }

        [Fact]
        public void ValidateMailAcceptsKnownMailbox()
        {
            using (var validator = new Validator())
            {
                var result = validator.ValidateMail("bob@example.test");

                Assert.Equal(ResponseType.Ok, result.ResultType);
                Assert.True(result.IsValid);
                // Actions record each command as sent, CRLF included, so exact matches need the
                // terminator; QUIT shows the dialogue ran to its end.
                Assert.Contains("RCPT TO:<bob@example.test>\r\n", result.Actions);
                Assert.Contains("QUIT\r\n", result.Actions);
            }
        }

        [Fact]
        public void ValidateMailSendsGivenSender()
        {
            using (var validator = new Validator())
            {
                // The first argument is the sender used in MAIL FROM, and the second is the
                // address being checked.
                var result = validator.ValidateMail("alice@sender.test", "bob@example.test");

                Assert.Contains("MAIL FROM:<alice@sender.test>\r\n", result.Actions);
            }
        }

        [Fact]
        public void ValidateMailRefusesUnknownMailbox()
        {
            using (var validator = new Validator())
            {
                var result = validator.ValidateMail("nobody@example.test");

                Assert.Equal(ResponseType.InvalidMail, result.ResultType);
                // The enum's ToString gives the member name, which is what callers such as the
                // example program print.
                Assert.Equal("InvalidMail", result.ResultType.ToString());
                Assert.False(result.IsValid);
            }
        }

        [Fact]
        public void ValidateMailTriesNextMxHostWhenFirstFails()
        {
            using (var validator = new Validator())
            {
                var result = validator.ValidateMail("bob@backup.test");

                Assert.Equal(ResponseType.Ok, result.ResultType);
                Assert.True(result.IsValid);
            }
        }

        [Fact]
        public async Task ValidateMailClosesConnectionAfterRefusedGreeting()
        {
            // Port 0 lets the system choose a free port; SmtpPort points the validator at it, so
            // the test receives the connection and acts as the mail server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var validator = new Validator { SmtpPort = ((IPEndPoint)listener.LocalEndpoint).Port })
            {
                // ValidateMail blocks for the whole dialogue, so it runs on the thread pool while
                // the test accepts the connection and sends a 554 refusal as the greeting.
                var validation = Task.Run(() => validator.ValidateMail("bob@example.test"));
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var greeting = Encoding.ASCII.GetBytes("554 No SMTP service here\r\n");
                    stream.Write(greeting, 0, greeting.Length);
                    await validation;

                    // Read returns 0 only once the validator has closed its end; the 5 second
                    // timeout turns a connection left open into an exception rather than a hang.
                    stream.ReadTimeout = 5000;
                    Assert.Equal(0, stream.Read(new byte[16], 0, 16));
                }
            }
            listener.Stop();
        }

        [Fact]
        public void ValidateMailRunsDataDialogueForYahoo()
        {
            using (var validator = new Validator())
            {
                var result = validator.ValidateMail("ann@yahoo.test");

                Assert.Contains("DATA\r\n", result.Actions);
                Assert.Equal(ResponseType.Ok, result.ResultType);
            }
        }

        [Fact]
        public void ValidateMailReportsMissingMxRecords()
        {
            using (var validator = new Validator())
            {
                // nomx.test has no MX records, which is reported as NoMxRecords rather than as a
                // connection problem.
                var result = validator.ValidateMail("bob@nomx.test");

                Assert.Equal(ResponseType.NoMxRecords, result.ResultType);
                Assert.False(result.IsValid);
            }
        }

        [Fact]
        public void ValidateMailReportsClosedSmtpPort()
        {
            // Nothing listens on port 26 here, so the connect is refused and the socket error's
            // message is passed through as the result message, with MxRecordsProblem as the type.
            using (var validator = new Validator { SmtpPort = 26 })
            {
                var result = validator.ValidateMail("bob@example.test");

                Assert.Equal(ResponseType.MxRecordsProblem, result.ResultType);
                Assert.Equal(new SocketException((int)SocketError.ConnectionRefused).Message, result.Message);
            }
        }

        [Fact]
        public void CheckDomainNameResolvesDomainOrAddress()
        {
            using (var validator = new Validator())
            {
                // A bare host name and an address on that host both count as resolvable;
                // nowhere.test does not resolve.
                Assert.True(validator.CheckDomainName("mx.example.test"));
                Assert.True(validator.CheckDomainName("bob@mx.example.test"));
                Assert.False(validator.CheckDomainName("nowhere.test"));
            }
        }
    }
}
