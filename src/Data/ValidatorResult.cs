/*
 * Holds one validation outcome: the verdict, an optional message, its ResponseType and the logged
 * SMTP steps in Actions.
 */
using System;

namespace SolraTor.EmailValidator.Core.Data
{
    [Serializable]
    public class ValidatorResult
    {
        public bool IsValid { get; set; }
        public string Message { get; set; }
        public ResponseType ResultType { get; set; }
        public string[] Actions { get; set; }
    }
}
