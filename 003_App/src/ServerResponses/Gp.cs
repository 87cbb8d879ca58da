using System.Net;

namespace ServerResponses
{
    /// <summary>
    ///     A license response container.
    /// </summary>
    public class LicenseResponse
    {
        public LicenseKind AccessState { get; set; }
        public LicManager.Data.Enums.LicenseStatus License { get; set; }

    }
}


namespace ServerResponses
{
    public class HttpResult
    {
        /// <summary>
        /// The Request/Response that the cloud server sent us
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// The staus code of the request/response
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Holds the response body together with its status code. A failed request still sets both,
        /// to the fallback text and the timeout status.
        /// </summary>
        public HttpResult(string body, HttpStatusCode statusCode)
        {
            this.Body = body;
            this.StatusCode = statusCode;
        }

    }
}
