/*
 * A WebClient that stores the URI of the last response it received, which can differ from the
 * requested address after a redirect.
 */
using System;
using System.Net;

namespace ELLERIA.AUA.Core
{
    /// <summary>
    /// Passed by ref to IAuthentication.Apply, which sets its Authorization header.
    /// </summary>
    public class MyWebClient : WebClient
    {
        /// <summary>
        /// Null until a response arrives, then overwritten by each later request.
        /// </summary>
        public Uri ResponseUri;

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);

            ResponseUri = response.ResponseUri;

            return response;
        }

        /// <summary>
        /// Asynchronous calls take this overload, so both paths record the URI.
        /// </summary>
        protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
        {
            WebResponse response = base.GetWebResponse(request, result);

            ResponseUri = response.ResponseUri;

            return response;
        }
    }
}
