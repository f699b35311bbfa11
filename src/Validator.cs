/*
 * Checks an email address in stages: regex syntax, an MX lookup through ARSoft DnsClient, then a
 * raw SMTP dialogue with each mail exchanger in preference order until one answers. Every command
 * sent and reply read is appended to one list that becomes ValidatorResult.Actions, which shows
 * how far the dialogue got. WaitForResponse turns the expected ResponseType into its numeric SMTP
 * code to match replies. MakeCloudValidation instead hands the check to the SOAP EmailService and
 * maps its answer back to the local types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using ARSoft.Tools.Net.Dns;
using SolraTor.EmailValidator.Core.Data;

namespace SolraTor.EmailValidator.Core
{
    /// <summary>
    /// Email validator
    /// </summary>
    public class Validator : IDisposable
    {
        private const string Pattern = "^([0-9a-zA-Z]([-\\.\\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\\w]*[0-9a-zA-Z]\\.)+[a-zA-Z]{2,9})$";
        /// <summary>
        /// Seconds that WaitForResponse keeps polling for an expected reply before giving up.
        /// </summary>
        private const int MvarSmtpTimeOut = 20;//sec
        /// <summary>
        /// Sender used in MAIL FROM and in the DATA headers; the two-argument ValidateMail
        /// overwrites it for all later calls.
        /// </summary>
        private string _mailFrom = "default@domain.com";
        private int _smtpPort = 25;

        /// <summary>
        /// Start time of the current WaitForResponse wait, reset at each call.
        /// </summary>
        private DateTime _dteTimeOutCheck;

        public string MailFrom
        {
            get { return _mailFrom; }
            set { _mailFrom = value; }
        }

        public int SmtpPort
        {
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }
                
        #region << public >>

        public void Dispose()
        {
        }

        #region << private >>

        private string GetDomainName(string mailAddress)
        {
            return mailAddress.Contains("@") ? mailAddress.Split('@')[1] : mailAddress;
        }

        /// <summary>
        /// Returns exchanger host names sorted by ascending Preference, so the most preferred
        /// server is tried first; an answer without MX records gives an empty array.
        /// </summary>
        private string[] FindMxRecords(string emailOrDomain)
        {
            var dnsMessage = DnsClient.Default.Resolve(emailOrDomain, RecordType.Mx);
            var mxRecords = dnsMessage.AnswerRecords.OfType<MxRecord>();
            return mxRecords.OrderBy(c => c.Preference).Select(record => record.ExchangeDomainName).ToArray();
        }

        /// <summary>
        /// Polls every 100 ms; after 31 empty polls (about 3.1 s) it closes the socket and returns
        /// the literal "Timeout". Otherwise it reads the available bytes and returns the text
        /// before the first Environment.NewLine.
        /// </summary>
        private string GetResponse(Socket socket)
        {
            var bytes = new byte[1024];
            var count = 0;
            while (socket.Available == 0)
            {
                System.Threading.Thread.Sleep(100);
                count++;
                if (count <= 30) continue;
                socket.Close();
                return "Timeout";
            }

            socket.Receive(bytes, 0, socket.Available, SocketFlags.None);
            var response = System.Text.Encoding.ASCII.GetString(bytes);
            if (response.IndexOf(Environment.NewLine, StringComparison.Ordinal) > 0)
            {                
                return response.Substring(0, response.IndexOf(Environment.NewLine, StringComparison.Ordinal));
            }
            return response;
        }

        private void SendData(Socket socket, string msg, ICollection<string> actions)
        {
            actions.Add(msg);
            var msgSent = System.Text.Encoding.ASCII.GetBytes(msg);
            socket.Send(msgSent, 0, msgSent.Length, SocketFlags.None);
        }
        #endregion

        private bool CheckSyntax(string mailAdress)
        {
            var regex = new Regex(Pattern);
            return regex.IsMatch(mailAdress);
        }

        /// <summary>
        /// Check if DomainName can be resolved
        /// </summary>
        /// <param name="emailOrDomain">Email address or Domain only to validate</param>
        /// <returns>True or False</returns>
        public bool CheckDomainName(string emailOrDomain)
        {
            var domainName = GetDomainName(emailOrDomain);

            // Any exception from the host lookup counts as false; only a completed lookup returns
            // true.
            try
            {
                System.Net.Dns.GetHostEntry(domainName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public ValidatorResult ValidateMail(string emailFrom, string emailAddress)
        {
            _mailFrom = emailFrom;
            return ValidateMail(emailAddress);
        }

        /// <summary>
        /// Validate email Address
        /// </summary>
        /// <param name="emailAddress">Email address to verify</param>
        /// <returns>Returns validation result</returns>
        public ValidatorResult ValidateMail(string emailAddress)
        {
            // A fresh result has IsValid false and ResultType Timeout (value 0); if MX servers
            // exist but none greets with 220, the caller gets that default.
            var result = new ValidatorResult();
            List<string> action = new List<string>();
            try
            {
                if (!emailAddress.Contains("@") || !CheckSyntax(emailAddress))
                {
                    action.Add("Format validation: " + emailAddress + " NOK");
                    result.ResultType = ResponseType.InvalidSintax;
                    result.IsValid = false;
                    return result;
                }
                action.Add("Format validation: " + emailAddress + " OK");

                if (!Regex.IsMatch(emailAddress, Pattern))
                {
                    action.Add("Format validation: " + emailAddress + " NOK");
                    result.ResultType = ResponseType.InvalidSintax;
                    result.IsValid = false;
                }//end if

                var mailAddress = new MailAddress(emailAddress);

                var mxRecords = FindMxRecords(mailAddress.Host);
                // With no MX records the loop below never runs and NoMxRecords is returned.
                if (mxRecords.Length == 0)
                {
                    //MX RECORDS Not Found
                    action.Add("Domain validation: " + mailAddress.Host + " NOK");
                    result.ResultType = ResponseType.NoMxRecords;
                    result.IsValid = false;
                }
                else action.Add("Domain validation: " + mailAddress.Host + " OK");

                // CR and LF are stripped so the sender value cannot add extra lines to the SMTP
                // commands.
                var mailFrom = (_mailFrom ?? string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);

                foreach (var record in mxRecords)
                {
                    Socket server = null;
                    try
                    {
                        //Gets the first A RECORD associated to the MX RECORD
                        var hostEntry = System.Net.Dns.GetHostEntry(record);
                        var iPep = new IPEndPoint(hostEntry.AddressList[0], _smtpPort);

                        server = new Socket(iPep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                        server.Connect(iPep);
                        action.Add("Connecting to: " + record);

                        //Receive greeting
                        var response = GetResponse(server);
                        // A timed-out greeting reads "Tim" here, so Convert.ToInt32 throws
                        // FormatException, which the per-record catch turns into MxRecordsProblem
                        // before the next exchanger is tried.
                        var responseCd = Convert.ToInt32(response.Substring(0, 3));

                        // Any greeting other than 220 moves on to the next exchanger; the finally
                        // block still closes this socket.
                        if (responseCd != 220) continue;

                        //HELO
                        SendData(server, string.Format("HELO {0}\r\n", mailAddress.Host), action);
                        // A failed HELO ends the whole validation as NotConnected without trying
                        // the remaining exchangers.
                        if (!WaitForResponse(server, ResponseType.Connected, action))
                        {
                            result.ResultType = ResponseType.NotConnected;
                            result.IsValid = false;
                            result.Actions = action.ToArray();
                            return result;
                        }
                        //MAIL
                        SendData(server, string.Format("MAIL FROM:<{0}>\r\n", mailFrom), action);
                        if (!WaitForResponse(server, ResponseType.Connected, action))
                        {
                            result.ResultType = ResponseType.InvalidMail;
                            result.IsValid = false;
                            result.Actions = action.ToArray();
                            return result;
                        }

                        //RCPT

                        SendData(server, string.Format("RCPT TO:<{0}>\r\n", emailAddress), action);

                        // A refused recipient, for example a 550 reply, does not match 250, so
                        // WaitForResponse waits out its full timeout before this returns
                        // InvalidMail.
                        if (!WaitForResponse(server, ResponseType.Connected, action))
                        {
                            result.ResultType = ResponseType.InvalidMail;
                            result.IsValid = false;
                            result.Actions = action.ToArray();
                            return result;
                        }

                        // For addresses containing "yahoo", DATA must get 354, then a short
                        // message with headers and a body ending in a lone dot must get 250.
                        if (emailAddress.ToLower().Contains("yahoo"))
                        {
                            //DATA
                            SendData(server, "DATA\r\n", action);
                            if (!WaitForResponse(server, ResponseType.DataOk, action))
                            {
                                result.ResultType = ResponseType.InvalidMail;
                                result.IsValid = false;
                                result.Actions = action.ToArray();
                                return result;
                            }

                            response = "From:" + mailFrom + "<" + mailFrom + ">\r\n";
                            response = response + "To:" + emailAddress + "<" + emailAddress + ">\r\n";
                            response = response + "Subject: Email Verification \r\n\r\n";
                            response = response + " \r\n.\r\n";
                            SendData(server, response, action);

                            if (!WaitForResponse(server, ResponseType.Connected, action))
                            {
                                result.ResultType = ResponseType.InvalidMail;
                                result.IsValid = false;
                                result.Actions = action.ToArray();
                                return result;
                            }
                        }//end if yahoo

                        //Sends the QUIT Command to the server to quit the connection.
                        SendData(server, "QUIT\r\n", action);

                        // The QUIT reply is logged but not checked; reaching this point alone
                        // marks the address valid.
                        response = GetResponse(server);
                        action.Add(response);
                        result.ResultType = ResponseType.Ok;
                        result.IsValid = true;
                        result.Actions = action.ToArray();
                        return result;
                    }
                    catch (Exception ex)
                    {
                        // Connection or parsing errors are recorded and the next exchanger is
                        // tried; if every exchanger fails this way, the last failure's details are
                        // returned.
                        result.ResultType = ResponseType.MxRecordsProblem;
                        result.IsValid = false;
                        result.Message = ex.Message;
                        result.Actions = action.ToArray();
                        continue;
                    }
                    finally
                    {
                        if (server != null) server.Close();
                    }
                }//end of foreach
                if (action.Count > 0) result.Actions = action.ToArray();
                return result;
            }
            catch (Exception ex)
            {
                // Errors outside the per-exchanger loop, such as a null address or one MailAddress
                // cannot parse, end here as Error.
                result.ResultType = ResponseType.Error;
                result.IsValid = false;
                action.Add(ex.Message);
                result.Actions = action.ToArray();
                return result;
            }
        }

        /// <summary>
        /// Sends the check to the SOAP EmailService and copies its answer; any exception, including
        /// a network failure, becomes an Error result with a prefixed message.
        /// </summary>
        public ValidatorResult MakeCloudValidation(string login, string password, string emailAddress)
        {
            try
            {
                var svc = new Cloud.EmailService();
                var result = svc.ValidateAddress(login, password, emailAddress);
                // The service enum is ordinal (Ok is 4) while the local one uses SMTP codes (Ok is
                // 220), so ResultType is mapped by name through ToString and Enum.Parse.
                var retorno = new ValidatorResult
                {
                    Actions = result.Actions,
                    IsValid = result.IsValid,
                    Message = result.Message,
                    ResultType = (ResponseType)Enum.Parse(typeof(ResponseType), result.ResultType.ToString())
                };
                return retorno;
            }
            catch (Exception ex)
            {
                return new ValidatorResult
                {
                    ResultType = ResponseType.Error,
                    IsValid = false,
                    Message = string.Concat("Error contacting services, please retry later: ", ex.Message)
                };
            }
        }

        /// <summary>
        /// Logs each reply chunk as it arrives and returns true once a chunk starts with the
        /// expected code; chunks that don't match are ignored and waiting continues.
        /// </summary>
        private bool WaitForResponse(Socket socket, ResponseType responseType, ICollection<string> actions)
        {
            // GetHashCode of an int-based enum is its numeric value, so Connected becomes "250"
            // and DataOk becomes "354".
            var responseCode = responseType.GetHashCode().ToString();


            //Verify timeout in the server
            _dteTimeOutCheck = DateTime.Now;
            var tResult = DateTime.Now - _dteTimeOutCheck;
            var bytes = new byte[1024];
            string resp;
            // Polls without sleeping until about MvarSmtpTimeOut seconds have passed, then returns
            // false.
            while (tResult.Seconds < MvarSmtpTimeOut)
            {
                if (socket.Available > 0)
                {
                    socket.Receive(bytes, 0, socket.Available, SocketFlags.None);
                    resp = System.Text.Encoding.ASCII.GetString(bytes).Replace("\0", "");

                    actions.Add(resp);

                    var codeResp = resp.Substring(0, responseCode.Length);
                    if (String.Compare(codeResp, responseCode, StringComparison.Ordinal) == 0)
                        return true;
                }
                tResult = DateTime.Now - _dteTimeOutCheck;
            }

            return false;
        }
        #endregion

    }
}
