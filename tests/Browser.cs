/*
 * Drives the site over HTTP as one browser session and keeps the body of every response in Html.
 * Get and GetPath fetch pages. Post rebuilds the form from the last Html, sets the event target
 * and argument, lays the given fields over it and posts multipart data to the form's action. Name
 * turns short control ids into the full names found in that same Html, so a Post or Click must
 * follow a request that returned the page holding those controls. A response without a success
 * status throws with its status code and body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Obdanor.Tests
{
    // A user's browser on the site that stubs/site.sh serves: pages, sign-in and form postbacks.
    public class Browser
    {
        /// <summary>
        /// SITE_URL overrides the local default; Root has no trailing slash, so paths given to
        /// GetPath must begin with '/'.
        /// </summary>
        private static readonly string Root = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        /// <summary>
        /// Each Browser has its own cookie container, so two instances are separate sessions, and
        /// the sign-in made in the constructor carries over to every later request.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        public string Html = "";

        public Browser(string user = null)
        {
            // With a user, the Login control is fetched with that name before first use; without
            // one the session stays anonymous.
            if (user != null) Get("ctl=Login&user=" + user);
        }

        /// <summary>Sends this header with every later request.</summary>
        public void Header(string name, string value)
        {
            client.DefaultRequestHeaders.Add(name, value);
        }

        public string Get(string query)
        {
            // Every page goes through Default.aspx on tab 1 with query appended after '&', so
            // Get("") asks for tabid=1 with an empty trailing parameter.
            return Html = Read(client.GetAsync(Root + "/Default.aspx?tabid=1&" + query).Result);
        }

        public string GetPath(string pathAndQuery)
        {
            return Html = Read(client.GetAsync(Root + pathAndQuery).Result);
        }

        /// <summary>The full name of the form field or postback target whose id ends with key.</summary>
        public string Name(string key)
        {
            // Finds a name attribute or a __doPostBack call (quote written as &#39; or '), then an
            // optional prefix ending in '$', then key, then a closing quote or '&'. For
            // __doPostBack(&#39;ctr1$lbSave&#39; and key "lbSave" the result is "ctr1$lbSave". The
            // first match in the page wins.
            Match m = Regex.Match(Html, "(?:name=\"|__doPostBack\\(&#39;|__doPostBack\\(')([^\"'&]*\\$)?" + Regex.Escape(key) + "[\"'&]");
            if (!m.Success) throw new Exception(key + " is not on the page:\n" + Html);
            return m.Groups[1].Value + key;
        }

        /// <summary>Posts the form back as the page would, with fields (id, value; null unsets) and
        /// files (id, file name, bytes), raised by target and argument.</summary>
        public string Post(string target, string argument, string[] fields, params Tuple<string, string, byte[]>[] files)
        {
            // Starts from what the page would submit unchanged, hidden fields included.
            Dictionary<string, string> form = Fields();
            // A null target leaves __EVENTTARGET empty, as a plain submit does.
            form["__EVENTTARGET"] = target == null ? "" : Name(target);
            form["__EVENTARGUMENT"] = argument ?? "";
            // fields is read as id/value pairs, and a null value removes the field, for example to
            // untick a checkbox the page had checked.
            for (int i = 0; i < fields.Length; i += 2)
            {
                if (fields[i + 1] == null) form.Remove(Name(fields[i]));
                else form[Name(fields[i])] = fields[i + 1];
            }
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (var field in form) content.Add(new StringContent(field.Value), field.Key);
            // Several files may share one id; each part takes the resolved name of its upload
            // control.
            foreach (var file in files) content.Add(new ByteArrayContent(file.Item3), Name(file.Item1), file.Item2);
            // The action is taken from the first form tag and HTML-decoded, so &amp; becomes &; a
            // relative action gets a leading '/' so it joins Root.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Html = Read(client.PostAsync(Root + (action.StartsWith("/") ? "" : "/") + action, content).Result);
        }

        public string Click(string target, params string[] fields)
        {
            return Post(target, "", fields);
        }

        public string Submit(string button, params string[] fields)
        {
            // No event target; the button's own name goes last with the value "x", so the button
            // must be on the page.
            return Post(null, "", fields.Concat(new[] { button, "x" }).ToArray());
        }

        private Dictionary<string, string> Fields()
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = Attribute(input.Value, "type") ?? "text", name = Attribute(input.Value, "name");
                // Follows browser form rules: unnamed inputs, buttons and file inputs are not
                // sent.
                if (name == null || type == "submit" || type == "file" || type == "image" || type == "button") continue;
                // Checkboxes and radios count only when their tag contains "checked"; a checked
                // checkbox without a value sends "on".
                if ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")) continue;
                form[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match area in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>([^<]*)</textarea>"))
            {
                // Leading line breaks are dropped before decoding the text.
                form[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n'));
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                MatchCollection options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>");
                // The option marked selected, otherwise the first option; a select with no options
                // is left out.
                Match chosen = options.Cast<Match>().FirstOrDefault(o => o.Value.Contains("selected")) ?? (options.Count > 0 ? options[0] : null);
                if (chosen != null) form[select.Groups[1].Value] = Attribute(chosen.Value, "value");
            }
            return form;
        }

        private static string Attribute(string tag, string name)
        {
            // Needs whitespace before the name and a double-quoted value; single-quoted or
            // unquoted attributes give null.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private static string Read(HttpResponseMessage response)
        {
            string html = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode) throw new Exception((int)response.StatusCode + "\n" + html);
            return html;
        }
    }
}
