using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    /// <summary>
    /// Starts the example site as the README does (example/run), over tests/content.json, once
    /// for all tests of the "site" collection, and stops it afterwards.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public const int Port = 8095;
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../.."));
        private readonly Process _site;
        private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();

        public SiteFixture()
        {
            // The completion e-mails of earlier runs are cleared from the site's pickup folder.
            var mail = Path.Combine(Root, "example/App_Data/mail");
            if (Directory.Exists(mail))
                Directory.Delete(mail, true);
            var start = new ProcessStartInfo("bash", Path.Combine(Root, "example/run")) { UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = Port.ToString();
            start.EnvironmentVariables["HOST_STANDIN_CONTENT_FILE"] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "content.json");
            _site = Process.Start(start);

            var deadline = DateTime.Now.AddMinutes(3);
            while (true)
            {
                try
                {
                    // The first widget request compiles the views, so it waits for that too.
                    if (Get("Index?design=true", null).StatusCode == HttpStatusCode.OK)
                        return;
                }
                catch (HttpRequestException)
                {
                }
                if (DateTime.Now > deadline || _site.HasExited)
                {
                    Dispose();
                    throw new InvalidOperationException("The example site did not start.");
                }
                Thread.Sleep(1000);
            }
        }

        public HttpResponseMessage Get(string path, string user)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path), user);
        }

        /// <summary>
        /// Sends the request as the user (the sign-in cookie), keeping each user's session cookie.
        /// </summary>
        public HttpResponseMessage Send(HttpRequestMessage request, string user)
        {
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false }))
            {
                client.BaseAddress = new Uri("http://127.0.0.1:" + Port + "/");
                client.Timeout = TimeSpan.FromMinutes(2);
                string session;
                if (user != null)
                    request.Headers.Add("Cookie", "StandInUser=" + user + (_sessions.TryGetValue(user, out session) ? "; " + session : ""));
                var response = client.SendAsync(request).GetAwaiter().GetResult();
                IEnumerable<string> cookies;
                if (user != null && response.Headers.TryGetValues("Set-Cookie", out cookies))
                    foreach (var cookie in cookies.Where(x => x.StartsWith("ASP.NET_SessionId=")))
                        _sessions[user] = cookie.Split(';')[0];
                return response;
            }
        }

        /// <summary>
        /// Follows Next (and a practice test's Continue) from the first incomplete page to the end
        /// of the course, submitting practice groups with nothing ticked; returns the headings seen
        /// and the address of the last page.
        /// </summary>
        public List<string> Walk(string courseId, string user, out string lastPath)
        {
            var headings = new List<string>();
            var path = "Course?courseId=" + courseId;
            while (true)
            {
                var page = GetText(path, user);
                lastPath = path;
                headings.Add(Regex.Match(page, "<h3>(.*?)</h3>").Groups[1].Value);
                if (page.Contains("action=\"/PracticeTestGroupSubmit\""))
                {
                    var response = Post("PracticeTestGroupSubmit", user, HiddenFields(page));
                    Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                    path = response.Headers.Location.OriginalString.TrimStart('/');
                    continue;
                }
                var next = Link(page, "Next") ?? Link(page, "Continue");
                if (next == null)
                    return headings;
                path = next;
            }
        }

        public HttpResponseMessage Post(string path, string user, IEnumerable<KeyValuePair<string, string>> form)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(form) }, user);
        }

        public string GetText(string path, string user)
        {
            var response = Get(path, user);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The target of the page's first link with the given text, or null.
        /// </summary>
        public static string Link(string page, string text)
        {
            var match = Regex.Match(page, "<a[^>]* href=\"([^\"]*)\"[^>]*>\\s*" + Regex.Escape(text) + "\\s*</a>");
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value).TrimStart('/') : null;
        }

        /// <summary>
        /// The hidden fields of the page's form, as they would be posted.
        /// </summary>
        public static List<KeyValuePair<string, string>> HiddenFields(string page)
        {
            return Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(x => new KeyValuePair<string, string>(x.Groups[1].Value, WebUtility.HtmlDecode(x.Groups[2].Value))).ToList();
        }

        public void Dispose()
        {
            // TERM lets the start script stop the servers it started.
            Process.Start("kill", "-TERM " + _site.Id).WaitForExit();
            _site.WaitForExit(30000);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
