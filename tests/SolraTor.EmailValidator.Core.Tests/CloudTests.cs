using System;
using System.Threading;
using SolraTor.EmailValidator.Core.Cloud;
using Xunit;

namespace SolraTor.EmailValidator.Core.Tests
{
    // Runs under stubs/run: the default setting's host names the stand-in cloud service.
    public class CloudTests
    {
        [Fact]
        public void MakeCloudValidationMapsServiceResult()
        {
            using (var validator = new Validator())
            {
                var result = validator.MakeCloudValidation("login", "password", "bob@example.test");

                Assert.Equal(Data.ResponseType.Ok, result.ResultType);
                Assert.True(result.IsValid);
                // The service's own dialogue transcript survives the mapping, so the RCPT TO line
                // for the checked address must be among the actions.
                Assert.Contains(result.Actions, action => action.StartsWith("RCPT TO:<bob@example.test>"));
            }
        }

        [Fact]
        public void MakeCloudValidationReturnsServiceRefusal()
        {
            using (var validator = new Validator())
            {
                // The doubled @ is refused by the service, and that refusal comes back as an
                // ordinary result with InvalidSintax, not as an exception.
                var result = validator.MakeCloudValidation("login", "password", "bob@@example.test");

                Assert.Equal(Data.ResponseType.InvalidSintax, result.ResultType);
                Assert.False(result.IsValid);
            }
        }

        [Fact]
        public void ValidateAddressAsyncRaisesCompletedWithResult()
        {
            using (var service = new EmailService())
            using (var completed = new ManualResetEvent(false))
            {
                ValidateAddressCompletedEventArgs args = null;
                // The handler may run after ValidateAddressAsync returns, so it stores the
                // arguments and sets the event. The test then blocks up to 30 seconds before
                // reading them, and a timeout fails the assert instead of hanging the run.
                service.ValidateAddressCompleted += (sender, e) =>
                {
                    args = e;
                    completed.Set();
                };

                service.ValidateAddressAsync("login", "password", "bob@example.test");

                Assert.True(completed.WaitOne(TimeSpan.FromSeconds(30)));
                // This is Cloud.ResponseType, the service's own enum, not the Data.ResponseType
                // that MakeCloudValidation returns.
                Assert.Equal(Cloud.ResponseType.Ok, args.Result.ResultType);
            }
        }
    }
}
