using SolraTor.EmailValidator.Core.Data;
using Xunit;

namespace SolraTor.EmailValidator.Core.Tests
{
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
    }
}
