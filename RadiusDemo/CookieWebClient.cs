using System;
using System.Net;
using System.Text.RegularExpressions;

namespace RadiusDemo
{
    public class CookieWebClient : WebClient
    {
        protected CookieContainer cookies = new CookieContainer();

        /// <summary>
        /// Every HTTP request shares the one container, so cookies persist across calls.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);

            HttpWebRequest hr = wr as HttpWebRequest;

            if (hr != null)
            {
                // Attach cookies
                hr.CookieContainer = cookies;
            }

            return wr;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse wr = base.GetWebResponse(request);
            string setCookie = wr.Headers[HttpResponseHeader.SetCookie];
            if (setCookie != null)
            {
                // Remove the weekday from expiry dates so the comma split below does not break them.
                setCookie = Regex.Replace(setCookie, @"expires\s*?=\s*?\w+,\s?(\d)", "expires=$1", RegexOptions.IgnoreCase);
                // Cookies are stored against the site root with no query, so later requests to any
                // path of that host match.
                var uri = new UriBuilder(wr.ResponseUri.ToString());
                uri.Path = "/";
                uri.Query = "";

                // Support multiple 'Set-Cookie' headers if they exist.
                foreach (string singleCookie in setCookie.Split(','))
                {
                    try
                    {
                        cookies.SetCookies(uri.Uri, singleCookie);
                    }
                    catch (Exception) { }
                }
            }
            return wr;
        }

        public string getCookie(Uri u, string cookieName)
        {
            // A name the server has not set gives null.
            return cookies.GetCookies(u)[cookieName]?.Value;
        }
    }

}
