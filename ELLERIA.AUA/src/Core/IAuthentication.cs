/*
 * Lets different credential schemes be attached to a MyWebClient before a request. The basic
 * scheme joins the username and password, Base64-encodes them and writes the result into the
 * Authorization header.
 */
using System;
using System.Text;

namespace ELLERIA.AUA.Core
{
    // login authentications can be created as (POCO)object of this interface
    public interface IAuthentication
    {
        /// <summary>
        /// The ref parameter lets an implementation change the caller's client variable itself, not
        /// just its headers.
        /// </summary>
        void Apply(ref MyWebClient webClient);
    }

    public class BasicAuthentication : IAuthentication
    {
        private readonly string _username;
        private readonly string _password;

        private string Username => _username;
        private string Password => _password;

        public BasicAuthentication(string username, string password)
        {
            _username = username;
            _password = password;
        }

        /// <summary>
        /// Builds the header value: "user" and "pass" become "user:pass", then its UTF-8 bytes,
        /// then "Basic dXNlcjpwYXNz".
        /// </summary>
        public override string ToString()
        {
            string credentials = String.Format("{0}:{1}", _username, _password);
            Byte[] bytes = Encoding.UTF8.GetBytes(credentials);
            string parameter = Convert.ToBase64String(bytes);

            return String.Format("{0} {1}", "Basic", parameter);
        }

        public void Apply(ref MyWebClient webClient)
        {
            // Skips only when both are null; if just one is null, String.Format renders it as
            // empty and the header is still set.
            if ((_username == null) && (_password == null))
                return;

            webClient.Headers[System.Net.HttpRequestHeader.Authorization] = ToString();
        }
    }
}
