// Stand-in for the cloud service that Cloud.EmailService calls, for stubs/run: it answers the SOAP
// operation ValidateAddress at http://mailcheck-service.example/tools/EmailService.asmx with the
// result of the library's own Validator.ValidateMail. Login and password are the service's sign-in:
// they are taken and not checked.
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using SolraTor.EmailValidator.Core;
using SolraTor.EmailValidator.Core.Data;

namespace CloudService
{
    internal static class Program
    {
        private const string ServiceNamespace = "http://tempuri.org/";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private static void Main()
        {
            var serializer = new XmlSerializer(typeof(ValidatorResult), new XmlRootAttribute("ValidateAddressResult") { Namespace = ServiceNamespace });
            var listener = new HttpListener();
            listener.Prefixes.Add("http://mailcheck-service.example:80/tools/");
            listener.Start();
            while (true)
            {
                var context = listener.GetContext();
                var request = new XmlDocument();
                request.Load(context.Request.InputStream);
                var namespaces = new XmlNamespaceManager(request.NameTable);
                namespaces.AddNamespace("t", ServiceNamespace);
                var email = request.SelectSingleNode("//t:ValidateAddress/t:email", namespaces).InnerText;

                ValidatorResult result;
                using (var validator = new Validator())
                {
                    result = validator.ValidateMail(email);
                }

                context.Response.ContentType = "text/xml; charset=utf-8";
                using (var writer = XmlWriter.Create(context.Response.OutputStream))
                {
                    writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                    writer.WriteStartElement("soap", "Body", SoapNamespace);
                    writer.WriteStartElement("ValidateAddressResponse", ServiceNamespace);
                    serializer.Serialize(writer, result);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                context.Response.Close();
            }
        }
    }
}
