/*
 * Drives one page of the running site over HTTP as a browser would: the constructor fetches the
 * page with the sign-in query, and Post rebuilds the form from the last HTML with regular
 * expressions, applies the changes and posts it back to the same address. Response and Html always
 * hold the latest answer, which Options, Text and Shows read, so each call sees the page as the
 * previous post left it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace TRSReport.Tests
{
    /// <summary>
    /// The TRS report page of the started site, as a browser signed in as one user sees and posts it
    /// </summary>
    public sealed class TRSPage
    {
        /// <summary>
        /// Keeps the cookie the site sets, so each post continues the same server session.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        private readonly string address;

        public HttpResponseMessage Response { get; private set; }
        public string Html { get; private set; }

        public TRSPage(string signIn)
        {
            // Every request, posts included, goes to this address, so the sign-in query is sent
            // again each time.
            address = "http://127.0.0.1:8080/IPO/frmTRSReport.aspx?" + signIn;
            Response = client.GetAsync(address).Result;
            Html = Response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Posts the form back with every field's value, changed as given; a null value leaves the field out
        /// </summary>
        public TRSPage Post(params (string Name, string Value)[] changes)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input ([^>]*)>"))
            {
                string type = Attribute(input.Value, "type");
                // Submit and image inputs are left out so that only a button named in the changes
                // counts as clicked; radio buttons and checkboxes are sent only when their tag
                // holds "checked".
                if (type != "submit" && type != "image" && (type != "radio" && type != "checkbox" || input.Value.Contains("checked")))
                {
                    fields[Attribute(input.Value, "name")] = Attribute(input.Value, "value") ?? "on";
                }
            }
            foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
            {
                // A list with no selected option falls back to its first option, as a browser
                // does; an empty list gives null, which the post then drops.
                fields[select.Groups[1].Value] = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;
                if (fields[select.Groups[1].Value].Length == 0)
                {
                    fields[select.Groups[1].Value] = Options(select.Groups[1].Value).FirstOrDefault();
                }
            }
            // Changes are applied last, so they override parsed values, and a null change removes
            // that field from the post.
            foreach ((string name, string value) in changes)
            {
                fields[name] = value;
            }
            Response = client.PostAsync(address, new FormUrlEncodedContent(fields.Where(field => field.Value != null))).Result;
            Html = Response.Content.ReadAsStringAsync().Result;
            return this;
        }

        public string[] Options(string selectName)
        {
            string select = Regex.Match(Html, "<select name=\"" + Regex.Escape(selectName) + "\".*?</select>", RegexOptions.Singleline).Value;
            // A missing select matches as an empty string, so the answer is then an empty array.
            return Regex.Matches(select, "<option[^>]* value=\"([^\"]*)\"").Select(option => WebUtility.HtmlDecode(option.Groups[1].Value)).ToArray();
        }

        /// <summary>
        /// The text of the element with that id
        /// </summary>
        public string Text(string id)
        {
            // Only the text up to the first tag inside the element is read; a missing id gives an
            // empty string.
            return WebUtility.HtmlDecode(Regex.Match(Html, "id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value);
        }

        public bool Shows(string id)
        {
            // Checks only that the id is rendered, so an element hidden by style still counts.
            return Html.Contains("id=\"" + id + "\"");
        }

        private static string Attribute(string tag, string name)
        {
            // The leading space keeps a short name such as id from matching the end of a longer
            // attribute name.
            Match match = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }
    }
}
