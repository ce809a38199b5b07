/*
 * Serves two fixed XML policy documents, one in Flash's cross-domain-policy form and one in
 * Silverlight's access-policy form. Each is encoded as UTF-8 into a new stream, and the response
 * is marked as application/xml.
 */
using System;
using System.IO;
using System.ServiceModel.Web;
using System.Text;

namespace WfDemo.Core
{
    /// <summary>
    /// Lets Flash and Silverlight clients from any domain reach every path of this server.
    /// </summary>
    public class CrossDomainPolicyService : ICrossDomainPolicyService
    {
        private const string FlashPolicy =
            "<?xml version=\"1.0\"?>" +
            "<cross-domain-policy>" +
            "<allow-access-from domain=\"*\" />" +
            "</cross-domain-policy>";

        /// <summary>
        /// Grants requests with any headers, from any domain, to the root path and every path below
        /// it.
        /// </summary>
        private const string SilverlightPolicy =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<access-policy><cross-domain-access><policy>" +
            "<allow-from http-request-headers=\"*\"><domain uri=\"*\" /></allow-from>" +
            "<grant-to><resource path=\"/\" include-subpaths=\"true\" /></grant-to>" +
            "</policy></cross-domain-access></access-policy>";

        public Stream GetFlashPolicy()
        {
            return toXmlStream(FlashPolicy);
        }

        public Stream GetSilverlightPolicy()
        {
            return toXmlStream(SilverlightPolicy);
        }

        private Stream toXmlStream(string xml)
        {
            // Works only while a web request is being handled, because WebOperationContext.Current
            // is set only then.
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/xml";
            return new MemoryStream(Encoding.UTF8.GetBytes(xml));
        }
    }
}
