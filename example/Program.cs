/*
 * Validates each command-line argument with one Validator, which is disposed after the loop. For
 * each address it prints the result type, validity and message, then each recorded action, trimmed
 * and indented.
 */
using System;
using SolraTor.EmailValidator.Core;

namespace Example
{
    /// <summary>
    /// Validates each address given on the command line and prints the result
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            using (var validator = new Validator())
            {
                foreach (var emailAddress in args)
                {
                    var result = validator.ValidateMail(emailAddress);
                    Console.WriteLine("{0}: {1}, IsValid: {2}, Message: {3}", emailAddress, result.ResultType, result.IsValid, result.Message);
                    // If Actions is null the loop runs over an empty array instead of throwing;
                    // Trim drops the CRLF that ends each recorded protocol line.
                    foreach (var action in result.Actions ?? new string[0])
                    {
                        Console.WriteLine("  " + action.Trim());
                    }
                }
            }
        }
    }
}
