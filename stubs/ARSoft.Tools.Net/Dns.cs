// Stand-in for ARSoft.Tools.Net.Dns: only the members Validator.cs calls. The registry serves
// ARSoft.Tools.Net for net6.0 alone, so the query is handed on to the DnsClient package, which
// asks the machine's configured name servers.
using System.Collections.Generic;
using System.Linq;
using DnsClient;

namespace ARSoft.Tools.Net.Dns
{
    public enum RecordType
    {
        Mx = 15
    }

    public class MxRecord
    {
        public ushort Preference { get; set; }
        public string ExchangeDomainName { get; set; }
    }

    public class DnsMessage
    {
        public List<MxRecord> AnswerRecords { get; } = new List<MxRecord>();
    }

    public class DnsClient
    {
        private readonly LookupClient _lookupClient = new LookupClient();

        public static DnsClient Default { get; } = new DnsClient();

        public DnsMessage Resolve(string name, RecordType recordType)
        {
            var message = new DnsMessage();
            var response = _lookupClient.Query(name, (QueryType)recordType);
            foreach (var record in response.Answers.MxRecords())
            {
                message.AnswerRecords.Add(new MxRecord
                {
                    Preference = record.Preference,
                    ExchangeDomainName = record.Exchange.Value.TrimEnd('.')
                });
            }
            return message;
        }
    }
}
