// Zalrivel.Sitefinity.Utils: web helpers over the current request and session. Written from the
// widget's calls.
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using Zalrivel.Sitefinity.Utils.Web.Interfaces;

namespace Zalrivel.Sitefinity.Utils.Web
{
    public static class PathHelper
    {
        /// <summary>
        /// The URL as a token that survives being carried in a route value (base64url).
        /// </summary>
        public static string GenerateReturnUrl(string url)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(url ?? "")).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// The URL a token stands for; the default URL for a missing or broken token.
        /// </summary>
        public static string DecodeReturnUrl(string returnUrl, string defaultUrl)
        {
            if (string.IsNullOrWhiteSpace(returnUrl))
                return defaultUrl;
            try
            {
                var text = returnUrl.Replace('-', '+').Replace('_', '/');
                text = text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=');
                var url = Encoding.UTF8.GetString(Convert.FromBase64String(text));
                return string.IsNullOrWhiteSpace(url) ? defaultUrl : url;
            }
            catch (FormatException)
            {
                return defaultUrl;
            }
        }

        /// <summary>
        /// The path and query of the current request.
        /// </summary>
        public static string GetCurrentUrl()
        {
            return HttpContext.Current.Request.RawUrl;
        }
    }

    public class HttpRequestWrapper : IHttpRequestWrapper
    {
        public NameValueCollection ServerVariables => HttpContext.Current.Request.ServerVariables;
    }

    /// <summary>
    /// Values kept in the user's session.
    /// </summary>
    public class SessionState : ISessionState
    {
        public T Get<T>(string key)
        {
            var value = HttpContext.Current?.Session?[key];
            return value == null ? default(T) : (T)value;
        }

        public void Set<T>(string key, T value)
        {
            HttpContext.Current.Session[key] = value;
        }
    }
}

namespace Zalrivel.Sitefinity.Utils.Web.Interfaces
{
    public interface IHttpRequestWrapper
    {
        NameValueCollection ServerVariables { get; }
    }

    public interface ISessionState
    {
        T Get<T>(string key);

        void Set<T>(string key, T value);
    }
}
