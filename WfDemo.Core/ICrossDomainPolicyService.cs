/*
 * Exposes a WCF web-GET contract for the two well-known cross-domain policy paths, returning raw
 * streams so implementations control the exact XML bytes.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

namespace WfDemo.Core
{
    [ServiceContract]
    public interface ICrossDomainPolicyService
    {
        [WebGet(UriTemplate = "/crossdomain.xml")]
        [OperationContract]
        Stream GetFlashPolicy();

        [WebGet(UriTemplate = "/clientaccesspolicy.xml")]
        [OperationContract]
        Stream GetSilverlightPolicy();
    }
}
