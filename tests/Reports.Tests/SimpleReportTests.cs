/*
 * Runs each report behaviour against one ReportHost, which xUnit shares across all tests in the
 * class. The constructor loads web/Customers.xml into the expected rows, five fields each, in grid
 * column order. Every test starts from a fresh GET, so it begins unsorted and on page one. Later
 * steps feed the returned HTML back into Click, so sort field and page index travel in view state.
 * The expectations assume 20 rows per page.
 */
namespace Reports.Tests {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Xunit;

    /// <summary>
    /// The jobs of ../shared/JOBS.md, through the started host.
    /// </summary>
    public class SimpleReportTests : IClassFixture<ReportHost> {

        private readonly ReportHost host;

        /// <summary>
        /// Kept in file order, which is the grid's order when no sort is set.
        /// </summary>
        private readonly List<string[]> customers = new List<string[]>();

        public SimpleReportTests(ReportHost host) {
            this.host = host;
            XmlDocument file = new XmlDocument();
            file.Load(Path.Combine(host.Root, "web", "Customers.xml"));
            foreach (XmlNode customer in file.DocumentElement.ChildNodes) {
                // An absent child element makes the indexer return null, and InnerText then throws
                // NullReferenceException.
                this.customers.Add(new string[] { customer["CompanyName"].InnerText, customer["ContactName"].InnerText,
                    customer["ContactTitle"].InnerText, customer["Phone"].InnerText, customer["City"].InnerText });
            }
        }

        private string View() {
            HttpResponseMessage response = this.host.Get(ReportHost.Url);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The grid's data rows, as their five cells.
        /// </summary>
        private static List<string[]> Rows(string page) {
            List<string[]> rows = new List<string[]>();
            // Only cells with no nested markup count. They are grouped by five: 20 rows give 100
            // matches, read at 0, 5, …, 95. A count that is not a multiple of five throws.
            MatchCollection cells = Regex.Matches(page, "<td class=\"ItemStyle\">([^<]*)</td>");
            for (int i = 0; i < cells.Count; i += 5) {
                string[] row = new string[5];
                for (int j = 0; j < 5; j++) {
                    // Decoded because the grid HTML-encodes cell text, such as & as &amp;.
                    row[j] = WebUtility.HtmlDecode(cells[i + j].Groups[1].Value);
                }
                rows.Add(row);
            }
            return rows;
        }

        private static List<string> Cities(List<string[]> rows) {
            List<string> cities = new List<string>();
            foreach (string[] row in rows) {
                cities.Add(row[4]);
            }
            return cities;
        }

        [Fact]
        public void ViewShowsShellHeaderLinksAndFirstPage() {
            string page = this.View();
            Assert.Contains("<title>Simple Report</title>", page);
            Assert.Contains("<link href=\"styles.css\" type=text/css rel=stylesheet>", page);
            Assert.Contains("<script src=\"scripts.js\"></script>", page);
            Assert.Contains(File.ReadAllText(Path.Combine(this.host.Root, "src", "SimpleReport.txt")), page);
            Assert.Contains(">Disable Paging</a>", page);
            foreach (string header in new string[] { "Company", "Contact", "Title", "Telephone", "City" }) {
                Assert.Contains("&#39;,&#39;&#39;)\">" + header + "</a></td>", page);
            }
            Assert.Equal(this.customers.GetRange(0, 20), Rows(page));
            Assert.Contains("&#39;,&#39;&#39;)\">&gt;</a>", page);
            Assert.Equal(HttpStatusCode.OK, this.host.Get("http://127.0.0.1:8080/Reports/styles.css").StatusCode);
        }

        [Fact]
        public void SortOrdersByTheFieldAndKeepsTheOrderWhilePagingAndWithoutPaging() {
            List<string> sorted = Cities(this.customers);
            // The expected order is an ordinal sort of the city column.
            sorted.Sort(StringComparer.Ordinal);
            string page = this.host.Click(this.View(), "City");
            Assert.Equal(sorted.GetRange(0, 20), Cities(Rows(page)));
            page = this.host.Click(page, "&gt;");
            // Page two is expected to hold every remaining row, so the file must have between 21
            // and 40 customers.
            Assert.Equal(sorted.GetRange(20, sorted.Count - 20), Cities(Rows(page)));
            page = this.host.Click(page, "Disable Paging");
            // The sort survives disabling paging because SortField stays in view state.
            Assert.Equal(sorted, Cities(Rows(page)));
        }

        [Fact]
        public void PagerShowsTheNextAndThePreviousRows() {
            string page = this.host.Click(this.View(), "&gt;");
            Assert.Equal(this.customers.GetRange(20, this.customers.Count - 20), Rows(page));
            page = this.host.Click(page, "&lt;");
            Assert.Equal(this.customers.GetRange(0, 20), Rows(page));
        }

        [Fact]
        public void DisablePagingShowsEveryRowWithoutPager() {
            string page = this.host.Click(this.View(), "Disable Paging");
            Assert.Equal(this.customers, Rows(page));
            // With paging off, no encoded ">" may appear anywhere: neither pager nor data.
            Assert.DoesNotContain("&gt;", page);
            Assert.DoesNotContain("Disable Paging", page);
        }

        [Fact]
        public void PrintLinkRunsPrintFromScripts() {
            Assert.Contains("<a id=\"PrintButton\" class=\"printbutton\" href=\"javascript:Print()\">Print</a>", this.View());
            string scripts = this.host.Get("http://127.0.0.1:8080/Reports/scripts.js").Content.ReadAsStringAsync().Result;
            Assert.Matches("function Print\\(\\) {\\s*window.print\\(\\);", scripts);
        }

        [Fact]
        public void TamperedViewStateAndPostedMarkupAreRefused() {
            string page = this.View();
            string viewState = Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)").Groups[1].Value;
            string company = this.customers[0][0];
            // Latin1 maps each byte to one char and back, so swapping the first company name for
            // as many X's keeps every other byte. The changed state must be refused with a 500.
            string data = Encoding.Latin1.GetString(Convert.FromBase64String(viewState)).Replace(company, new string('X', company.Length));
            string tampered = page.Replace(viewState, Convert.ToBase64String(Encoding.Latin1.GetBytes(data)));
            Assert.Equal(HttpStatusCode.InternalServerError, this.host.PostBack(tampered, "PagingButton").StatusCode);
            // The same postback carrying a markup field must fail, while a plain value succeeds.
            // The refusal is therefore tied to the content rather than to the extra field.
            Assert.Equal(HttpStatusCode.InternalServerError, this.host.PostBack(page, "PagingButton", "note", "<script>alert(1)</script>").StatusCode);
            Assert.Equal(HttpStatusCode.OK, this.host.PostBack(page, "PagingButton", "note", "plain").StatusCode);
        }
    }
}
