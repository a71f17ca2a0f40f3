/*
 * Sends one synchronous HTTP request with JSON accept and content types, reads the body into a ref
 * string and returns the status code. The token header name and value are static: login sets them
 * once, and every later request from any caller sends them. Error statuses that still carry a
 * response are read like successes, so callers must check the returned code.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace IntelligentPlanning
{
    public class HttpHelper
    {
        /// <summary>
        /// 登录后每个请求都带上的头: BetsTokenKey: BetsTokenValue
        /// </summary>
        public static string BetsTokenKey { get; set; } = string.Empty;
        public static string BetsTokenValue { get; set; } = string.Empty;
        /// <summary>
        /// GetResponse does not send this value; only the BetsTokenKey and BetsTokenValue pair goes
        /// into the headers.
        /// </summary>
        public static string BetsToken { get; set; } = string.Empty;

        /// <summary>
        /// 发出请求, 回覆内容放进 pResponseText (4xx/5xx 也一样)
        /// </summary>
        /// <returns>状态码</returns>
        public static HttpStatusCode GetResponse(ref string pResponseText, string pUrl, string pMethod, string pData, string pReferer, int pTimeout, string pEncoding, bool pAutoRedirect, string pCookie, bool pKeepAlive)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(pUrl);
            request.Method = pMethod;
            request.Timeout = pTimeout;
            request.ReadWriteTimeout = pTimeout;
            request.AllowAutoRedirect = pAutoRedirect;
            request.KeepAlive = pKeepAlive;
            request.Accept = "application/json";
            if (!string.IsNullOrEmpty(pReferer))
            {
                request.Referer = pReferer;
            }
            if (!string.IsNullOrEmpty(pCookie))
            {
                request.Headers[HttpRequestHeader.Cookie] = pCookie;
            }
            // The token header is sent only when both the key and the value are non-empty.
            if (!string.IsNullOrEmpty(BetsTokenKey) && !string.IsNullOrEmpty(BetsTokenValue))
            {
                request.Headers[BetsTokenKey] = BetsTokenValue;
            }
            // The same encoding writes the request body and decodes the reply. An unknown encoding
            // name makes GetEncoding throw before anything is sent.
            Encoding encoding = Encoding.GetEncoding(pEncoding);
            // Every method other than GET writes a body, which is empty when pData is null.
            if (pMethod != "GET")
            {
                byte[] body = encoding.GetBytes(pData ?? string.Empty);
                request.ContentType = "application/json";
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                // Only WebExceptions that carry a response, such as 401 or 500, are turned into a
                // normal return. Timeouts and connection failures still throw to the caller.
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            // Disposing the response releases the connection, which matters when pKeepAlive keeps
            // it open.
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                pResponseText = reader.ReadToEnd();
                return response.StatusCode;
            }
        }
    }
}
