/*
 * Validation outcomes: low values mark local checks, and the others are SMTP reply codes whose
 * digits WaitForResponse matches against server replies.
 */
namespace SolraTor.EmailValidator.Core.Data
{
    public enum ResponseType
    {
        Timeout = 0,
        InvalidSintax = 1,

        NoMxRecords = 3,
        
        MxRecordsProblem = 4,

        Ok = 220,

        Connected = 250,

        Error = 550,

        InvalidMail = 551,

        NotConnected = 552,

        DataOk = 354,
        QuitOk = 221,
        NoAvailableTransactions = 554
    }
}
