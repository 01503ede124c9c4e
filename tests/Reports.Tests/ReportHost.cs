/*
 * Starts the report host by running start.sh from the directory that holds Reports.csproj, then
 * polls the report URL until it answers OK. After that it acts as a browser would. Get fetches a
 * URL, and PostBack rebuilds the page's form from the hidden fields in earlier HTML. Click finds a
 * postback link in that HTML and submits it. Each postback must be given the HTML returned by the
 * previous request, so that view state carries sort and paging from one step to the next.
 */
namespace Reports.Tests {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// Starts the host as the README does (start.sh, on 127.0.0.1:8080) and drives the report as a
    /// browser does. Dispose stops every process that start.sh started.
    /// </summary>
    public class ReportHost : IDisposable {

        public const string Url = "http://127.0.0.1:8080/Reports/SimpleReport.aspx";

        public readonly string Root;

        private readonly Process host;

        private readonly HttpClient client = new HttpClient();

        public ReportHost() {
            this.Root = AppContext.BaseDirectory;
            // Walks up one parent at a time from the test output directory. The trailing slash is
            // trimmed because GetDirectoryName of a path ending in '/' returns that same
            // directory, and the loop would never move.
            while (!File.Exists(Path.Combine(this.Root, "Reports.csproj"))) {
                this.Root = Path.GetDirectoryName(this.Root.TrimEnd('/'));
            }
            ProcessStartInfo start = new ProcessStartInfo("bash", "start.sh");
            start.WorkingDirectory = this.Root;
            this.host = Process.Start(start);
            // Waits 500 ms between tries and gives up after try 120, about a minute. It also gives
            // up early once start.sh has exited. Refused connections arrive wrapped in
            // AggregateException through .Result and are swallowed so polling goes on; non-OK
            // replies are retried too.
            for (int tries = 0; ; tries++) {
                try {
                    if (this.client.GetAsync(Url).Result.StatusCode == HttpStatusCode.OK) {
                        return;
                    }
                } catch (AggregateException) {
                }
                if (this.host.HasExited || tries == 120) {
                    // A throwing constructor leaves no instance for anyone to dispose, so the
                    // started processes are stopped here.
                    this.Dispose();
                    throw new InvalidOperationException("start.sh did not serve " + Url);
                }
                Thread.Sleep(500);
            }
        }

        public HttpResponseMessage Get(string url) {
            return this.client.GetAsync(url).Result;
        }

        /// <summary>
        /// Posts the form back with every hidden field of the page, __EVENTTARGET set to target,
        /// and the extra fields given.
        /// </summary>
        public HttpResponseMessage PostBack(string page, string target, params string[] extra) {
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            // Hidden inputs are only picked up when their attributes appear in exactly this order:
            // type, name, id, value. Values are HTML-decoded because FormUrlEncodedContent encodes
            // them again for the body.
            foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"")) {
                // Stands in for the page's __doPostBack, which sets __EVENTTARGET to the clicked
                // control's id.
                string value = (hidden.Groups[1].Value == "__EVENTTARGET") ? target : WebUtility.HtmlDecode(hidden.Groups[2].Value);
                fields.Add(new KeyValuePair<string, string>(hidden.Groups[1].Value, value));
            }
            // extra holds name/value pairs; an odd count throws IndexOutOfRangeException on the
            // last name.
            for (int i = 0; i < extra.Length; i += 2) {
                fields.Add(new KeyValuePair<string, string>(extra[i], extra[i + 1]));
            }
            return this.client.PostAsync(Url, new FormUrlEncodedContent(fields)).Result;
        }

        /// <summary>
        /// Clicks the postback link whose text is text and returns the page that comes back.
        /// </summary>
        public string Click(string page, string text) {
            // Matches an anchor that calls __doPostBack with the control id and an empty argument,
            // its quotes written as &#39;. text is escaped, so "&gt;" matches the encoded pager
            // arrow literally.
            Match link = Regex.Match(page, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + Regex.Escape(text) + "</a>");
            Assert.True(link.Success, "no postback link " + text);
            HttpResponseMessage response = this.PostBack(page, link.Groups[1].Value);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        public void Dispose() {
            if (!this.host.HasExited) {
                // Runs only while start.sh is alive; the client is disposed either way.
                this.host.Kill(true);
                this.host.WaitForExit();
            }
            this.client.Dispose();
        }
    }
}
